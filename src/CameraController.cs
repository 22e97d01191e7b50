/*
 * Scrolls the camera by finger drags on the object named "FullscreenLayer" by moving it opposite
 * to each pan delta.
 */
using UnityEngine;
using TouchScript.Gestures;

public class CameraController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		GameObject.Find("FullscreenLayer").GetComponent<PanGesture>().Panned += HandlePanned;
	}

	// 指の移動を感知したときのイベント
	private void HandlePanned (object sender, System.EventArgs e) {
		var gesture = sender as PanGesture;
		// The delta is negated so that content under the finger follows it; z is kept so the
		// camera's depth never changes.
		Vector3 pos = gesture.LocalDeltaPosition * -1.0f;
		Vector3 absPos = gameObject.transform.position;
		gameObject.transform.position = new Vector3(absPos.x + pos.x , absPos.y + pos.y , absPos.z);
	}

}
