/*
 * Runs the settings panel that persists across scenes and holds the background music source. Start
 * seeds the Music and Sound preferences to 1 if absent and syncs the music and checkmarks to them.
 * While BGLoading's checkBarSetting is true, Update slides the panel down into view and handles
 * clicks. The two boxes flip their saved 1/0 value, and Close puts the panel back up and clears
 * the flag.
 */
using UnityEngine;

public class BarSetting : MonoBehaviour {
    public GameObject checkMS;
    public GameObject checkS;
    public static BarSetting instance;
    private RaycastHit2D hit;
    public AudioSource musicBg;
    /// <summary>
    /// Parked position above the screen that Close returns the panel to.
    /// </summary>
    Vector3 pos = new Vector3(0.56f, 9.53f, -0.2f);
    // Use this for initialization
    void Awake()
    {
        // Keeps this panel through scene loads. If another panel is kept already, such as the one
        // from before a reloaded scene, that one is destroyed instead of staying alongside this one.
        DontDestroyOnLoad(this);
        if (instance)
        {
            if (instance != this)
            {
                Destroy(instance.gameObject);
            }
        } 
        instance = this;
    }
    void Start () {
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetInt("Music", 1);
        }
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        if (PlayerPrefs.GetInt("Music")==1)
        {
            musicBg.Play();
            checkMS.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Music") == 0)
        {
            musicBg.Stop();
            checkMS.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Sound")==1)
        {
            checkS.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("Sound") == 0)
        {
            checkS.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // BGLoading.instance must exist in the loaded scene, since this is read every frame.
        if (BGLoading.instance.checkPlay)
        {
            musicBg.Stop();
        }
        if (BGLoading.instance.checkBarSetting)
        {
            // Moves down 4 units per second until y drops just below 0, so the panel settles a
            // little under the origin.
            if (this.gameObject.transform.position.y >= 0)
            {
                this.gameObject.transform.Translate(Vector2.down * 4 * Time.deltaTime);
            }   
            hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (Input.GetMouseButtonDown(0) && hit.collider != null)
            {
                if (hit.collider.gameObject.name == "BoxMS")
                {
                    // Each preference is only ever 1 or 0. A click flips it, saves it, and updates
                    // the music and checkmark to match.
                    if (PlayerPrefs.GetInt("Music") == 1)
                    {
                        PlayerPrefs.SetInt("Music", 0);
                        musicBg.Stop();
                        checkMS.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("Music") == 0)
                    {
                        PlayerPrefs.SetInt("Music", 1);
                        musicBg.Play();
                        checkMS.SetActive(true);
                    }
                }
                else if (hit.collider.gameObject.name=="BoxS")
                {
                    // Only the saved value and the checkmark change here. No audio source is
                    // touched for Sound.
                    if (PlayerPrefs.GetInt("Sound") == 1)
                    {
                        PlayerPrefs.SetInt("Sound", 0);
                        checkS.SetActive(false);

                    }else if (PlayerPrefs.GetInt("Sound") == 0)
                    {
                        PlayerPrefs.SetInt("Sound", 1);
                        checkS.SetActive(true);
                    }
                }else if (hit.collider.gameObject.name == "Close")
                {
                    // Snaps straight back rather than animating, so the next open slides down from
                    // the top again.
                    this.gameObject.transform.position = pos;
                    BGLoading.instance.checkBarSetting = false;
                }
            }
        }
	}

}
