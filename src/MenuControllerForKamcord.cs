/*
 * Alternative record, stop and share buttons that drive Lobi directly, greying buttons to match
 * the recording state and muting all audio while recording. Setup waits one second before reading
 * Lobi's state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Garvevik;

public class MenuControllerForKamcord : MonoBehaviour
{
	public GameObject pauseMenu;
	public Button recordButton;
	public Button stopButton;
	public List<Button> shareButtons;
	public float fade = 0.5f;
	
	private void Start()
	{
		StartCoroutine(Start_());
	}
	
	/// <summary>
	/// The initial button states are set after a one-second delay, so they show the state Lobi
	/// reports at that time.
	/// </summary>
	private IEnumerator Start_()
	{
		yield return new WaitForSeconds(1);
		if (LobiManager.IsEnabled())
		{
			SetButtonActive(recordButton, !LobiManager.IsRecording());
			SetButtonActive(stopButton, LobiManager.IsRecording());
			// Only the first share button follows the recording state; the others are changed only
			// in the disabled branch.
			SetButtonActive(shareButtons[0], !LobiManager.IsRecording());
		}
		else
		{
			SetButtonActive(recordButton, false);
			SetButtonActive(stopButton, false);
			
			foreach (Button shareButton in shareButtons)
			{
				SetButtonActive(shareButton, false);
			}
		}
	}
	
	private void SetButtonActive(Button button, bool active)
	{
		button.image.color = active ? button.colors.normalColor : button.colors.disabledColor;
		button.GetComponent<UnityEngine.EventSystems.EventTrigger>().enabled = active;
	}
	
	public void RecordVideo()
	{
		if (LobiManager.IsEnabled())
		{
			// Global mute for the length of the recording; StopRecord sets volume back to 1.
			AudioListener.volume = 0;
			LobiManager.StartRecording();
			
			SetButtonActive(recordButton, false);
			SetButtonActive(stopButton, true);
			SetButtonActive(shareButtons[0], false);
		}
	}
	
	public void StopRecord(bool share)
	{
		if (LobiManager.IsEnabled())
		{
			AudioListener.volume = 1;
			// Checked before StopRecording, so sharing happens only if a recording was actually
			// running.
			share = share && LobiManager.IsRecording();
			LobiManager.StopRecording();
			
			SetButtonActive(recordButton, true);
			SetButtonActive(stopButton, false);
			SetButtonActive(shareButtons[0], true);
			
			if (share)
			{
				ShareVideo();
			}
		}
	}
	
	public void ShareVideo()
	{
		LobiManager.ShowView("test", "test", 0, string.Empty, string.Empty);
	}
	
}
