/*
 * Constant sample-scene IDs, as strings of the kind that SocialManager's ReportScore and
 * ReportProgress take.
 */
namespace Garvevik
{
	/// <summary>
	/// サンプルシーンのリーダーボードと実績の ID。
	/// </summary>
	public class SampleGameCenterID
	{
		public const string leaderboard00 = "sample_leaderboard00";
		public const string achievement00 = "sample_achievement00";
		public const string achievement01 = "sample_achievement01";
	}
}
