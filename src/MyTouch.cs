/*
 * Turns TouchScript gesture events on the same GameObject into public flags and gesture references
 * for other scripts to read. Awake caches the tap, press, long-press, pan and release gestures,
 * and Start subscribes to them, so all five components must be present. Press and long press set
 * flags that stay true until release. Tap and pan completion each raise a flag for one frame
 * through a coroutine, which then clears pickObj.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class MyTouch : MonoBehaviour {
	private TapGesture tapGesture;
	private PressGesture pressGesture;
	private LongPressGesture longPressGesture;
	private PanGesture panGesture;
	private ReleaseGesture releaseGesture;

    [HideInInspector] public bool isPressed;
    [HideInInspector] public bool isTapped;
    [HideInInspector] public bool isLongPressing;
    [HideInInspector] public bool isPanning;
    [HideInInspector] public bool isPanCompleted;

    [HideInInspector] public PressGesture press;
    [HideInInspector] public TapGesture tap;
    [HideInInspector] public LongPressGesture longPress;
    [HideInInspector] public PanGesture pan;


    [HideInInspector] public GameObject pickObj;
    [HideInInspector] public RectTransform pickObjRectTran;
    [HideInInspector] public Vector3 panCompletedPos;



    void Awake() {
        tapGesture = GetComponent<TapGesture>();
		pressGesture = GetComponent<PressGesture>();
		longPressGesture = GetComponent<LongPressGesture>();
		panGesture = GetComponent<PanGesture>();
		releaseGesture = GetComponent<ReleaseGesture>();
	}

	void Start () {
		tapGesture.Tapped += TappedHandler;
		pressGesture.Pressed += PressedHandler;
		longPressGesture.LongPressed += LongPressedHandler;
		panGesture.PanStarted += PanStartedHandler;
		panGesture.Panned += PannedHandler;
		panGesture.PanCompleted += PanCompletedHandler;
		releaseGesture.Released += ReleasedHandler;
	}

	private void PressedHandler(object sender, System.EventArgs e) {

        press = sender as PressGesture;
        isPressed = true;

        // pickObj is replaced only when the EventSystem has a selected object. Otherwise the
        // previous pick stays until a tap or pan-completion coroutine clears it.
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            pickObj = EventSystem.current.currentSelectedGameObject;
            pickObjRectTran = pickObj.GetComponent<RectTransform>();
        }
    }

    void TappedHandler(object sender, System.EventArgs e)
    {
        tap = sender as TapGesture;
        StartCoroutine(TappedFlag());
    }

    void LongPressedHandler(object sender, System.EventArgs e) {
        longPress = sender as LongPressGesture;
        isLongPressing = true;
	}

    void PanStartedHandler(object sender, System.EventArgs e)
    {
        isPanning = true;
    }

    void PannedHandler(object sender, System.EventArgs e)
    {
        pan = sender as PanGesture;
    }

    void PanCompletedHandler(object sender, System.EventArgs e)
    {
        isPanning = false;

        // pan holds the gesture stored by the most recent Panned event, so this reads its delta at
        // the moment the pan ends.
        panCompletedPos = pan.LocalDeltaPosition;

        StartCoroutine(PanCompletedFlag());
    }

    /// <summary>
    /// Release ends both the press and long-press states. isPanning is left for PanCompleted to
    /// clear.
    /// </summary>
    void ReleasedHandler(object sender, System.EventArgs e)
    {
        isLongPressing = false;
        isPressed = false;
    }

    /// <summary>
    /// The flag is true from this frame until the coroutine resumes on the next frame, so it can be
    /// seen for about one frame. pickObj is cleared at the same time.
    /// </summary>
    IEnumerator PanCompletedFlag() {
        isPanCompleted = true;
        yield return null;
        pickObj = null;
        isPanCompleted = false;
    }
    IEnumerator TappedFlag()
    {
        isTapped = true;
        yield return null;
        pickObj = null;
        isTapped = false;
    }
}
