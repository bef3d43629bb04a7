using UnityEngine;

/// <summary>
/// A spawned target: disappears after timeLive seconds unless clicked first; either way it
/// decrements GameController.randomNum once and deactivates.
/// </summary>
public class TrapController : MonoBehaviour {
    public Sprite[] trapSprites;
    public int ID; //ID của Target
    public static TrapController instance;
    private RaycastHit2D hit;
    /// <summary>
    /// Seconds before an unclicked target expires.
    /// </summary>
    private float timeLive = 1;//thời gian live của mỗi ID
    // Use this for initialization
    void Start () {
        instance = this;

        //Mới bắt đầu thì cho target có sprite là 0(con trứng)
        gameObject.GetComponent<SpriteRenderer>().sprite = trapSprites[0];
    }
	
	// Update is called once per frame
	void Update () {
        if (timeLive > 0) {
            timeLive -= Time.deltaTime;
        } else if (timeLive <= 0) {
            // An expired target starts the witch for 6 seconds unless it is already moving.
            if (GameController.instance.bol_WitchMove == false) {//bol_WitchMove đang là false
                GameController.instance.timeWitch = 6;//Witch di chuyển trong 6s
                GameController.instance.bol_WitchMove = true;// cho witch di chuyển
            }
            GameController.instance.randomNum -= 1;//giảm số lượng target hiện có 
            timeLive = 1;
            gameObject.SetActive(false);//set Active bị là False
        }

    }

    /// <summary>
    /// Clicking a Trap-tagged collider counts as a hit: records this target's ID, plays the weapon
    /// sound, counts the shot and removes it.
    /// </summary>
    private void OnMouseDown() {
        // The ray takes the topmost collider under the pointer, which may be another target rather
        // than this one; the tag check accepts any "Trap".
        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        //nếu nhấn chuột trá và có chạm vào object
        if (hit.collider != null) {
            //Nếu trap chạm vào trap (ở đây là target bắn trúng đầu tiên)
            if (hit.collider.gameObject.tag == "Trap") {
                //tính thời gian tồn tại Của targget
                if (ID == 1) {
                    // Every ID resets timeLive to 1, and the object is deactivated right after, so
                    // this value is not used again unless the object is reactivated.
                    timeLive = 1f;
                } else if (ID == 2) {
                    timeLive = 1;
                } else if (ID == 3) {
                    timeLive = 1;
                } else if (ID == 4) {
                    timeLive = 1;
                } else if (ID == 5) {
                    timeLive = 1;
                } else if (ID == 6) {
                    timeLive = 1;
                }
                GameController.instance.idPlayerChoose = ID;//ID máúng mà player chọn
                GameController.instance._soundWeaponsPlayer.Play();//bật âm thanh của súng
                gameObject.SetActive(false);//setActive target = false
                GameController.instance.countShot++;//đếm số lần bắn(hiển thị ở día board)
                GameController.instance.shoot = true;
                GameController.instance.randomNum -= 1;//random số lượng target thức ra
            }
        }
    }
}
