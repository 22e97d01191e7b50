/*
 * On enable, the scale is reset to 1 and iTween grows the object from a y scale of 0 with an
 * elastic ease, ignoring Time.timeScale so it also runs while paused.
 */
using System.Collections;
using UnityEngine;

public class POPUPScaleController : MonoBehaviour {

	private Hashtable table;
	[HideInInspector]  public bool isCompleteTween;

	void OnEnable(){
		gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		isCompleteTween = false;
		table = new Hashtable();
		table.Add("y", 0);
		table.Add("time", 0.5f);
		table.Add("oncomplete", "CompleteHandler");
		table.Add("easetype", iTween.EaseType.easeOutElastic);
		table.Add("ignoretimescale", true);
		iTween.ScaleFrom(gameObject, table);
	}

	void CompleteHandler(){
		isCompleteTween = true;
	}
}
