/*
 * Each time the panel is enabled, a per-frame coroutine slides it up from y -1500 to -90 over 0.4
 * seconds on an ease-out curve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
	パーティ編成画面で、戻るボタンを押したときに出る画面のメソッド
*/
public class POPUPPartyController : MonoBehaviour {


	private Hashtable table;

	private float startTime;
    private bool stopFlag;

    const float finalYPos = -90.0f;
    const float initialYPos = -1500.0f;

	private float moveTime = 0.4f;

	void OnEnable() {
        stopFlag = false;
		StartCoroutine(EaseIn());
    }

	void CompleteHandler(){
		GetComponent<RectTransform>().anchoredPosition = new Vector3(0, initialYPos, 0);
	}

    void OnDisable() {
        stopFlag = true;
    }

    IEnumerator EaseIn() {
        startTime = Time.time;
        while ((Time.time - startTime) < moveTime && !stopFlag) {
            float time = (Time.time - startTime) / moveTime;
            // time*(2-time) rises from 0 to 1 and slows near the end; 1410 is the gap between the
            // two positions, so at half time y is -1500 + 0.75*1410 = -442.5.
            float yPos = Mathf.Clamp(time * (2 - time) * 1410 + initialYPos, initialYPos, finalYPos);
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, yPos);
            yield return null;
        }

        // Sets the exact end position, because the last frame usually stops short of it or
        // stopFlag ended the loop.
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0, finalYPos);
    }
}
