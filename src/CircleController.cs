/*
 * Lets the map list be dragged up and down with the mouse while four stars spin. On press it
 * records the gap between cursor and bar. While held, the target y follows the cursor minus that
 * gap, clamped to -1 through 10, and each frame the bar moves halfway to the target.
 */
using UnityEngine;


public class CircleController : MonoBehaviour {
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject star4;
    public GameObject barMap;
    Vector3 mousePos;
    /// <summary>
    /// The grab offset keeps the bar from jumping to the cursor: bar at y 2 and press at 3 gives 1,
    /// so dragging to 5 targets 4.
    /// </summary>
    float offSetY;
    // Use this for initialization
    void Start () {
        mousePos = barMap.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        star1.transform.Rotate(Vector3.forward * 150 * Time.deltaTime);
        star2.transform.Rotate(Vector3.forward * 150 * Time.deltaTime);
        star3.transform.Rotate(Vector3.forward * 150 * Time.deltaTime);
        star4.transform.Rotate(Vector3.forward * 150 * Time.deltaTime);
        if (Input.GetMouseButtonDown(0))
        {  
            offSetY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - barMap.transform.position.y;
        }
        if (Input.GetMouseButton(0))
        {
            mousePos.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - offSetY;
            if (mousePos.y >= 10)
            {
                mousePos.y = 10;
            }
            if (mousePos.y < -1)
            {
                mousePos.y = -1;
            }
            
        }
        // A fixed 0.5 factor halves the remaining gap every frame, so the easing speed depends on
        // frame rate.
        barMap.transform.position = Vector3.Lerp(barMap.transform.position, mousePos, 0.5f);  
    }
}
