using UnityEngine;

namespace Garvevik
{
	/// <summary>
	/// ゲーム全体のミュート。IsMute を変えてから SetVolumeMute で全体の音量 (AudioListener) に反映する。
	/// </summary>
	public class SoundManager : SingletonMonoBehaviour<SoundManager>
	{
		public static bool IsMute = false;

		public void SetVolumeMute()
		{
			AudioListener.volume = IsMute ? 0f : 1f;
		}
	}
}
