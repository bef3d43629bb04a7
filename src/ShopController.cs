using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shop screen: a vertically draggable weapon bar, buy and choose buttons, and the weapon choice
/// stored in PlayerPrefs "ChooseWeapons" (0, 1 or 2) with purchases in "CountBuy".
/// </summary>
public class ShopController : MonoBehaviour {

    public tk2dTextMesh coins; //dùng UI của tool kit
    public static ShopController instance;
    public GameObject conditionMap6;
    public GameObject btnBuyBmr;
    public GameObject btnChooseBmr;
    public GameObject btnChooseBb;
    public GameObject btnBuyBb;
    public GameObject choosePistol;
    public GameObject chooseBmr;
    public GameObject chooseBaseball;
    public GameObject barShopWeapons;
    public Sprite[] player;
    [HideInInspector]
    public bool winMap6; //bool xác định xem nhân vật đã qua map 6

    private Vector3 mousePos;
    private float offSetY;
    //bắn tia
    private RaycastHit2D hit;


    // Use this for initialization
    void Start () {
        instance = this;

        //cho barShopWeapons = mouseposition để tý nữa barShopWeapons chạy theo con chuột
        mousePos = barShopWeapons.transform.position;

        // The second purchase needs "OverMap" of at least 6, the same index MapController uses to
        // unlock maps.
        if (PlayerPrefs.GetInt("OverMap") >= 6) {
            winMap6 = true;
            conditionMap6.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        //Kéo barShopWeapons sang trái ,sang phải
        if (Input.GetMouseButtonDown(0)) { //first move
            // Stores the grab offset on press so the bar keeps its position relative to the
            // pointer instead of jumping its centre to it.
            offSetY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - barShopWeapons.transform.position.y;

        } if (Input.GetMouseButton(0)) { //second move
            mousePos.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - offSetY;
            // Bar y is clamped to the range -1 to 10 in world units.
            if (mousePos.y >= 10) {
                mousePos.y = 10;
            }
            if (mousePos.y < -1) {
                mousePos.y = -1;
            }
        }
        // Eases halfway to the target each frame, so the bar lags the drag and settles over
        // several frames.
        barShopWeapons.transform.position = Vector3.Lerp(barShopWeapons.transform.position, mousePos, 0.5f);

        // Reading PlayerPrefs every frame keeps the text current after purchases made below.
        coins.text = "Coins: " + PlayerPrefs.GetInt("Coins").ToString();

        //Tính sự kiện Button Buy Machine và button Baseball
        if (PlayerPrefs.GetInt("CountBuy") == 0) {//Nếu chưa mua Machine.Baseball gun
            btnBuyBmr.SetActive(true);
            btnBuyBb.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("CountBuy") == 1) { //Đã mua Machine
            btnBuyBmr.SetActive(false);
            btnChooseBmr.SetActive(true);
        }
        else if( PlayerPrefs.GetInt("CountBuy") == 2) {//Đã mua cả Machine lẫn Baseballl
            btnBuyBb.SetActive(false);
            btnBuyBmr.SetActive(false);
            btnChooseBb.SetActive(true);
            btnChooseBmr.SetActive(true);
        }
        
        //Thay đổi sprite nhân vật(hình cầm sung) khi mua súng
        if(PlayerPrefs.GetInt("ChooseWeapons") == 0) {//Chọn súng là Pistol
            choosePistol.SetActive(true);
            chooseBmr.SetActive(false);
            chooseBaseball.SetActive(false);
            gameObject.GetComponent<SpriteRenderer>().sprite = player[0];//Sprite của pistol
        } else if (PlayerPrefs.GetInt("ChooseWeapons") == 1) {//Chọn súng là Machine(bmr)
            choosePistol.SetActive(false);
            chooseBmr.SetActive(true);
            chooseBaseball.SetActive(false);
            gameObject.GetComponent<SpriteRenderer>().sprite = player[1];//Sprite của Machine
        } else if (PlayerPrefs.GetInt("ChooseWeapons") == 2) {//Chọn súng là baseball
            choosePistol.SetActive(false);
            chooseBmr.SetActive(false);
            chooseBaseball.SetActive(true);
            gameObject.GetComponent<SpriteRenderer>().sprite = player[2];//Sprite của Baseball
        }

        //bắn tia
        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        //Khi nhấn chuột trai và Có chạm vào object
        if (Input.GetMouseButtonDown(0) && hit.collider != null) {
            //Khi nhân chữ BUY Machine và có đủ vàng để mua
            if (hit.collider.gameObject.name == "btnBuyBmr") {// Nếu nhấn nút Buy Machine runner
                // The price check and deduction read the same saved value in one frame, so coins
                // never go below zero here.
                if (PlayerPrefs.GetInt("Coins") >= 150) {//Nếu vàng hiện tại >= 150
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 150);//số vàng hiện tại lúc này
                    btnChooseBmr.SetActive(true);//Bật button nút Chọn machine lên
                    PlayerPrefs.SetInt("ChooseWeapons", 1);//chọn súng là machine
                    // Buying sets stage 1 and equips weapon 1 at once.
                    PlayerPrefs.SetInt("CountBuy", 1);//đã mua machine
                }
            } else if (hit.collider.gameObject.name == "btnBuyBaseball") {// Nếu nhấn nút Buy Baseball
                // Needs both winMap6 and 300 coins; nothing here requires stage 1 first, and this
                // purchase always sets stage 2.
                if (winMap6 == true && PlayerPrefs.GetInt("Coins") >= 300) {
                    //trừ tiền 
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 300);//số vàng hiện tại lúc này
                    // bật button nút Chọn Baseball
                    btnChooseBb.SetActive(true);
                    //chọn súng là baseball(ChooseWeapons = 2)
                    PlayerPrefs.SetInt("ChooseWeapons", 2);
                    //đã mua baseball
                    PlayerPrefs.SetInt("CountBuy", 2);
                }
            } else if (hit.collider.gameObject.name == "btnChooseBaseball") {// Nếu Bấm nút chọn Baseball
                //Thay đổisung
                PlayerPrefs.SetInt("ChooseWeapons", 2);
            } else if (hit.collider.gameObject.name == "btnChooseBmr") {// Nếu Bấm nút chọn machine
                PlayerPrefs.SetInt("ChooseWeapons", 1);
            } else if (hit.collider.gameObject.name == "btnChoosePistol") {// Nếu nhấn nút pistol
                //Thay đổi súng
                PlayerPrefs.SetInt("ChooseWeapons", 0);
            } else if (hit.collider.gameObject.name == "BackSceneLoading") {
                SceneManager.LoadScene("loadingScene");
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            SceneManager.LoadScene("loadingScene");
        }
    }
}
