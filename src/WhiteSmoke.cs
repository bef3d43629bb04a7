using UnityEngine;

/// <summary>
/// Keeps its particle system playing continuously by restarting it whenever it stops.
/// </summary>
public class WhiteSmoke : MonoBehaviour {
    // Use this for initialization
    void Awake () {
        gameObject.GetComponent<ParticleSystem>().Play();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (!gameObject.GetComponent<ParticleSystem>().isPlaying) {
			gameObject.GetComponent<ParticleSystem>().Play();
		}
	}
}
