/*
 * Plays the Opening scene through the host. It checks the dimmed backdrop, how fast the text panel
 * rises when idle and under a held press, and that the tutorial flag is saved before StageSelect0
 * loads.
 */
using Host;
using UnityEngine;
using Xunit;

public class OpeningTests
{
	static float TextY() { return ((RectTransform)GameObject.Find("TextPanel").transform).anchoredPosition.y; }

	[Fact]
	public void TextScrollsFasterWhilePressedThenTheTutorialFlagIsSavedAndStageSelectLoads()
	{
		GameHost host = new GameHost("Opening");
		host.Run("wait 4");
		Assert.Contains("Canvas/BlackPanel image=- color=(0, 0, 0, 0.6)", host.Run("show"));
		float y = TextY();
		Assert.InRange(y, -400f, -300f);
		host.Run("wait 1");
		Assert.InRange(TextY() - y, 55f, 65f);
		y = TextY();
		host.Run("hold 960 540 1");
		// A held second moves the text about three times as far as an idle one.
		Assert.InRange(TextY() - y, 170f, 190f);
		Assert.Equal(0, (int)MySavedataManager.tutorialFlag);
		host.Run("wait 8");
		Assert.Equal(1, (int)MySavedataManager.tutorialFlag);
		Assert.Contains("SYSTEM_TUTORIAL_FLAG_KEY = 1", host.Run("prefs"));
		Assert.Equal("StageSelect0", Application.loadedLevelName);
	}
}
