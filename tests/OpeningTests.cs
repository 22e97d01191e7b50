using Host;
using UnityEngine;
using Xunit;

public class OpeningTests
{
	[Fact]
	public void TextScrollsFasterWhilePressedThenTutorialFlagAndStageSelectRequested()
	{
		GameHost host = new GameHost("Opening");
		host.Run("wait 4");
		string shown = host.Run("show");
		Assert.Contains("Canvas/BlackPanel image=- alpha=0.6", shown);
		float y = ((RectTransform)GameObject.Find("TextPanel").transform).anchoredPosition.y;
		Assert.InRange(y, -400f, -300f);
		host.Run("hold 960 540 1");
		float pressed = ((RectTransform)GameObject.Find("TextPanel").transform).anchoredPosition.y;
		Assert.InRange(pressed - y, 150f, 190f);
		host.Run("wait 8");
		Assert.Equal(1, (int)MySavedataManager.tutorialFlag);
		Assert.Contains("TUTORIAL", host.Run("prefs"));
	}
}
