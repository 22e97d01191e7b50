/*
 * Each time this object is enabled, its y is set to yPos and iTween moves obj from y 0 back to its
 * current position over moveTime. iTween then calls CompleteHandler by name, which raises
 * isCompleteTween.
 */
using System.Collections;
using UnityEngine;

public class POPUPController : MonoBehaviour {

	public GameObject obj;

	public float moveTime = 0.8f;
	public float yPos = 1.0f;
	private Hashtable table;
	[HideInInspector] public bool isCompleteTween;

	void OnEnable(){
		gameObject.transform.position = new Vector3 (gameObject.transform.position.x, yPos, gameObject.transform.position.z);
		isCompleteTween = false;
		table = new Hashtable();
		table.Add("y", 0);
		table.Add("time", moveTime);
		table.Add("oncomplete", "CompleteHandler");
		iTween.MoveFrom(obj, table);
	}

	void CompleteHandler(){
		isCompleteTween = true;
	}
}
