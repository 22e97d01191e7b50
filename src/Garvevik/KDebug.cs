/*
 * Logs an error prefixed "ASSERT " when the condition is false; execution goes on.
 */
namespace Garvevik
{
	public static class KDebug
	{
		/// <summary>条件が成り立たなければエラーログを出す (画面上のログにも出る)。</summary>
		public static void ASSERT(bool condition, string message)
		{
			if (!condition)
			{
				Debug.LogError("ASSERT " + message);
			}
		}
	}
}
