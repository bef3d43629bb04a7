/*
 * Controls one coconut shot by the player. Start swaps in a themed sprite for later challenge
 * maps. Update flags the player as lost once the coconut sits exactly at the origin. A click on it
 * records its id as the chosen weapon, scores a shot, marks a shot as active and resets the
 * matching EmenyType2Controller enemy, then removes the coconut.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class CoconutController : MonoBehaviour
{
    public static CoconutController instance;
    public Sprite[] sprite;
    private RaycastHit2D hit;
    [HideInInspector]
    public int id;
    // Use this for initialization
    void Start()
    {
        instance = this;
        if (BGLoading.instance.challenge == true)
        {
            // Map ids 7 to 9 use sprite[0] and 10 and up use sprite[1]. Lower ids keep the sprite
            // the object started with.
            if (MapController.instance.IdMap > 6 && MapController.instance.IdMap < 10)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = sprite[0];
            }
            else if (MapController.instance.IdMap >= 10)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = sprite[1];
            }
        }
    }

    #region Update
    void Update()
    {
        // An exact equality test, so only a position of precisely zero sets the flag BGController
        // also uses for a loss.
        if (gameObject.transform.position == Vector3.zero)
        {
            GameController.instance.livePlayer = true;
        }
    }
    #endregion

    #region OnMouseDown
    void OnMouseDown()
    {
        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (Input.GetMouseButtonDown(0))
        {
            if(hit.collider != null)
            {
                if (hit.collider.gameObject.tag == "Co")
                {
                    GameController.instance.idPlayerChoose = id;
                    GameController.instance._soundWeaponsPlayer.Play();
                    // Destroy takes effect at the end of the frame, so the lines after it still
                    // run.
                    Destroy(gameObject);
                    GameController.instance.countShot++;

                    // Setting shoot keeps BGController from counting this same click as a
                    // background miss.
                    GameController.instance.shoot = true;

                    if (id==1)
                    {
                        // Zeroing the slot's timer and moving the enemy back to its stored start
                        // resets that enemy.
                        EmenyType2Controller.instance.time[0] = 0;
                        EmenyType2Controller.instance.enemy[0].transform.position = EmenyType2Controller.instance.pos[0];
                    }
                    else if (id == 2)
                    {
                        EmenyType2Controller.instance.time[1] = 0;
                        EmenyType2Controller.instance.enemy[1].transform.position = EmenyType2Controller.instance.pos[1];
                    }
                    else if (id == 3)
                    {
                        EmenyType2Controller.instance.time[2] = 0;
                        EmenyType2Controller.instance.enemy[2].transform.position = EmenyType2Controller.instance.pos[2];
                    }
                    else if (id == 4)
                    {
                        EmenyType2Controller.instance.time[3] = 0;
                        EmenyType2Controller.instance.enemy[3].transform.position = EmenyType2Controller.instance.pos[3];
                    }
                    else if (id == 5)
                    {
                        EmenyType2Controller.instance.time[4] = 0;
                        EmenyType2Controller.instance.enemy[4].transform.position = EmenyType2Controller.instance.pos[4];
                    }
                    else if (id == 6)
                    {
                        EmenyType2Controller.instance.time[5] = 0;
                        EmenyType2Controller.instance.enemy[5].transform.position = EmenyType2Controller.instance.pos[5];
                    }
                }
            }
            
        }
    }
    #endregion
}
