/*
 * Moves this object sideways by a fixed 0.02 units per frame in the direction set by ID, and wraps
 * it to the opposite edge once it passes a limit.
 */
using UnityEngine;

public class ImageMoveController : MonoBehaviour
{
    public int ID;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // ID 1 moves right and jumps back to x −15.65 at 14.75; ID 2 moves left and jumps to x
        // 15.65 at −14.72. Other IDs stay still, and speed follows frame rate.
        if (ID == 1)
        {
            gameObject.transform.Translate(Vector2.right * 0.02f);
            if (gameObject.transform.position.x >= 14.750f)
            {
                gameObject.transform.position = new Vector2(-15.65f, 4.32f);

            }

        }
        else if (ID == 2)
        {
            gameObject.transform.Translate(Vector2.left * 0.02f);
            if (gameObject.transform.position.x <= -14.720f)
            {
                gameObject.transform.position = new Vector2(15.64921f, -4.477411f);

            }

        }
    }
}
