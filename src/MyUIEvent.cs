/*
 * Dims a Button's child Text to half opacity at start if the button is not interactable. On
 * pointer down it tells the TouchEffect on the object named Main Camera to switch its particle.
 */
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class MyUIEvent : MonoBehaviour, IPointerDownHandler {
    TouchEffect te;

    private Button btn;

    private Transform textObj;
    private Text text;
    // Use this for initialization
    void Start () {
        btn = this.gameObject.GetComponent<Button>();

        // The assignment is the condition, so the block runs only when a child named Text exists.
        // Only alpha changes; RGB is kept.
        if (textObj = this.gameObject.transform.FindChild("Text"))
        {
            text = textObj.gameObject.GetComponent<Text>();

            if (!btn.interactable)
            {
                text.color = new Color(text.color.r, text.color.g, text.color.b, 0.5f);
            }
        }      
    }

    public void OnPointerDown(PointerEventData eventData) {

        te = GameObject.Find("Main Camera").GetComponent<TouchEffect>();
        te.SetisChangeParticle();
    }
}
