/*
 * Keeps an effect object under the mouse (id -1) or under the touch at index id, placed depth
 * units in front of the camera. When the press ends, it hands the object over to FadeController.
 */
using UnityEngine;

public class TouchEffectController : MonoBehaviour
{
    public float depth = 10f;
    public int id = -1;

    void OnEnable()
    {
        // Starts off at the invalid position so nothing shows at a stale spot before the first
        // Show.
        transform.position = Helper.invalidPosition;    
    }

    void Update ()
    {
        if (id == -1)
        {
            if (Input.GetMouseButton(0))
            {
                Show(Input.mousePosition);
            }
            else
            {
                End();
            }
        }
        else
        {
            try
            {
                Touch touch = Input.GetTouch(id);
                if (touch.phase != TouchPhase.Ended)
                {
                    Show(touch.position);
                }
                else
                {
                    End();
                }
            }
            catch (System.ArgumentException)
            {
                // An ArgumentException from GetTouch ends the effect the same way a release does.
                End();
            }
        }
    }

    void Show(Vector3 position)
    {
        position.z = depth;
        transform.position = Camera.main.ScreenToWorldPoint(position);
    }

    void End()
    {
        // Disabling this component stops Update, so End runs once and the fade takes over.
        GetComponent<FadeController>().enabled = true;
        enabled = false;
    }
}
