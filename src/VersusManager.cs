/*
 * Keeps one persistent instance across scenes and destroys any later duplicate. On iPhone it sends
 * a conversion-measurement call with two keys each time the app pauses or resumes, since the pause
 * argument is not checked.
 */
using UnityEngine;

public class VersusManager : SingletonMonoBehaviour <VersusManager>
{
	void Awake ()
	{
		if (this != SingletonMonoBehaviour<VersusManager>.Instance) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	void OnApplicationPause(bool pause) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			string EVENT_KEY = "YOUR_EVENT_KEY";
			string ACCOUNT_KEY = "YOUR_ACCOUNT_KEY";
			ZucksMeasurePlugin.setConversionWithcode(EVENT_KEY, ACCOUNT_KEY);
		}
	}

}
