/*
 * Runs one of six side enemies, told apart by ID: IDs 1–3 slide in from the left and IDs 4–6 from
 * the right, stopping near x = ±1.5. While active, each enemy counts down a timer taken from
 * GameController.time. When the timer runs out, the enemy sets livePlayer and shows the lose
 * panel. Tapping the enemy first records a shot in GameController, hides it, and puts it back at
 * its spawn point with a full timer.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{

	private RaycastHit2D hit;

    //代理
    public static EnemyController instance;

    //id enemy
    public int ID;

    /// <summary>
    /// Spawn points indexed by ID, used to put the enemy back after a tap.
    /// </summary>
    private Vector2 pos1, pos2, pos3, pos4, pos5, pos6;
    private float timeLive;

    [HideInInspector]
    public bool touch;

    public Sprite[] enemy;

    bool checkMap;

    /// <summary>
    /// Every enemy writes this static field, so it ends up holding whichever enemy ran Awake last.
    /// </summary>
    private void Awake()
    {
       instance = this;
    }

    void Start ()
    {
        timeLive = GameController.instance.time;

      

        pos1 = new Vector2(-2.52f, 1.17f);
        pos2 = new Vector2(-2.692f, -0.013f);
        pos3 = new Vector2(-2.49f, -1.29f);

        pos4 = new Vector2(2.52f, 1.17f);
        pos5 = new Vector2(2.67f, -0.07f);
        pos6 = new Vector2(2.45f, -1.33f);

        // In challenge mode, IdMap 4 to 6 uses the second sprite; any other IdMap keeps the sprite
        // already set on the object.
        if (BGLoading.instance.normal == true)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = enemy[0];
        }
        else if (BGLoading.instance.challenge == true)
        {
            if (MapController.instance.IdMap < 4)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = enemy[0];
            }
            else if (MapController.instance.IdMap >= 4 && MapController.instance.IdMap < 7)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = enemy[1];
            }
        }
    }
	
	void Update ()
    {

        // TimeShot runs at most once per frame, and only for IDs 1 to 6.
        for (int i = 1; i < 7; i++)
        {
            if (ID == i)
            {
                TimeShot();
            }
        }



        if (ID == 1 || ID == 2 || ID == 3)
        {
            EnemyMoveRight();
        }
        else if (ID == 4 || ID == 5 || ID == 6)
        {
            EnemyMoveLeft();
        }

    }

    private void OnMouseDown()
    {
        // A ray with zero direction reports the collider under the cursor. That hit can be any
        // object tagged Enemy, but the changes below apply to this one.
        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hit.collider != null)
        {
            if (hit.collider.gameObject.tag == "Enemy")
            {
                // Taps count only until an enemy has fired, because TimeShot sets livePlayer and
                // that blocks this branch.
                if(GameController.instance.livePlayer == false)
                {
                    GameController.instance.idPlayerChoose = ID;
                    GameController.instance._soundWeaponsPlayer.Play();
                    // Deactivating stops Update, so the timer and movement halt; the position and
                    // timer reset below make the enemy start over if it is activated again.
                    gameObject.SetActive(false);
                    GameController.instance.countShot++;
                    GameController.instance.shoot = true;
                    GameController.instance.randomNum--;

                    if (ID == 1)
                    {
                        gameObject.transform.position = pos1;
                        timeLive = GameController.instance.time;
                    }
                    else if (ID == 2)
                    {
                        gameObject.transform.position = pos2;
                        timeLive = GameController.instance.time;
                    }
                    else if (ID == 3)
                    {
                        gameObject.transform.position = pos3;

                        timeLive = GameController.instance.time;
                    }
                    else if (ID == 4)
                    {
                        gameObject.transform.position = pos4;

                        timeLive = GameController.instance.time;
                    }
                    else if (ID == 5)
                    {
                        gameObject.transform.position = pos5;

                        timeLive = GameController.instance.time;
                    }
                    else if (ID == 6)
                    {
                        gameObject.transform.position = pos6;

                        timeLive = GameController.instance.time;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Moves a fixed 0.07 units per frame, not scaled by frame time. From x = -2.52 it takes 15
    /// frames to pass -1.5.
    /// </summary>
    void EnemyMoveRight()
    {
        if (gameObject.transform.position.x < -1.5f)
        {
            gameObject.transform.Translate(Vector2.right * 0.07f);
        }
    }
    void EnemyMoveLeft()
    {
        if (gameObject.transform.position.x > 1.5f)
        {
            gameObject.transform.Translate(Vector2.left * 0.07f);
        }
    }

    void TimeShot()
    {
        // For example, with time = 3, about 3 seconds of active frames pass before timeLive goes
        // negative. A value of exactly zero matches neither branch.
        if (timeLive > 0)
        {
            timeLive -= Time.deltaTime;
        }
        else if (timeLive < 0)
        {
            // The livePlayer check plays the shot sound once, while the lose panel is activated
            // again on every later frame.
            if (GameController.instance.livePlayer == false)
            {
                GameController.instance.enemyShoot.Play();
            }
            GameController.instance.livePlayer = true;
            if (BGLoading.instance.challenge == true)
            {
                // In challenge mode, the lose panel appears only if fewer enemies were shot than
                // the map's numTarget.
                if(MapController.instance.numTarget > GameController.instance.countShot)
                {
                    BGController.instance.youLose.SetActive(true);
                }
            }
            else if (BGLoading.instance.normal  == true)
            {
                BGController.instance.youLose.SetActive(true);

            }
        }
    }
}
