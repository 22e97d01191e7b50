/*
 * Turns TouchScript gestures into unit summons and camera moves. A press decides whether the touch
 * counts, based on whether a UI element is selected. A tap then summons one unit at the raycast
 * hit, and a long press keeps summoning until release. Panning drags the camera, and the pan's end
 * starts a smoothed slide. Pinching zooms by changing the camera's z. The flags isValidTouch,
 * isPanning and isLongPressing carry state between handlers, and cameraLock blocks every camera
 * move except direct MoveCameraTo calls.
 */
using UnityEngine;
using System.Collections;

using TouchScript.Gestures;

public class TouchController : MonoBehaviour
{
    public bool cameraLock = false;

    public Transform mainCamera;
    
    public float timeBetweenSummon = 0.2f;
    
	public float minY = -2.5f;
	public float maxY = 2.5f;
	public float minZ = -13f;
	public float maxZ = -3.0f;
	
	public float zoomCoef = 1.7f;
	
	public float zoomSpeed = 1f;
    public float panSpeed = 1f;
    public float flickCoef = 2f;
    
    public float smoothLerpSpeed = 0.1f;
    public float minSmoothDistance = 0.1f;

    private GameController gameController;

    private PressGesture pressGesture;
    private ReleaseGesture releaseGesture;
    private TapGesture tapGesture;
    private LongPressGesture longPressGesture;
    private PanGesture panGesture;
    private ScaleGesture scaleGesture;

    private float scrollBound;

    /// <summary>
    /// Token for SlideCamera: each new slide increments it, so an older slide loop sees a mismatch
    /// and stops.
    /// </summary>
    private int latestNumberOfCoroutineSlideCamera;

    private bool isValidTouch;
    private bool isPanning;
    private bool isLongPressing;

    void Awake()
    {
        Helper.touchController = this;
        
        pressGesture = GetComponent<PressGesture>();
        releaseGesture = GetComponent<ReleaseGesture>();
        tapGesture = GetComponent<TapGesture>();
        longPressGesture = GetComponent<LongPressGesture>();
        panGesture = GetComponent<PanGesture>();
        scaleGesture = GetComponent<ScaleGesture>();
    }

    void OnEnable()
    {
        mainCamera = Camera.main.transform;
    }

	void Start()
    {
        gameController = Helper.gameController;

        pressGesture.Pressed += PressedHandler;
        releaseGesture.Released += ReleasedHandler;
        tapGesture.Tapped += TappedHandler;
        longPressGesture.LongPressed += LongPressedHandler;
        panGesture.PanStarted += PanStartedHandler;
        panGesture.Panned += PannedHandler;
        panGesture.PanCompleted += PanCompletedHandler;
        scaleGesture.Scaled += ScaledHandler;

        latestNumberOfCoroutineSlideCamera = 0;

        // Four units wider than the castle distance; Clamp narrows this further as the camera
        // backs away.
        scrollBound = gameController.castleDistanceFromCenter + 4f;
	}

    private IEnumerator SummonUnitsWhilePressing(int index)
    {
        while (isLongPressing)
        {
            // Reads the touch position again on each pass, so units land under the finger as it
            // moves. An index of -1 falls back to the mouse.
            gameController.NewUnit(gameController.currentPrefab, ScreenToWorld(GetPosition(index)), false);
            yield return new WaitForSeconds(timeBetweenSummon);
        }

        yield break;
    }

    private IEnumerator SlideCamera(Vector3 targetPosition)
    {
        int current = ++latestNumberOfCoroutineSlideCamera;
        // Any new pan, a lock, a newer slide or arriving within minSmoothDistance ends the loop.
        // Each frame covers smoothLerpSpeed of the remaining gap.
        while (!cameraLock && !isPanning && current == latestNumberOfCoroutineSlideCamera &&
            !Helper.IsCloseEnough(mainCamera.position, targetPosition, minSmoothDistance))
        {
            // Keeps the current zoom so the slide moves only x and y. enforce skips Clamp because
            // the target was already clamped when the slide began.
            targetPosition.z = mainCamera.position.z;
            MoveCameraTo(Vector3.Lerp(mainCamera.position, targetPosition, smoothLerpSpeed), true);
            yield return null;
        }
    }

    private void PressedHandler(object sender, System.EventArgs e)
    {
        // A touch that starts while a UI element is selected is ignored by tap, long press, pan
        // start and zoom.
        isValidTouch = (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null);
    }

    private void ReleasedHandler(object sender, System.EventArgs e)
    {
        // Ends the SummonUnitsWhilePressing loop after its current wait.
        isLongPressing = false; 
    }

