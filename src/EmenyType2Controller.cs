/*
 * Drives six coconut-throwing enemies, but only while BGLoading.checkMap is set. Start switches
 * them on and gives each slot a 3-second time value. Each frame, Update serves only the
 * lowest-index slot whose GameController.bol_enemyType2 flag is raised: that enemy walks toward
 * the centre and then throws one coconut along the iTween path for its slot. The parallel arrays
 * throwCoconut and time hold each slot's state, and a time at or below zero clears both the flag
 * and the throw guard.
 */
using UnityEngine;

public class EmenyType2Controller : MonoBehaviour
{
    //代理
    public static EmenyType2Controller instance;

    //小怪物
    public GameObject[] enemy;

    //椰子
    public GameObject coConut;
    private GameObject temp;
    [HideInInspector]
    public bool[] throwCoconut = new bool[6];
    public Vector2[] pos = new Vector2[6];
    [HideInInspector]
    public float[] time = new float[6];

    /// <summary>
    /// Update sets this before calling ControllerMove because ThrowCoconut reads it; swapping that
    /// order would send the coconut along the previous slot's path.
    /// </summary>
    [HideInInspector]
    private string path = string.Empty;

    private void Start()
    {
        instance = this; 
      
        if (BGLoading.instance.checkMap == true)
        {
            for (int i = 0; i < 6; i++)
            {
                enemy[i].SetActive(true);
                time[i] = 3; 
                pos[i] = enemy[i].transform.position;
            }

        }
  
      
    }
    private void Update()
    {
        // Only the first raised flag, checked from slot 0 upward, moves each frame. For example,
        // with flags 1 and 4 both raised, only enemy[1] moves until flag 1 clears.
        if (BGLoading.instance.checkMap == true)
        {
            //Flow
            if (GameController.instance.bol_enemyType2[0] == true)
            {
                // Slots 0–2 walk right (true) and slots 3–5 walk left (false); the id given to
                // CoconutController is the slot index plus one.
                CoconutController.instance.id = 1;
                path = "Co1";
                ControllerMove(enemy[0], true, 0);
            }
            else if (GameController.instance.bol_enemyType2[1] == true)
            {
                CoconutController.instance.id = 2;
                path = "Co2";
                ControllerMove(enemy[1], true, 1);
            }
            else if(GameController.instance.bol_enemyType2[2] == true)
            {
                CoconutController.instance.id = 3;
                path = "Co3";
                ControllerMove(enemy[2], true, 2);
            }
            else if (GameController.instance.bol_enemyType2[3] == true)
            {
                CoconutController.instance.id = 4;
                path = "Co4";
                ControllerMove(enemy[3], false, 3);
            }
            else if (GameController.instance.bol_enemyType2[4] == true)
            {
                CoconutController.instance.id = 5;
                path = "Co5";
                ControllerMove(enemy[4], false, 4);
            }
            else if (GameController.instance.bol_enemyType2[5] == true)
            {
                CoconutController.instance.id = 6;
                path = "Co6";
                ControllerMove(enemy[5], false, 5);
            }
            // Nothing in this file lowers time, so a slot only resets when a tapped coconut sets
            // its time to zero.
            for (int i = 0; i < 6; i++)
            {
                if (time[i] <= 0)
                {
                    GameController.instance.bol_enemyType2[i] = false;
                    throwCoconut[i] = false;
                }
            }
        }
   
    }

    /// <summary>
    /// Moves at 2 units per second while on its own side of x = ±1.5, then calls ThrowCoconut every
    /// later frame. For example, a right-walker starting at x = -2.5 crosses -1.5 after 0.5 s.
    /// </summary>
    void ControllerMove(GameObject gObj,bool checkEnemy, int id)
    {
        if (checkEnemy == true)
        {
            if (gObj.transform.position.x <= -1.5)
            {
                gObj.transform.Translate(Vector2.right *2 * Time.deltaTime);
            }
            else if (gObj.transform.position.x > -1.5)
            {
                ThrowCoconut(id);
             
            }
        }
        else if(checkEnemy == false)
        {
            if (gObj.transform.position.x >= 1.5)
            {
                gObj.transform.Translate(Vector2.left *2* Time.deltaTime);
            }
            else if (gObj.transform.position.x  < 1.5)
            {
                ThrowCoconut(id);
            
            }
        }
    }
    void ThrowCoconut(int i)
    {
        // The guard turns the per-frame calls into a single throw. Setting time to 3 stops the
        // check at the end of Update from clearing the slot in the same frame.
        if (throwCoconut[i] == false)
        {
            time[i] = 3;
            throwCoconut[i] = true;
            temp = Instantiate(coConut, enemy[i].transform.position, Quaternion.identity);
            iTween.MoveTo(temp, iTween.Hash("path", iTweenPath.GetPath(path), "time", MapController.instance.timeMoveCo, "easetype", iTween.EaseType.linear));
        }
    }
}
