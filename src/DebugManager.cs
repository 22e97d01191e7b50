/*
 * Keeps one DebugManager alive across scene loads and holds a power-up flag that SetPowerUp turns
 * on.
 */
using UnityEngine;

public class DebugManager : SingletonMonoBehaviour<DebugManager>
{
	public bool IsPowerUp;
	
	void Awake ()
	{
		// ゲーム中に変わらないマネージャーをここで作って保存
		if(this != DebugManager.Instance) {
			// A copy placed in a later scene removes its whole GameObject, so the first instance
			// keeps its flag.
			Destroy(this.gameObject);
			return;
		}
		
		GameObject.DontDestroyOnLoad(this.gameObject);
	}
	
	public void SetPowerUp()
	{
		IsPowerUp = true;
	}
}