    private void TappedHandler(object sender, System.EventArgs e)
    {
        if (isValidTouch)
        {
            TapGesture tap = sender as TapGesture;
            gameController.NewUnit(gameController.currentPrefab, ScreenToWorld(tap.ScreenPosition), false);
        }
    }
    
    private void LongPressedHandler(object sender, System.EventArgs e)
    {
        if (isValidTouch)
        {
            isLongPressing = true;
            LongPressGesture longPress = sender as LongPressGesture;
            StartCoroutine(SummonUnitsWhilePressing(GetTouchIndex(longPress)));
        }
    }

    private void PanStartedHandler(object sender, System.EventArgs e)
    {
        if (isValidTouch)
        {
            isPanning = true;
        }
    }

    private void PannedHandler(object sender, System.EventArgs e)
    {
        if (!cameraLock && isPanning)
        {    
            PanGesture pan = sender as PanGesture;
            
            Vector3 newPosition = mainCamera.position;
            // Subtracting the delta moves the camera opposite to the drag, so the scene follows
            // the finger.
            newPosition.x -= pan.LocalDeltaPosition.x * panSpeed;
            newPosition.y -= pan.LocalDeltaPosition.y * panSpeed;

            MoveCameraTo(newPosition);
        }
    }
    
    private void PanCompletedHandler(object sender, System.EventArgs e)
    {
        if (!cameraLock && isPanning)
        {
            isPanning = false;

            PanGesture pan = sender as PanGesture;
            
            Vector3 newPosition = mainCamera.position;
            // The last frame's delta, scaled by flickCoef, sets how far the camera keeps sliding
            // after release.
            newPosition.x -= pan.LocalDeltaPosition.x * panSpeed * flickCoef;
            newPosition.y -= pan.LocalDeltaPosition.y * panSpeed * flickCoef;

            StartCoroutine(SlideCamera(Clamp(newPosition)));
        }
    }

    private void ScaledHandler(object sender, System.EventArgs e)
    {
        if (!cameraLock && isValidTouch)
        {
            ScaleGesture scale = sender as ScaleGesture;
            
            Vector3 newPosition = mainCamera.position;
            // Dividing z by the scale factor zooms. Example: z -10 with LocalDeltaScale 1.25 and
            // zoomSpeed 1 becomes -8, nearer the scene. Clamp then keeps it within minZ and maxZ.
            newPosition.z /= Mathf.Pow(scale.LocalDeltaScale, zoomSpeed);
            MoveCameraTo(newPosition);
        }
    }

    /// <summary>
    /// The touch's index for Input.GetTouch. Matches by exact screen position, so
    /// returns -1 if the finger has moved since the gesture recorded it.
    /// </summary>
    private int GetTouchIndex(Gesture press)
    {
        int touchIndex = -1;
        for (int i = 0; touchIndex == -1 && i < Input.touchCount; ++i)
        {
            Touch touch = Input.touches[i];
            Vector2 displacement = touch.position - press.ScreenPosition;
            if (Mathf.Abs(displacement.x) < Mathf.Epsilon && Mathf.Abs(displacement.y) < Mathf.Epsilon)
            {
                touchIndex = i;
            }
        }
        return touchIndex;
    }

    private Vector2 GetPosition(int index)
    {
        return (index == -1 ? (Vector2)Input.mousePosition : Input.GetTouch(index).position);
    }

    private Vector3 ScreenToWorld(Vector2 screenPosition)
    {
        // Returned unchanged when the ray hits no collider, so callers then receive
        // Helper.invalidPosition.
        Vector3 worldPosition = Helper.invalidPosition;
        
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            worldPosition = hitInfo.point;
        }

        return worldPosition;
    }

	private Vector3 Clamp(Vector3 position)
	{
        position.y = Mathf.Clamp(position.y, minY, maxY);
        position.z = Mathf.Clamp(position.z, minZ, maxZ);
		
		// The x limit shrinks as the camera backs away. With scrollBound 24 (castle distance 20)
		// and the default fields, z -3 allows ±24, z -8 allows ±15.5 and z -13 allows ±7. Max
		// keeps the limit from going negative.
		float cameraScrollBound = Mathf.Max(0f, scrollBound - zoomCoef * (maxZ - position.z));
		position.x = Mathf.Clamp(position.x, -cameraScrollBound, cameraScrollBound);
		
		return position;
	}

    public void MoveCameraTo(Vector3 position, bool enforce=false)
    {
        // Only enforce bypasses Clamp; panning and zooming rely on it to stay in bounds.
        mainCamera.position = (enforce ? position : Clamp(position));
    }
}
