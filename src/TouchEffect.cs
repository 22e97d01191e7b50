/*
 * Spawns a short-lived particle effect where the player taps. It shows the plain effect on each
 * Fire1 press, or the button effect on the next Update after SetisChangeParticle is called, and
 * destroys each one after destroyTime seconds.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour {

	/// <summary>
	/// スクリーン座標からどのくらい離れたところで生成するか
	/// 
	/// </summary>

	public GameObject tapEffect;
	public GameObject buttonTapEffect;
	bool isChangeParticle = false;
	public float depth = 5f;
	public float destroyTime = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//ボタンの表示
		if (isChangeParticle == true) {
			ShowTapEffect (true);
			isChangeParticle = false;
		} else if (Input.GetButtonDown ("Fire1")) {
			ShowTapEffect (false);
		}
	}

	/// <summary>
	/// タップエフェクトを表示する処理
	/// </summary>
	private void ShowTapEffect(bool isButtonEffect)
	{
		//タップした位置を取得
		Vector3 tapPoint = Input.mousePosition;
		// ScreenToWorldPoint reads z as the distance from the camera, so the effect appears that
		// far in front of it.
		tapPoint.z = transform.position.y + depth;
		
		//Z軸にスクリーン座標から5離れた点を設定
		tapPoint = Camera.main.ScreenToWorldPoint (tapPoint);

		//表示するエフェクトをぶっこむ	
		GameObject tap = null;
		if (isButtonEffect) {
			tap = buttonTapEffect;
		} else {
			tap = tapEffect;
		}
		if (tap != null)
		{
			//タップした位置にオブジェクト作って、一定秒後に消す
			GameObject e = (GameObject)Instantiate(tap, tapPoint, Quaternion.identity);
			Destroy(e, destroyTime);
		}
	}

	public void SetisChangeParticle() {
		isChangeParticle = true;
	}
}
