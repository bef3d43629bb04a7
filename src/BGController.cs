/*
 * Drives the play scene's background and heads-up display. Start picks the background sprite once,
 * from the mode flags set on BGLoading's menu and, in challenge mode, from MapController's map id.
 * Update then refreshes the score text each frame from GameController's shot count, and it treats
 * a click on the BG-tagged background while no shot is active as a miss that costs one of three
 * hearts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class BGController : MonoBehaviour
{
    public tk2dTextMesh textScore;
    public tk2dTextMesh textHighScore;
    public tk2dTextMesh coins;
    /// <summary>
    /// Reused by each click raycast in Update.
    /// </summary>
    private RaycastHit2D hit;
    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;
    public GameObject youLose;
    [HideInInspector]
    public int count;
    public Sprite[] BG;
    public static BGController instance;
    // Use this for initialization
    void Start()
    {
        instance = this;
        coins.text = "Coins: " + PlayerPrefs.GetInt("Coins").ToString();
        if (BGLoading.instance.normal == true)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = BG[0];
        }
        else if (BGLoading.instance.challenge == true)
        {
            // Challenge backgrounds come in bands of map ids. For example, IdMap 5 falls in 4 to 6
            // and gets BG[2], while 12 gets BG[4].
            if (MapController.instance.IdMap < 4)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = BG[1];
            }
            else if (MapController.instance.IdMap >= 4 && MapController.instance.IdMap < 7)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = BG[2];
            }
            else if (MapController.instance.IdMap >= 7 && MapController.instance.IdMap < 10)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = BG[3];
            }
            else if (MapController.instance.IdMap >= 10)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = BG[4];
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (GameController.instance.bol_ready)
        {
            if (BGLoading.instance.normal == true)
            {
                textScore.text = GameController.instance.countShot.ToString();
                // The saved best is overwritten in the same frame the live shot count passes it,
                // so the record is kept even if the round never ends cleanly.
                if (GameController.instance.countShot > PlayerPrefs.GetInt("HighScore"))
                {
                    PlayerPrefs.SetInt("HighScore", GameController.instance.countShot);
                    textHighScore.text = "HighScore: " + GameController.instance.countShot.ToString();
                }
                else
                {
                    textHighScore.text = "HighScore: " + PlayerPrefs.GetInt("HighScore").ToString();
                }
            }
            else if (BGLoading.instance.challenge == true)
            {
                // Shows the targets still left, held at zero. With numTarget 10 and countShot 12
                // the difference is -2, so the text reads "Enemy: 0".
                if (MapController.instance.numTarget - GameController.instance.countShot < 0)
                {
                    textHighScore.text = "Enemy: 0";
                }
                else
                {
                    textHighScore.text = "Enemy:" + (MapController.instance.numTarget - GameController.instance.countShot);
                }
            }
            if (Input.GetMouseButtonDown(0))
            {
                // A zero direction makes the raycast report whichever collider lies under the
                // cursor's world point.
                hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                {
                    // A click counts as a miss only when the top collider is the background itself
                    // and GameController has no shot in progress.
                    if (hit.collider.gameObject.tag == "BG" && GameController.instance.shoot == false)
                    {
                        GameController.instance.soundShootFail.Play();
                        count++;
                        if (count == 1)
                        {
                            heart3.SetActive(false);
                        }
                        else if (count == 2)
                        {
                            heart2.SetActive(false);
                        }
                        else if (count == 3)
                        {
                            GameController.instance.enemyShoot.Play();
                            heart1.SetActive(false);
                            youLose.SetActive(true);
                            // Raises the same flag CoconutController sets when a coconut reaches
                            // the origin.
                            GameController.instance.livePlayer = true;
                        }
                    }
                }
            }

        }
    }

}
