using UnityEngine;

/// <summary>
/// Witch: flies the "WitchLeft" path for 5 seconds, then poisons for timePoison seconds before
/// hiding itself and clearing GameController.bol_WitchMove.
/// </summary>
public class WitchController : MonoBehaviour {
    [HideInInspector]
    public float timePoison;
    private bool endPath;
    private bool endPoison;
    public GameObject pumpkin;
    public static WitchController instance;

    // Use this for initialization
    void Start () {
        instance = this;

        //nhân vật di chhuyển
        iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("WitchLeft"), "time", 5.0f,
            "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "SetActiveWitchMove"));
    }
	
	// Update is called once per frame
	void Update () {
        if (endPath == true) {//nếu đã di chuyển xong
            if (timePoison > 0) {
                timePoison -= Time.deltaTime;
                GameController.instance.poisonWitch.gameObject.SetActive(true);
                //pumpkin di chuyển khi vào vùng hack
                if (gameObject.transform.position.x < 0) {
                    if (gameObject.transform.position.y < 0) {
                        pumpkin.SetActive(true);
                        pumpkin.transform.Translate(Vector2.down * 0.05f);

                    }
                }
            } else if (timePoison <= 0) {
                GameController.instance.poisonWitch.gameObject.SetActive(false);
                gameObject.SetActive(false);
                GameController.instance.bol_WitchMove = false;
                //reset vị trí pumpkin đến vị trí ban đầu ở witch
                pumpkin.SetActive(false);
                pumpkin.transform.position = gameObject.transform.position;
            }
        }
    }

    /// <summary>
    /// Called by iTween at path end: starts the 7-second poison phase.
    /// </summary>
    private void SetActiveWitchMove() {
        endPath = true;
        timePoison = 7f;
    }
}
