/*
 * Draws the frame rate at the top right, recomputed each half second of unscaled time from the
 * frames counted in that span.
 */
using UnityEngine;

namespace Garvevik
{
	/// <summary>
	/// 画面右上に FPS を表示する。0.5 秒ごとに、その間のフレーム数から計算する。
	/// </summary>
	public class FPSDisplay : MonoBehaviour
	{
		private const float Interval = 0.5f;

		private int frames;
		private float timer;
		private float fps;

		void Update()
		{
			frames++;
			timer += Time.unscaledDeltaTime;
			if (timer >= Interval)
			{
				// E.g. 31 frames in 0.51 s gives 60.78, which is drawn as 61.
				fps = frames / timer;
				frames = 0;
				timer = 0f;
			}
		}

		void OnGUI()
		{
			GUI.Label(new Rect(Screen.width - 210f, 10f, 200f, 40f), "FPS: " + Mathf.RoundToInt(fps));
		}
	}
}
