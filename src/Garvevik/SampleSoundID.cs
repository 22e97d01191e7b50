namespace Garvevik
{
	/// <summary>
	/// サンプルシーンの BGM と SE の番号と、Resources/Sound/BGM・Sound/SE のファイル名。
	/// </summary>
	public static class SampleSoundID
	{
		private static readonly string[] bgmFiles = { null, "sample_bgm01", "sample_bgm02" };
		private static readonly string[] seFiles = { null, "sample_se01", "sample_se02" };

		/// <summary>サンプルの BGM (1, 2) と SE (1, 2) を MySampleSoundManager に読み込む。</summary>
		public static void Init()
		{
			for (int i = 1; i < bgmFiles.Length; i++)
			{
				MySampleSoundManager.LoadBGM(i, bgmFiles[i]);
			}
			for (int i = 1; i < seFiles.Length; i++)
			{
				MySampleSoundManager.LoadSE(i, seFiles[i]);
			}
		}
	}
}
