/*
 * Plays the opening as a single coroutine. After waitTime it darkens BlackPanel a step each frame
 * up to blackAlpha, then scrolls TextPanel up each frame until it reaches maxY, and finally hands
 * off to SceanSwitch.FromOpening. Start finds its four objects by scene name, so they must exist
 * when the scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpeningManager : MonoBehaviour {

	public float waitTime = 0.5f;        //何秒遅らせるか
	public float fadeBlackSpeed = 0.01f; //BlackPanelの透明度変化のスピード
	public float blackAlpha = 0.6f;      //BlackPanelの最終的な透明度
	public int textSpeed = 1;      //テキストの移動スピード
	public int maxY = 100; //テキストが上がって欲しい最大座標

	private RectTransform rectTran;   //テキストのRectTransformを格納
	private Image image;  //BlackPanelのImageを格納
	private SceanSwitch ss;
	private MyTouch myTouch;
	// Use this for initialization
	void Start () {
		rectTran = GameObject.Find("TextPanel").GetComponent<RectTransform>();
		image   = GameObject.Find("BlackPanel").GetComponent<Image>();
		ss = GameObject.Find("SceanManager").GetComponent<SceanSwitch>();
		myTouch = GameObject.Find("BackGround").GetComponent<MyTouch>();
		StartCoroutine("OpeningManage");
	}

	/**
		Openingシーンでの文字の表示を管理
	*/
	IEnumerator OpeningManage() {
		yield return new WaitForSeconds(waitTime);

		//imageのアルファ値がblackAlpha以下の間、ControlPanelAlphaメソッドをupdate毎実行
		while (image.color.a < blackAlpha) {
			// ControlPanelAlpha clamps alpha to blackAlpha, so it lands on that value exactly and
			// the loop ends; at 0.01 per frame from zero that takes about 60 frames.
			ControlPanelAlpha();
			yield return null;
		}

		//rectTranのy座標がmaxY未満の間、MoveTextメソッドをupdate毎実行
		while (rectTran.anchoredPosition.y < maxY) {
			MoveText();
			yield return null;
		}

		ss.FromOpening ();
	}

	/**
		rectTranのy座標を１フレーム毎に移動させる
	*/
	void MoveText(){
		int flickRate = 1;

		// Holding a touch triples the scroll step; the scroll only finishes if textSpeed is
		// positive.
		if (myTouch.isPressed) {
			flickRate = 3;
		}

		rectTran.anchoredPosition = new Vector2 (0, Mathf.Clamp (rectTran.anchoredPosition.y + flickRate * textSpeed, -500, maxY));
	}

	/**
		imageのRGB値は変化させずにアルファ値を一定割合
		毎フレーム変化させてる
		ただ変化して欲しいだけなのでimage.color.aは使わず
		new Color()で自分で作る（色が変な風になってしまうため）
	*/
	void ControlPanelAlpha() {
		image.color = new Color(0, 0, 0, Mathf.Clamp(image.color.a + fadeBlackSpeed, 0, blackAlpha));
	}
}
