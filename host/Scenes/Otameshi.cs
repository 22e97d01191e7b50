// The Otameshi scene: the maker's trial scene for the battle, with the debug components — the
// current stage's title (Otameshi), the exp tester (Tester), the camera panned on the full-screen
// layer (CameraController) and a debug label hidden outside the editor (DebugObj).
using TouchScript.Gestures;
using UnityEngine;

namespace Host.Scenes
{
	public static class Otameshi
	{
		public static void Register() { UnityEngine.Engine.RegisterScene("Otameshi", Build); }

		static void Build()
		{
			Common.MainCamera().gameObject.AddComponent<CameraController>();
			// The touch layer covering the screen, on the plane the camera looks at.
			Host.Build.Go("FullscreenLayer").AddComponent<PanGesture>();
			GameObject canvas = Host.Build.Canvas();
			Host.Build.Text("Text", Host.Build.Image("Panel", canvas.transform, "panel", 0, 400, 800, 120).transform, "");
			Host.Build.Text("DebugObj", canvas.transform, "DEBUG", -760, -500).gameObject.AddComponent<DebugObj>();
			Host.Build.Go("Otameshi").AddComponent<global::Otameshi>();
			Host.Build.Go("Tester").AddComponent<Tester>();
		}
	}
}
