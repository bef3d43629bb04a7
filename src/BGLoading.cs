/*
 * Runs the main menu. Start seeds the saved HighScore, Coins, CountBuy, ChooseWeapons and OverMap
 * values to 0 when they are absent, then asks TestBanner for a banner. Update spins four
 * decorative rings and raycasts under the cursor to route clicks. Play and Challenge set the
 * static normal or challenge flag that BGController and CoconutController read in the next scene,
 * Shop just loads its scene, and Settings sets checkBarSetting for BarSetting to open its panel. A
 * two-step Escape sequence slides in a quit prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class BGLoading : MonoBehaviour {
    private RaycastHit2D hit;
    [HideInInspector]
    public bool normal;
    [HideInInspector]
    public bool challenge;
    public static BGLoading instance;
    [HideInInspector]
    public bool checkBarSetting;
    [HideInInspector]
    public bool checkPlay;
    public GameObject quit1;
    public GameObject quit2;
    /// <summary>
    /// Set by the first Escape press; the second press then opens the quit prompt.
    /// </summary>
    bool isPaused;
    /// <summary>
    /// True while the quit prompt is on screen, which blocks the menu buttons.
    /// </summary>
    bool paused;
    public GameObject ring1;
    public GameObject ring2;
    public GameObject ring3;
    public GameObject ring4;
    public bool checkMap;
    // Use this for initialization
    void Start () {
        instance = this;
        //Receive HighScore
        if (!PlayerPrefs.HasKey("HighScore")) {
            PlayerPrefs.SetInt("HighScore", 0);
        }
        //Receive Coins
        if (!PlayerPrefs.HasKey("Coins"))
        {
            PlayerPrefs.SetInt("Coins", 0);
        }
        
        if (!PlayerPrefs.HasKey("CountBuy")){
            PlayerPrefs.SetInt("CountBuy", 0);
        }
        if (!PlayerPrefs.HasKey("ChooseWeapons"))
        {
            PlayerPrefs.SetInt("ChooseWeapons", 0);
        }
        if (!PlayerPrefs.HasKey("OverMap"))
        {
            PlayerPrefs.SetInt("OverMap",0);
        }
        // TestBanner.instance is set in Awake, which runs before this Start for objects present at
        // load.
        TestBanner.instance.RequestBanner();
    }
	
	// Update is called once per frame
	void Update () {

        AdsManager.ads.ShowVideo();
        ring1.transform.Rotate(Vector3.forward *150 * Time.deltaTime);
        ring2.transform.Rotate(Vector3.forward * 150 * Time.deltaTime);
        ring3.transform.Rotate(Vector3.forward * 150 * Time.deltaTime);
        ring4.transform.Rotate(Vector3.forward * 150 * Time.deltaTime);
        // The raycast runs every frame, but it is only acted on in the frame of a left click.
        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (Input.GetMouseButtonDown(0))
        {
            // The prompt buttons are checked before the menu buttons, so the "No" click that
            // clears paused can also reach a menu button behind it in the same frame.
            if (paused == true && hit.collider != null)
            {
                if (hit.collider.gameObject.name == "Yes")
                {
                    Application.Quit();
                }
                else if (hit.collider.gameObject.name == "No")
                {
                    paused = false;
                    isPaused = false;
                    // Slides both quit panels back off-screen to the left and right.
                    iTween.MoveTo(quit1, iTween.Hash("position", new Vector3(-22.07f, 0.06f, 0f), "Time", 0.5f, "easetype", iTween.EaseType.easeOutQuart));
                    iTween.MoveTo(quit2, iTween.Hash("position", new Vector3(18.18f, 0.06f, 0f), "Time", 0.5f, "easetype", iTween.EaseType.easeOutQuart));
                }
            }
            if (checkBarSetting == false && paused == false)
            {
                if (hit.collider != null)
                {
                    if (hit.collider.gameObject.name == "btnPlay")
                    {
                        normal = true;
                        SceneManager.LoadScene("play");
                        
                    }
                    else if (hit.collider.gameObject.name == "btnChallenge")
                    {
                        challenge = true;
                        SceneManager.LoadScene("Map");
                        
                    }
                    else if (hit.collider.gameObject.name == "btnShop")
                    {

                        SceneManager.LoadScene("Shop");
                    }
                    else if (hit.collider.gameObject.name == "btnSettings")
                    {
                        checkBarSetting = true;
                    }
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused == false)
            {
                isPaused = true;
            }else
            {
                paused = true;
                // Slides the quit panels to near the centre over half a second.
                iTween.MoveTo(quit1, iTween.Hash("position", new Vector3(-1.75f, 0.06f, 0f), "Time", 0.5f, "easetype", iTween.EaseType.easeOutQuart));
                iTween.MoveTo(quit2, iTween.Hash("position", new Vector3(0.137f, 0.06f, 0f), "Time", 0.5f, "easetype", iTween.EaseType.easeOutQuart));
            }
        }
    }

    public void RandomShowInter()
    {
            // Random.Range with int arguments excludes the upper bound, so it returns 1, 2 or 3,
            // and the interstitial shows about one call in three.
            if (Random.Range(1, 4) == 2)
            {
                AdsManager.ads.ShowInterstitial();
            }   
    }
}
