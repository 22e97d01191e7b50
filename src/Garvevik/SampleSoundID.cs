namespace Garvevik
{
	/// <summary>
	/// サンプルシーンの BGM と SE の番号と、Resources/Sound/BGM・Sound/SE のファイル名。
	/// </summary>
	public static class SampleSoundID
	{
		/// <summary>サンプルの BGM (1, 2) と SE (1, 2) を MySampleSoundManager に読み込む。</summary>
		public static void Init()
		{
			MySampleSoundManager.LoadBGM(1, "sample_bgm01");
			MySampleSoundManager.LoadBGM(2, "sample_bgm02");
			MySampleSoundManager.LoadSE(1, "sample_se01");
			MySampleSoundManager.LoadSE(2, "sample_se02");
		}
	}
}
