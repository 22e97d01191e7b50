/*
 * Stores the sample high score under its own PlayerPrefs key through the base-class helpers, so
 * each set and delete is saved at once.
 */
namespace Garvevik
{
	/// <summary>
	/// サンプルシーンのセーブデータ。
	/// </summary>
	public class SampleLocalData : SaveDataManager
	{
		private static readonly string HIGH_SCORE_KEY = "SAMPLE_HIGH_SCORE";

		/// <summary>未保存なら 0。</summary>
		public static int high_score
		{
			get { return GetInt(HIGH_SCORE_KEY, 0); }
			set { SetInt(HIGH_SCORE_KEY, value); }
		}

		public static void DeleteHighScore()
		{
			DeleteKey(HIGH_SCORE_KEY);
		}
	}
}
