/*
 * Bobs a UI hand up and down for ever by moving it a fixed step each frame and reversing once it
 * leaves a band around its starting height.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HandController : MonoBehaviour {

	private Image hand;

    public  float moveRange = 0.1f;    // 移動範囲の割合
    public  float moveSpeed = 0.1f;    // 移動速度
	
	// Use this for initialization
	void Start () {
		hand = this.GetComponent<Image>();
        StartCoroutine("HandShaking");
    }

    IEnumerator HandShaking() {

        // 初期位置を保存しておく
        float defaultY = hand.transform.position.y;

        // With a start y of 100 and moveRange 0.1 the band is 90 to 110, and deltaY becomes 20 ×
        // 0.1 = 2 units per frame.
        Vector2 moveArea = new Vector2(defaultY * (1f - moveRange), defaultY * (1f + moveRange));   // 移動エリア
        float deltaY = (moveArea.y - moveArea.x) * moveSpeed;                                       // 移動量

        while(true) {

            //移動量を反転
            if (hand.transform.position.y > moveArea.y || hand.transform.position.y < moveArea.x) {
                // The hand steps past the edge before it turns, so it overshoots by up to one
                // step.
                deltaY = -deltaY;
            }

            // 座標を移動
            hand.transform.position += Vector3.up * deltaY;

            yield return null;
        }
    }
}
