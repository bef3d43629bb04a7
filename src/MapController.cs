using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Map selection screen: unlocks maps from the saved "OverMap" index and, on a click, sets the
/// level parameters read by the play scene before loading it.
/// </summary>
public class MapController : MonoBehaviour {
    //xác định map nào được click
    [HideInInspector]
    public int IdMap;
    public GameObject[] map;
    public Sprite Break;
    public static MapController instance;
    public GameObject effectBreak;
    private RaycastHit2D hit;
    /// <summary>
    /// Twelve entries, one per map object; the unlock loop in Start writes indexes 0 to "OverMap",
    /// stopping at the last map, so an "OverMap" of 12 (map 12 cleared) unlocks all twelve.
    /// </summary>
    private bool[] isMap = new bool[12]; //xác định map nào đã được phá
    private int countTarget;

    //Số lượng target xuất ở mỗi map
    [HideInInspector]
    public int numTarget;
    //thời gian witch di chuyển ở mỗi map
    [HideInInspector]
    public float timeMoveCo;

	// Use this for initialization
	void Start () {
        instance = this;//KHởi tạo instance
        // Loop is inclusive, so with no saved key (GetInt returns 0) map 1 is still unlocked; an
        // "OverMap" of 3 unlocks maps 1 to 4.
        for (int i = 0; i <= PlayerPrefs.GetInt("OverMap") && i < map.Length; i++) {
            // Unlocked maps are drawn at half alpha.
            map[i].GetComponent<SpriteRenderer>().material.color = new Color(1f,1f,1f,0.5f);
            isMap[i] = true;
        }

        // Cleared on entering the map screen so the witch stays off unless a witch map (7 to 12)
        // is picked below.
        BGLoading.instance.checkMap = false;
	}
	
