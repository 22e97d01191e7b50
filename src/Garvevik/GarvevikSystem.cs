/*
 * Holds static feature switches, all on by default. On each frame that Escape goes down, it runs
 * the action last set through SetAndroidBackKeyAction.
 */
using System;
using UnityEngine;

namespace Garvevik
{
	/// <summary>
	/// フレームワークの機能の使用設定と、Android の戻るボタン (Escape) で呼ぶ処理。
	/// </summary>
	public class GarvevikSystem : SingletonMonoBehaviour<GarvevikSystem>
	{
		public static bool UseScreenDebugLog = true;
		public static bool UseSoundManager = true;
		public static bool UseServerAPI = true;

		private Action backKeyAction;

		/// <summary>
		/// Replaces any earlier action; passing null turns the back key off.
		/// </summary>
		public void SetAndroidBackKeyAction(Action action)
		{
			backKeyAction = action;
		}

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) && backKeyAction != null)
			{
				backKeyAction();
			}
		}
	}
}
