/*
 * Spawns a touch effect for each new mouse press and for each touch that begins this frame, and
 * passes it the id and depth that TouchEffectController uses to follow it. The alternate effect is
 * used when a UI button is selected.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchEffectSpawner : MonoBehaviour
{
    public GameObject touchEffect;
    public GameObject touchEffectAlter;
    
    public float depth = 10f;
    public float alphaThreshold = 1f;

    void Start()
    {
        // Without this, a touch would also raise GetMouseButtonDown and spawn a second effect.
        Input.simulateMouseWithTouches = false;
    }

    void Update()
    {
        if (touchEffect != null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                NewTouchEffect();    
            }

            // The effect follows the touch by its index, which GetTouch takes, not by its fingerId.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if(Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    NewTouchEffect(i);
                }    
            }
        }
    }

    void NewTouchEffect(int id = -1)
    {
        // The alternate effect is chosen only when a UI object is selected and its Button image's
        // alpha is at least alphaThreshold.
        GameObject effect = 
            (EventSystem.current.currentSelectedGameObject == null || 
            EventSystem.current.currentSelectedGameObject.GetComponent<Button>().image.color.a < alphaThreshold) ? 
            touchEffect : touchEffectAlter;
        TouchEffectController effectController = Instantiate(effect).GetComponent<TouchEffectController>();
        effectController.id = id;
        effectController.depth = depth;
    }
}