	// Update is called once per frame
	void Update () {
        //bắn tia
        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        //nếu nhấp chuột trái và có chạm vào object
        if (Input.GetMouseButtonDown(0) && hit.collider != null && !effectBreak.activeInHierarchy) {
            // Each branch matches the GameObject name exactly and requires that map's isMap flag,
            // so locked maps ignore clicks; renaming a map object silently disables it.
            if(hit.collider.gameObject.name == "Map" && isMap[0] == true) {// Map 1
                IdMap = 1; //ID = 1
                // numTarget, timeMoveCo and IdMap are set before the scene change because the
                // static instance is read after "play" loads.
                numTarget = 10; // số lượng target xuất ở map 1 = 10 từ (1-10)
                // Maps 1 to 6 have no witch and drop a selected weapon 2 back to 0; maps 7 to 12
                // drop weapon 1 instead.
                ChangeWeapon(); //Thay đổi súng

                StartCoroutine(ChangeSpriteMap(0)); //0 //chuyển sang scene play

            } else if (hit.collider.gameObject.name == "Map2" && isMap[1] == true) {// Map 2
                IdMap = 2;
                numTarget = 20;
                ChangeWeapon();

                StartCoroutine(ChangeSpriteMap(1));

            } else if (hit.collider.gameObject.name == "Map3" && isMap[2] == true) {// Map 3
                IdMap = 3;
                numTarget = 30;
                ChangeWeapon();

                StartCoroutine(ChangeSpriteMap(2));

            } else if (hit.collider.gameObject.name == "Map4" && isMap[3] == true) {// Map 4
                IdMap = 4;
                numTarget = 30;
                ChangeWeapon();

                StartCoroutine(ChangeSpriteMap(3));

            } else if (hit.collider.gameObject.name == "Map5" && isMap[4] == true) {// Map 5
                IdMap = 5;
                numTarget = 45;
                ChangeWeapon();

                StartCoroutine(ChangeSpriteMap(4));

            } else if (hit.collider.gameObject.name == "Map6" && isMap[5] == true) {// Map 6
                IdMap = 6;
                numTarget = 60;
                ChangeWeapon();

                StartCoroutine(ChangeSpriteMap(5));

            } else if (hit.collider.gameObject.name == "Map7" && isMap[6] == true) {// Map 7
                IdMap = 7;

                //nếu có witch di chuyển
                timeMoveCo = 2.0f; //thời gian di chuyển
                // Only maps 7 to 12 set this flag, together with timeMoveCo.
                BGLoading.instance.checkMap = true; //cho phép witch di chuyển
                numTarget = 10;
                ChangeWeapon2();

                StartCoroutine(ChangeSpriteMap(6));

            } else if (hit.collider.gameObject.name == "Map8" && isMap[7] == true) {//Map 8
                IdMap = 8;

                timeMoveCo = 1.8f;
                BGLoading.instance.checkMap = true;
                numTarget = 15;
                ChangeWeapon2();

                StartCoroutine(ChangeSpriteMap(7));

            } else if (hit.collider.gameObject.name == "Map9" && isMap[8] == true) { //Map 9
                IdMap = 9;

                timeMoveCo = 1.8f;
                BGLoading.instance.checkMap = true;
                numTarget = 25;
                ChangeWeapon2();

                StartCoroutine(ChangeSpriteMap(8));

            } else if (hit.collider.gameObject.name == "Map10" && isMap[9] == true) {//Map 10
                IdMap = 10;

                timeMoveCo = 2.0f;
                BGLoading.instance.checkMap = true;
                numTarget = 15;
                ChangeWeapon2();

                StartCoroutine(ChangeSpriteMap(9));


            } else if (hit.collider.gameObject.name == "Map11" && isMap[10] == true) {//Map 11
                IdMap = 11;

                timeMoveCo = 1.5f;
                BGLoading.instance.checkMap = true;
                numTarget = 20;
                ChangeWeapon2();

                StartCoroutine(ChangeSpriteMap(10));


            } else if (hit.collider.gameObject.name == "Map12" && isMap[11] == true) {//Map 12
                IdMap = 12;

                timeMoveCo = 1.5f;
                BGLoading.instance.checkMap = true;
                numTarget = 25;
                ChangeWeapon2();

                StartCoroutine(ChangeSpriteMap(11));
            }
        }

        // Escape returns to the loading scene from the map screen.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SceneManager.LoadScene("loadingScene");
        }
    }

    /// <summary>
    /// Shows the break effect on the clicked map for one second, then loads "play"; idmap is the
    /// zero-based index into map, one less than IdMap.
    /// </summary>
    IEnumerator ChangeSpriteMap(int idmap) {
        effectBreak.SetActive(true);

        effectBreak.transform.position = map[idmap].transform.position;
        map[idmap].GetComponent<SpriteRenderer>().sprite = Break;

        // Update ignores clicks while the break effect shows, so only the first map clicked loads.
        yield return new WaitForSeconds(1);
        effectBreak.SetActive(false);
        SceneManager.LoadScene("play");
    }

    /// <summary>
    /// Used for maps 1 to 6: a saved weapon 2 is reset to weapon 0 before play.
    /// </summary>
    void ChangeWeapon() {
        //Thay đổi súng
        //Nếu đnag Chọn baseball(súng) thì thay chuyển thành Pistol(súng)
        if (PlayerPrefs.GetInt("ChooseWeapons") == 2) {
            PlayerPrefs.SetInt("ChooseWeapons", 0);
        }
    }

    /// <summary>
    /// Used for maps 7 to 12: a saved weapon 1 is reset to weapon 0 before play.
    /// </summary>
    void ChangeWeapon2() {
        //Thay đổi súng
        //Nếu đnag Chọn Machine gun(súng) thì thay chuyển thành Pistol(súng)
        if (PlayerPrefs.GetInt("ChooseWeapons") == 1) {
            PlayerPrefs.SetInt("ChooseWeapons", 0);
        }
    }
}
