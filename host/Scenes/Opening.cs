// The Opening scene: the story text scrolling over a darkening background.
using UnityEngine;

namespace Host.Scenes
{
	public static class Opening
	{
		/// <summary>
		/// Build runs under the scene name "Opening".
		/// </summary>
		public static void Register() { UnityEngine.Engine.RegisterScene("Opening", Build); }

		static void Build()
		{
			Common.MainCamera();
			Common.Events();
			// Host.Build is written in full because this class's own Build method hides the Build
			// class's name here.
			GameObject canvas = Host.Build.Canvas();
			Common.Touch(Host.Build.Image("BackGround", canvas.transform, "opening_bg", 0, 0, 1920, 1080).gameObject);
			// The black cover is created after the background and before the text, so it draws
			// above the background and below the story text.
			Host.Build.Cover("BlackPanel", canvas.transform, 0);
			Host.Build.Text("TextPanel", canvas.transform, "戦国の世、各地の大名が天下を競っていた……", 0, -500);
			Host.Build.Go("SceanManager").AddComponent<SceanSwitch>();
			Host.Build.Go("OpeningManager").AddComponent<OpeningManager>();
			// Fade puts its own canvas at sorting order 100, above this canvas.
			Common.Fade();
			Common.Sound();
		}
	}
}
