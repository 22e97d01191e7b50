// Stand-in for the Garvevik framework's device bridges: Lobi video recording (LobiManager), native
// dialogs, battery and app version (Native), and the SNS share sheets (SNSShare). Each prints what it does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Garvevik
{
	public static class LobiManager
	{
		static bool recording;
		static bool paused;

		/// <summary>
		/// Recording is always reported as available, and nothing is captured; these calls only
		/// print and flip flags.
		/// </summary>
		public static bool IsEnabled() { return true; }

		/// <summary>True from StartRecording until a stop, also while paused.</summary>
		public static bool IsRecording() { return recording; }

		public static bool IsPaused() { return paused; }

		public static void StartRecording()
		{
			Console.WriteLine("[Lobi] StartRecording");
			recording = true;
			paused = false;
		}

		public static void StopRecording()
		{
			Console.WriteLine("[Lobi] StopRecording");
			recording = false;
			paused = false;
		}

		public static void Stop()
		{
			Console.WriteLine("[Lobi] Stop");
			recording = false;
			paused = false;
		}

		public static void Pause()
		{
			if (!recording || paused) return;
			Console.WriteLine("[Lobi] Pause");
			paused = true;
		}

		public static void Resume()
		{
			if (!paused) return;
			Console.WriteLine("[Lobi] Resume");
			paused = false;
		}

		public static void ShowView(string title, string description, long score, string category, string url)
		{
			Console.WriteLine("[Lobi] ShowView title=\"" + title + "\" description=\"" + description.Replace("\n", "\\n") + "\" score=" + score + " category=\"" + category + "\" url=\"" + url + "\"");
		}

		internal static void Reset()
		{
			recording = false;
			paused = false;
		}
	}

	public static class Native
	{
		class Dialog
		{
			public string text;
			public GameObject target;
			public string callback;
		}

		// The newest dialog is on top and is the one the host answers.
		static readonly List<Dialog> dialogs = new List<Dialog>();

		/// <summary>Host: the dialog on top ("title: message [buttons]"), or null when none is open.</summary>
		public static string PendingDialog { get { return dialogs.Count == 0 ? null : dialogs[dialogs.Count - 1].text; } }

		/// <summary>Host (`dialog 1|0`): closes the top dialog and sends its callback "1" or "0".</summary>
		public static void AnswerDialog(bool yes)
		{
			if (dialogs.Count == 0)
			{
				Console.WriteLine("[Native] no dialog is open");
				return;
			}
			Dialog d = dialogs[dialogs.Count - 1];
			dialogs.RemoveAt(dialogs.Count - 1);
			Console.WriteLine("[Native] Dialog answered " + (yes ? "1" : "0"));
			if (d.callback != null && d.target != null) d.target.SendMessage(d.callback, yes ? "1" : "0");
		}

		/// <summary>
		/// No native dialog opens here; the dialog waits in the list until the host answers it
		/// through AnswerDialog.
		/// </summary>
		static void Show(string title, string message, string buttons, GameObject target, string callback)
		{
			Dialog d = new Dialog { text = "\"" + title + "\": " + message + " [" + buttons + "]", target = target, callback = callback };
			dialogs.Add(d);
			Console.WriteLine("[Native] Dialog " + d.text);
		}

		public static void ShowDialog(string title, string message) { Show(title, message, "OK", null, null); }

		public static void ShowDialogWithOKCacel(string title, string message, GameObject target, string callback)
		{
			Show(title, message, "OK/Cancel", target, callback);
		}

		public static void ShowDialogWithOKCacelCustomButtonLabel(string title, string message, GameObject target, string callback, string okLabel, string cancelLabel)
		{
			Show(title, message, okLabel + "/" + cancelLabel, target, callback);
		}

		/// <summary>
		/// Fixed values of a full battery at 100; the device's actual battery is never read.
		/// </summary>
		public static string GetBatteryState() { return "Full"; }

		public static int GetBatteryLevel() { return 100; }

		public static string GetAppVersion() { return Application.version; }

		internal static void Reset() { dialogs.Clear(); }
	}

	public class SNSShare
	{
		static readonly SNSShare instance = new SNSShare();

		public static SNSShare GetInstance() { return instance; }

		/// <summary>
		/// Share calls only print; no share sheet opens and no screenshot is taken.
		/// </summary>
		static void Print(string service, string text, string url, string tags, string image)
		{
			string s = "[SNSShare] " + service;
			if (text != null) s += " text=\"" + text + "\"";
			if (url != null) s += " url=" + url;
			if (tags != null) s += " tags=\"" + tags + "\"";
			if (image != null) s += " image=" + image;
			Console.WriteLine(s);
		}

		public void TwitterShare(string text, string url, string tags) { Print("Twitter", text, url, tags, null); }

		public void TwitterShareWithScreenshot(string text, string url, string tags) { Print("Twitter", text, url, tags, "(screenshot)"); }

		// The image is read from Resources; the note shows when it is not there.
		static string Image(string name) { return Resources.Load(name) == null ? name + " (not in Resources)" : name; }

		public void ShareResourcesImgToTwitter(string text, string url, string tags, string imageName) { Print("Twitter", text, url, tags, Image(imageName)); }

		public void LineShare(string text, string url) { Print("LINE", text, url, null, null); }

		public void LineShareOnlyScreenshot() { Print("LINE", null, null, null, "(screenshot)"); }

		public void ShareResourcesImgToLine(string imageName) { Print("LINE", null, null, null, Image(imageName)); }

		public void GooglePlusShare(string text, string url) { Print("GooglePlus", text, url, null, null); }

		public void GooglePlusShareWithScreenshot(string text, string url) { Print("GooglePlus", text, url, null, "(screenshot)"); }
	}
}
