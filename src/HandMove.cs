/*
 * Slides a UI hand from one object's position towards another's in fixed steps each frame, then
 * jumps back to the base position and repeats for ever.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HandMove : MonoBehaviour {

	private Image hand;

    public GameObject baseObj;
    public GameObject destinateObj;

    public  float moveSpeed = 0.01f;    // 移動速度
	
	// Use this for initialization
	void Start () {
		hand = this.GetComponent<Image>();
        StartCoroutine("HandMoving");
    }

    IEnumerator HandMoving() {
        //変数移し替え
		Vector3 destinatePos = destinateObj.transform.position;
		Vector3 basePos = baseObj.transform.position;

        // ゴールまでの移動量
        Vector3 deltaPos = (destinatePos - basePos) * moveSpeed;

        while(true) {

            //移動
            if (hand.transform.position.x > destinatePos.x) {
                // Only the x coordinate is tested, so the loop restarts once the hand passes the
                // destination's x.
                hand.transform.position = basePos;
            } else {
                hand.transform.position += deltaPos;
            }
            yield return null;
        }
    }
}
