/*
 * Runs one play session from the player object. Start picks the weapon sprite and shot sound from
 * saved preferences; each frame, Update reads clicks, sets difficulty from countShot and calls one
 * spawner. The spawners (Alone, Multi, DoubleMulti and HardPlay) switch on slot-indexed enemies,
 * and RandomController and RandomEnemy draw slots without repeats from the posEnemy digit string.
 * In challenge mode, CountTarget and CreateEnemyType2 check the map target, and meeting it runs
 * CompleteMap. A true livePlayer flag or a finished map both start ControllBarYouLose, which adds
 * coins to PlayerPrefs and loads another scene.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so code that reads it before this object's Start has run does not get
    /// this object.
    /// </summary>
    public static GameController instance;
    /// <summary>
    /// Slot-indexed: entries 0 to 5 match the digits in posEnemy, and Alone uses randomPos minus
    /// one.
    /// </summary>
    public GameObject[] enemy;
    /// <summary>
    /// Uses the same slots as enemy; RandomEnemy switches on a witch instead of an enemy in the
    /// chosen slot.
    /// </summary>
    public GameObject[] witch;

    public GameObject effectShot;
    public GameObject ready;
    public GameObject effectDeath;
    public GameObject bar_YouLose;
    public GameObject x2;
    public GameObject x3;
    public GameObject x4;
    public GameObject witchMove;
    public GameObject pause;
    public GameObject bgOppacity;
    public GameObject boomerang;

    /// <summary>
    /// Muzzle-flash positions, one for each idPlayerChoose value from 1 to 6 (shot1 for 1, and so
    /// on), read by EffectShot.
    /// </summary>
    Vector2 shot1 = new Vector2(-0.217f, 0.300f);
    Vector2 shot2 = new Vector2(-0.264f, 0.158f);
    Vector2 shot3 = new Vector2(-0.140f, -0.119f);
    Vector2 shot4 = new Vector2(0.303f, 0.265f);
    Vector2 shot5 = new Vector2(0.374f, 0.141f);
    Vector2 shot6 = new Vector2(0.25f, -0.09f);

    /// <summary>
    /// Index 0 is the idle sprite set in Start, and indices 1 to 6 follow idPlayerChoose in Update,
    /// so each array needs at least seven entries.
    /// </summary>
    public Sprite[] player;
    public Sprite[] playerBmr;
    public Sprite[] playerBaseball;
    RaycastHit2D hit;

    [HideInInspector]
    public bool shoot, bol_ready, checkCount, bol_WitchMove;
    [HideInInspector]
    public float time;
    [HideInInspector]
    public int countShot, idPlayerChoose, posPrevious, randomPos, randomNum, rdEnemy;
    /// <summary>
    /// Digits of the enemy slots still free in the current wave; RandomController removes each
    /// digit it draws, so a wave never repeats a slot.
    /// </summary>
    string posEnemy;
    [HideInInspector]
    public bool livePlayer, bol_Combo, bol_plus;
    [HideInInspector]
    public bool[] bol_enemyType2 = new bool[6];
    [HideInInspector]
    public float timeDelay, timeWitch;

    public GameObject enemyJungle1, enemyJungle2, enemyJungle3, enemyJungle4;
    int rdEnemyJungle;

    public GameObject level, complete, thunder;
    public tk2dTextMesh score, highScore, coins;
    /// <summary>
    /// set alternates between 1 and 2 on each frame in normal mode from 40 to 59 shots; tempCoins
    /// counts up toward countShot in ControllBarYouLose.
    /// </summary>
    int set = 1, tempCoins;
    [HideInInspector]
    public int countComboX2, countComboX3, countComboX4;
    GameObject temp;
    GameObject tempBoomerang;

    public AudioSource soundShootFail, enemyShoot;
    public AudioSource[] soundWeaponsPlayer;
    [HideInInspector]
    public AudioSource _soundWeaponsPlayer;
    public ParticleSystem poisonWitch;

    public AudioSource musicBGPlay;

    // Use this for initialization
    void Start()
    {
        instance = this;
        livePlayer = false;
        posPrevious = 0;
        randomPos = Random.Range(1, 7);

        // In normal mode a ChooseWeapons value of 2 is rewritten to 0 here, so from then on Update
        // treats the session as the classic weapon, with player sprites and EffectShot. Challenge
        // mode keeps 2 and uses the baseball sprites. A Sound value of 0 selects
        // soundWeaponsPlayer[2] for every weapon.
        if (PlayerPrefs.GetInt("ChooseWeapons") == 2)
        {
            //Classic
            if(BGLoading.instance.normal)
            {
                PlayerPrefs.SetInt("ChooseWeapons", 0);
                if (PlayerPrefs.GetInt("Sound") == 1)
                {
                    _soundWeaponsPlayer = soundWeaponsPlayer[0];
                }
                else if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    _soundWeaponsPlayer = soundWeaponsPlayer[2];
                }
            }
            else if(BGLoading.instance.challenge)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = playerBaseball[0];
                if (PlayerPrefs.GetInt("Sound") == 1)
                {
                    _soundWeaponsPlayer = soundWeaponsPlayer[3];
                }
                else if (PlayerPrefs.GetInt("Sound") == 0)
                {
                    _soundWeaponsPlayer = soundWeaponsPlayer[2];
                }
            }
            
        }
        else if (PlayerPrefs.GetInt("ChooseWeapons") == 0)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = player[0];
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                _soundWeaponsPlayer = soundWeaponsPlayer[0];
            }
            else if (PlayerPrefs.GetInt("Sound") == 0)
            {
                _soundWeaponsPlayer = soundWeaponsPlayer[2];
            }
        }
        else if (PlayerPrefs.GetInt("ChooseWeapons") == 1)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = playerBmr[0];
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                _soundWeaponsPlayer = soundWeaponsPlayer[1];
            }
            else if (PlayerPrefs.GetInt("Sound") == 0)
            {
                _soundWeaponsPlayer = soundWeaponsPlayer[2];
            }
        }
        posEnemy = "012345";

        // Raised for the whole session; CompleteMap and ControllBarYouLose clear it just before
        // leaving the scene.
        BGLoading.instance.checkPlay = true;

        if (PlayerPrefs.GetInt("Music") == 1)
        {
            musicBGPlay.Play();
        }
        else if (PlayerPrefs.GetInt("Music") == 0)
        {
            musicBGPlay.Stop();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A ray with zero direction hits whatever 2D collider lies under the pointer, so hit holds
        // the button being clicked; it is recomputed every frame.
        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (Input.GetMouseButtonDown(0))
        {
            if (hit.collider != null)
            {
                if (hit.collider.gameObject.name == "pause")
                {
                    pause.SetActive(false);
                    bgOppacity.SetActive(true);
                    // A zero timeScale freezes the Time.deltaTime timers and the WaitForSeconds
                    // coroutines below while paused.
                    Time.timeScale = 0;
                }
                else if (hit.collider.gameObject.name == "paused")
                {
                    pause.SetActive(true);
                    bgOppacity.SetActive(false);
                    Time.timeScale = 1;
                }
                else if (hit.collider.gameObject.name == "backLoadingBG")
                {
                    // timeScale is global and survives a scene load, so it is restored before
                    // loading; otherwise the next scene would start frozen.
                    Time.timeScale = 1;

                    UnityEngine.SceneManagement.SceneManager.LoadScene("loadingScene");

                }
            }
        }

        // time steps down with progress: below 50 shots it is 3, from 50 to 99 it is 2, from 100
        // to 149 it is 1.5, and from 150 on it is 1.
        if (countShot < 50)
        {
            time = 3;
        }
        else if (countShot >= 50 && countShot < 100)
        {
            time = 2;
        }
        else if (countShot >= 100 && countShot < 150)
        {
            time = 1.5f;
        }
        else if (countShot >= 150)
        {
            time = 1;
        }
        // Until the ready sign finishes, one enemy is shown while countShot is 0. At exactly 1,
        // the ready coroutine is started again each frame until bol_ready turns true.
        if (!bol_ready)
        {
            if (countShot < 1)
            {
                Alone();
            }
            if (countShot == 1)
            {
                StartCoroutine(ControllReady());
            }
        }
        else if (bol_ready)
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Releasing the button clears shoot even if no spawner consumed it, so EffectShot
                // only reacts while a press is held.
                shoot = false;
            }
            if (BGLoading.instance.normal)
            {
                // Normal-mode difficulty by countShot: 0 to 3 gives single enemies, 4 to 19 gives
                // Multi, 20 to 39 gives DoubleMulti, 40 to 59 alternates Multi and DoubleMulti on
                // each frame through set, and 60 and up gives HardPlay.
                if (countShot < 4)
                {
                    Alone();
                }
                else if (countShot >= 4 && countShot < 20)
                {
                    Multi();
                }
                else if (countShot >= 20 && countShot < 40)
                {
                    DoubleMulti();
                }
                else if (countShot >= 40 && countShot < 60)
                {
                    if (set == 1)
                    {
                        Multi();
                        set = 2;
                    }
                    else if (set == 2)
                    {
                        DoubleMulti();
                        set = 1;
                    }
                }
                else if (countShot >= 60)
                {
                    HardPlay();
                }
                // Only the classic weapon shows the muzzle flash in normal mode.
                if (PlayerPrefs.GetInt("ChooseWeapons") == 0)
                {
                    EffectShot();
                }
            }
            if (BGLoading.instance.challenge)
            {
                // Maps below 7 count towards a target with jungle enemies and witches; map 7 and
                // above use the coconut throwers' flags in bol_enemyType2.
                if (MapController.instance.IdMap < 7)
                {
                    CountTarget();
                }
                else if (MapController.instance.IdMap >= 7)
                {
                    CreateEnemyType2();
                }
            }
        }

        #region timeDelay
        // timeDelay pauses spawning, because every spawner skips while it is above zero. It is set
        // to one second on any frame where shoot is true and countShot is a multiple of 50,
        // including 0, and it drains by frame time.
        if (timeDelay > 0)
        {
            timeDelay -= Time.deltaTime;
        }
        if (countShot % 50 == 0 && shoot)
        {
            timeDelay = 1;
        }
        #endregion

        #region choose weapon
        // The sprite follows idPlayerChoose on every frame; values outside 1 to 6 leave the
        // current sprite unchanged.
        if (PlayerPrefs.GetInt("ChooseWeapons") == 0)
        {
            if (idPlayerChoose == 1)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = player[1];
            }
            else if (idPlayerChoose == 2)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = player[2];
            }
            else if (idPlayerChoose == 3)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = player[3];
            }
            else if (idPlayerChoose == 4)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = player[4];
            }
            else if (idPlayerChoose == 5)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = player[5];
            }
            else if (idPlayerChoose == 6)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = player[6];
            }

        }
        else if (PlayerPrefs.GetInt("ChooseWeapons") == 1)
        {
            if (idPlayerChoose == 1)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = playerBmr[1];

                // Each click with the boomerang weapon spawns a boomerang at the origin and tweens
                // it for 0.5 seconds along the editor path named for the current aim, from
                // Boomerang1 to Boomerang6.
                if (Input.GetMouseButtonDown(0))
                {
                    tempBoomerang = Instantiate(boomerang, Vector3.zero, Quaternion.identity);
                    iTween.MoveTo(tempBoomerang, iTween.Hash("path", iTweenPath.GetPath("Boomerang1"), "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
                }
            }
            else if (idPlayerChoose == 2)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = playerBmr[2];

                if (Input.GetMouseButtonDown(0))
                {
                    tempBoomerang = Instantiate(boomerang, Vector3.zero, Quaternion.identity);
                    iTween.MoveTo(tempBoomerang, iTween.Hash("path", iTweenPath.GetPath("Boomerang2"), "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
                }
            }
            else if (idPlayerChoose == 3)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = playerBmr[3];

                if (Input.GetMouseButtonDown(0))
                {
                    tempBoomerang = Instantiate(boomerang, Vector3.zero, Quaternion.identity);
                    iTween.MoveTo(tempBoomerang, iTween.Hash("path", iTweenPath.GetPath("Boomerang3"), "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
                }
            }
            else if (idPlayerChoose == 4)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = playerBmr[4];

                if (Input.GetMouseButtonDown(0))
                {
                    tempBoomerang = Instantiate(boomerang, Vector3.zero, Quaternion.identity);
                    iTween.MoveTo(tempBoomerang, iTween.Hash("path", iTweenPath.GetPath("Boomerang4"), "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
                }
            }
            else if (idPlayerChoose == 5)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = playerBmr[5];

                if (Input.GetMouseButtonDown(0))
                {
                    tempBoomerang = Instantiate(boomerang, Vector3.zero, Quaternion.identity);
                    iTween.MoveTo(tempBoomerang, iTween.Hash("path", iTweenPath.GetPath("Boomerang5"), "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
                }
            }
            else if (idPlayerChoose == 6)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = playerBmr[6];

                if (Input.GetMouseButtonDown(0))
                {
                    tempBoomerang = Instantiate(boomerang, Vector3.zero, Quaternion.identity);
                    iTween.MoveTo(tempBoomerang, iTween.Hash("path", iTweenPath.GetPath("Boomerang6"), "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
                }
            }
        }
        else if (PlayerPrefs.GetInt("ChooseWeapons") == 2 )
        {
            // Baseball sprites apply only in challenge mode, because in normal mode Start has
            // already changed this preference to 0.
            if (BGLoading.instance.challenge)
            {
                if (idPlayerChoose == 1)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = playerBaseball[1];
                }
                else if (idPlayerChoose == 2)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = playerBaseball[2];
                }
                else if (idPlayerChoose == 3)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = playerBaseball[3];
                }
                else if (idPlayerChoose == 4)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = playerBaseball[4];
                }
                else if (idPlayerChoose == 5)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = playerBaseball[5];
                }
                else if (idPlayerChoose == 6)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = playerBaseball[6];
                }
            }
        }
        #endregion

        #region check livePlayer
        // While livePlayer stays true, this hides the player and starts a new ControllBarYouLose
        // on every frame; these runs overlap, and that is what steps tempCoins up toward
        // countShot.
        if (livePlayer)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = null;
            effectDeath.SetActive(true);
            StartCoroutine(ControllBarYouLose());
        }
        #endregion

        #region combo
        // Multi and DoubleMulti set bol_Combo and keep the new combo marker in temp; the
        // ComboController is attached here on the next Update, and the flag is then cleared so it
        // is added once.
        if (bol_Combo && temp != null)
        {
            temp.AddComponent<ComboController>();
            bol_Combo = false;
        }
        #endregion

        #region destroy boomerang
        // Unity's Vector3 equality is approximate, so this fires when the tween brings the latest
        // boomerang back near (0, 0.15, 0); Find locates the clone by the name that Instantiate
        // gives it.
        if (tempBoomerang != null && tempBoomerang.transform.position == new Vector3(0, 0.15f, 0))
        {
            Destroy(GameObject.Find("boomerang(Clone)"));
        }
        #endregion

        #region witch move
        // timeWitch counts down in game time while bol_WitchMove is set, and the flag drops at
        // zero; after that WaitforShot no longer switches on witchMove.
        if (bol_WitchMove)
        {
            if (timeWitch > 0)
            {
                timeWitch -= Time.deltaTime;
            }
            else if (timeWitch <= 0)
            {
                bol_WitchMove = false;
            }

        }
        #endregion

    }

    /// <summary>
    /// Draws one unused slot: it picks a random index into posEnemy, turns that digit character
    /// into its number and removes it. Example: with posEnemy "012345", index 2 gives randomPos 2
    /// and leaves "01345". posEnemy must not be empty, since Random.Range(0, 0) returns 0 and
    /// indexing an empty string throws.
    /// </summary>
    void RandomController()
    {
        posPrevious = Random.Range(0, posEnemy.Length);
        randomPos = posEnemy[posPrevious] - '0';
        posEnemy = posEnemy.Remove(posPrevious, 1);
    }

    /// <summary>
    /// Spawns one enemy at randomPos, which runs from 1 to 6 here and maps to slot randomPos minus
    /// one, so 4 gives enemy[3]. A press re-rolls the slot and consumes shoot; without a press, the
    /// same slot is switched on again every frame.
    /// </summary>
    void Alone()
    {
        if (shoot)
        {
            randomPos = Random.Range(1, 7);
            shoot = false;
        }
        if (timeDelay <= 0)
        {
            if (!BGLoading.instance.checkMap)

            {
                if (randomPos == 1)
                {
                    enemy[0].SetActive(true);
                }
                else if (randomPos == 2)
                {
                    enemy[1].SetActive(true);
                }
                else if (randomPos == 3)
                {
                    enemy[2].SetActive(true);
                }
                else if (randomPos == 4)
                {
                    enemy[3].SetActive(true);
                }
                else if (randomPos == 5)
                {
                    enemy[4].SetActive(true);
                }
                else if (randomPos == 6)
                {
                    enemy[5].SetActive(true);
                }
            }
            else if (BGLoading.instance.checkMap)
            {
                if (randomPos == 1)
                {
                    bol_enemyType2[0] = true;
                }
                else if (randomPos == 2)
                {
                    bol_enemyType2[1] = true;
                }
                else if (randomPos == 3)
                {
                    bol_enemyType2[2] = true;
                }
                else if (randomPos == 4)
                {
                    bol_enemyType2[3] = true;
                }
                else if (randomPos == 5)
                {
                    bol_enemyType2[4] = true;
                }
                else if (randomPos == 6)
                {
                    bol_enemyType2[5] = true;
                }
            }
        }
    }

    /// <summary>
    /// Starts a combo wave only when randomNum is 1 or less. It refills all six slots, rolls 1 to 3
    /// enemies (1 to 4 from 30 shots), spawns and counts the matching x2, x3 or x4 marker, then
    /// draws that many distinct slots. A roll of 1 spawns one enemy with no marker. randomNum keeps
    /// its value afterwards, so while it stays at 2 or more no new wave starts here.
    /// </summary>
    void Multi()
    {
        if (timeDelay <= 0)
        {
            if (randomNum <= 1)
            {
                posEnemy = "012345";
                if (countShot < 30)
                {
                    randomNum = Random.Range(1, 4);
                }
                else if (countShot >= 30)
                {
                    randomNum = Random.Range(1, 5);
                }

                if (randomNum == 2)
                {
                    temp = Instantiate(x2, x2.transform.position, Quaternion.identity);
                    countComboX2++;
                }
                else if (randomNum == 3)
                {
                    temp = Instantiate(x3, x3.transform.position, Quaternion.identity);
                    countComboX3++;
                }
                else if (randomNum == 4)
                {
                    temp = Instantiate(x4, x4.transform.position, Quaternion.identity);
                    countComboX4++;
                }

                for (int a = 0; a < randomNum; a++)
                {
                    RandomController();
                    RandomEnemy();
                    bol_Combo = true;
                }
            }
        }

    }

    /// <summary>
    /// Like Multi, but limited to three slots on one side chosen by idPlayerChoose: aims 1 to 3 use
    /// slots 3 to 5, and aims 4 to 6 use slots 0 to 2. posEnemy is reset to those three digits on
    /// every frame and randomNum is rolled from 1 to 3, so a wave never asks for more slots than
    /// remain.
    /// </summary>
    void DoubleMulti()
    {
        if (idPlayerChoose < 4)
        {
            posEnemy = "345";
        }
        else if (idPlayerChoose >= 4)
        {
            posEnemy = "012";
        }
        if (timeDelay <= 0)
        {
            if (randomNum <= 1)
            {
                randomNum = Random.Range(1, 4);

                if (randomNum == 2)
                {
                    temp = Instantiate(x2, x2.transform.position, Quaternion.identity);
                    countComboX2++;

                }
                else if (randomNum == 3)
                {
                    temp = Instantiate(x3, x3.transform.position, Quaternion.identity);
                    countComboX3++;

                }
                else if (randomNum == 4)
                {
                    temp = Instantiate(x4, x4.transform.position, Quaternion.identity);
                    countComboX4++;
                }

                for (int a = 0; a < randomNum; a++)
                {
                    RandomController();
                    RandomEnemy();
                    bol_Combo = true;
                }
            }
        }
    }

    /// <summary>
    /// Hard waves of 1 to 3 enemies from all six slots. They go straight into enemy[] with no combo
    /// marker and no witch roll from RandomEnemy, and a new wave may start while randomNum is 2 or
    /// less.
    /// </summary>
    void HardPlay()
    {
        if (timeDelay <= 0)
        {
            if (randomNum <= 2)
            {
                randomNum = Random.Range(1, 4);
                posEnemy = "012345";
                for (int a = 0; a < randomNum; a++)
                {
                    RandomController();
                    enemy[randomPos].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Target check for maps 7 and up: once countShot reaches numTarget the map is completed. Until
    /// then, single spawns come from Alone, which raises bol_enemyType2 flags when checkMap is set.
    /// </summary>
    void CreateEnemyType2()
    {
        if (MapController.instance.numTarget <= countShot)
        {
            // Cleared so that the death branch in Update stays off while the map completes.
            livePlayer = false;
            // OverMap advances by one, and only when the finished map is beyond it: with OverMap
            // at 3, finishing map 4 stores 4, while replaying map 2 changes nothing.
            if (MapController.instance.IdMap > PlayerPrefs.GetInt("OverMap"))
            {
                PlayerPrefs.SetInt("OverMap", PlayerPrefs.GetInt("OverMap") + 1);
            }
            // This branch runs again on each frame while the target stays met, so CompleteMap is
            // started anew each frame.
            StartCoroutine(CompleteMap());
        }
        else if (MapController.instance.numTarget > countShot)
        {
            Alone();
        }
    }

    /// <summary>
    /// On each frame that shoot is set, this flashes effectShot for 0.1 seconds at the position
    /// tied to the current aim, restarting the flash.
    /// </summary>
    void EffectShot()
    {

        if (shoot)
        {
            if (idPlayerChoose == 1)
            {
                StartCoroutine(WaitEffectShot(shot1));
            }
            else if (idPlayerChoose == 2)
            {
                StartCoroutine(WaitEffectShot(shot2));
            }
            else if (idPlayerChoose == 3)
            {
                StartCoroutine(WaitEffectShot(shot3));
            }
            else if (idPlayerChoose == 4)
            {
                StartCoroutine(WaitEffectShot(shot4));
            }
            else if (idPlayerChoose == 5)
            {
                StartCoroutine(WaitEffectShot(shot5));
            }
            else if (idPlayerChoose == 6)
            {
                StartCoroutine(WaitEffectShot(shot6));
            }
        }

    }
    IEnumerator WaitEffectShot(Vector2 pos)
    {
        effectShot.transform.position = pos;
        effectShot.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        effectShot.SetActive(false);
    }

    /// <summary>
    /// Update starts this on every frame while countShot is 1, so many runs overlap and each adds
    /// one 0.1-unit step. Together they slide the ready sign right, first up to x −0.2 and then,
    /// after 1.5 seconds, on to x 3. 2.5 seconds after it starts, any run that finds the sign past
    /// x 3 raises bol_ready.
    /// </summary>
    IEnumerator ControllReady()
    {
        if (ready.transform.position.x < -0.2)
        {
            ready.transform.Translate(Vector2.right * 0.1f);
        }

        yield return new WaitForSeconds(1.5f);

        if (ready.transform.position.x < 3f)
        {
            ready.transform.Translate(Vector2.right * 0.1f);
        }

        yield return new WaitForSeconds(1.0f);

        if (ready.transform.position.x > 3)
        {
            bol_ready = true;
        }
    }

    /// <summary>
    /// Started on every frame from CountTarget while seven or more targets remain; each run may
    /// send a jungle enemy or witch across, then calls Multi one second later. This happens on shot
    /// counts divisible by three: map 2 moves enemyJungle1 along path1, map 3 moves one of four
    /// jungle enemies with a 1-in-3 chance, and maps 5 and 6 show witchMove while bol_WitchMove is
    /// set. Map 4 matches no branch.
    /// </summary>
    IEnumerator WaitforShot()
    {
        if (MapController.instance.IdMap > 1 && MapController.instance.IdMap < 7)
        {
            if (countShot % 3 == 0)
            {
                if (MapController.instance.IdMap == 2)
                {
                    iTween.MoveTo(enemyJungle1, iTween.Hash("path", iTweenPath.GetPath("path1"), "time", 1.0f, "easetype", iTween.EaseType.linear));
                }
                else if (MapController.instance.IdMap > 2 && MapController.instance.IdMap < 4)
                {
                    rdEnemyJungle = Random.Range(1, 5);
                    if (Random.Range(1, 4) == 1)
                    {
                        if (rdEnemyJungle == 1)
                        {
                            iTween.MoveTo(enemyJungle1, iTween.Hash("path", iTweenPath.GetPath("path1"), "time", 1.5f, "easetype", iTween.EaseType.linear));
                        }
                        else if (rdEnemyJungle == 2)
                        {
                            iTween.MoveTo(enemyJungle2, iTween.Hash("path", iTweenPath.GetPath("path2"), "time", 1.5f, "easetype", iTween.EaseType.linear));

                        }
                        else if (rdEnemyJungle == 3)
                        {
                            iTween.MoveTo(enemyJungle3, iTween.Hash("path", iTweenPath.GetPath("path3"), "time", 1.5f, "easetype", iTween.EaseType.linear));
                        }
                        else if (rdEnemyJungle == 4)
                        {
                            iTween.MoveTo(enemyJungle4, iTween.Hash("path", iTweenPath.GetPath("path4"), "time", 1.5f, "easetype", iTween.EaseType.linear));
                        }
                    }
                }
                else if (MapController.instance.IdMap > 4 && bol_WitchMove)
                {
                    witchMove.SetActive(true);
                }
            }
        }

        yield return new WaitForSeconds(1.0f);

        Multi();
    }

    /// <summary>
    /// When fewer than seven targets remain, checkCount switches to single enemies for the rest of
    /// the map; the flag is never cleared here.
    /// </summary>
    void CountTarget()
    {
        // Example: with numTarget 30 and countShot 25, five targets remain, so single enemies
        // spawn; at countShot 30 the map completes. EffectShot runs on every call, whichever
        // branch was taken.
        if (MapController.instance.numTarget <= countShot)
        {
            livePlayer = false;
            if (MapController.instance.IdMap > PlayerPrefs.GetInt("OverMap"))
            {
                PlayerPrefs.SetInt("OverMap", PlayerPrefs.GetInt("OverMap") + 1);
            }
            StartCoroutine(CompleteMap());
        }
        else if (MapController.instance.numTarget - countShot < 7)
        {
            checkCount = true;
            Alone();
        }
        else if (MapController.instance.numTarget > countShot)
        {
            if (!checkCount)
            {
                StartCoroutine(WaitforShot());
            }
        }
        EffectShot();
    }

    /// <summary>
    /// Each run nudges the level and complete banners 0.08 units toward x 0 and, one second later,
    /// moves the thunder 0.08 down. Since it is started on every frame after the target is met, the
    /// overlapping runs together slide these objects into place. Each run also starts a coin tally
    /// and leaves for the Map scene four seconds after it began.
    /// </summary>
    IEnumerator CompleteMap()
    {
        if (level.transform.position.x < 0)
        {
            level.transform.Translate(Vector2.right * 0.08f);
        }
        if (complete.transform.position.x > 0)
        {
            complete.transform.Translate(Vector2.left * 0.08f);
        }

        yield return new WaitForSeconds(1.0f);

        if (thunder.transform.position.y >= 0)
        {
            thunder.transform.Translate(Vector2.down * 0.08f);
        }

        StartCoroutine(ControllBarYouLose());

        yield return new WaitForSeconds(3.0f);

        BGLoading.instance.checkPlay = false;
        BGLoading.instance.RandomShowInter();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Map");

    }

    /// <summary>
    /// Shows the result bar half a second after starting, then adds one to tempCoins if it is below
    /// countShot and waits two seconds.
    /// </summary>
    IEnumerator ControllBarYouLose()
    {
        yield return new WaitForSeconds(0.5f);

        bar_YouLose.SetActive(true);
        score.text = "Score: " + countShot.ToString();
        highScore.text = "HighScore: " + PlayerPrefs.GetInt("HighScore").ToString();
        if (tempCoins < countShot)
        {
            bol_plus = true;
            tempCoins++;
            coins.text = "Coins: " + (PlayerPrefs.GetInt("Coins") + tempCoins).ToString() + " (Tax-excluded)";
            yield return new WaitForSeconds(2f);
        }
        // && binds tighter than ||, so this pays out when the count has caught up, or straight
        // away for a zero score. Normal mode adds tempCoins / 4 with integer division, so 10 shots
        // give 2 coins. Challenge mode adds tempCoins plus (2·x2 + 5·x3 + 7·x4) / 5, so three x2
        // combos and one x3 combo add (6 + 5) / 5 = 2.
        if (bol_plus && tempCoins >= countShot || countShot == 0)
        {
            bol_plus = false;
            if (BGLoading.instance.normal)
            {
                PlayerPrefs.SetInt("Coins", tempCoins / 4 + PlayerPrefs.GetInt("Coins"));
            }
            else if (BGLoading.instance.challenge)
            {
                PlayerPrefs.SetInt("Coins", tempCoins + PlayerPrefs.GetInt("Coins") + (countComboX2 * 2 + countComboX3 * 5 + countComboX4 * 7) / 5);
            }
            yield return new WaitForSeconds(3f);

            BGLoading.instance.checkPlay = false;
            BGLoading.instance.RandomShowInter();
            UnityEngine.SceneManagement.SceneManager.LoadScene("loadingScene");
        }
    }

    /// <summary>
    /// Switches on slot randomPos, which runs from 0 to 5 here because RandomController set it. On
    /// challenge maps above 4, one roll in four (rdEnemy 1) puts a witch in the slot instead of an
    /// enemy.
    /// </summary>
    void RandomEnemy()
    {
        if (BGLoading.instance.normal)
        {
            enemy[randomPos].SetActive(true);
        }
        else if (BGLoading.instance.challenge)
        {
            if (MapController.instance.IdMap > 4)
            {
                rdEnemy = Random.Range(1, 5);

                if (rdEnemy != 1)
                {
                    enemy[randomPos].SetActive(true);
                }
                else if (rdEnemy == 1)
                {
                    witch[randomPos].SetActive(true);
                }
            }
            else
            {
                enemy[randomPos].SetActive(true);
            }
        }

    }

}
