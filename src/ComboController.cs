using UnityEngine;

public class ComboController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Rises 0.02 units per frame until y reaches -0.36, then is removed.
        gameObject.transform.Translate(Vector2.up*0.02f);
        if (gameObject.transform.position.y >= -0.36){
            Destroy(gameObject);
        }
	}
}
