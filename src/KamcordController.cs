/*
 * Pauses an active Lobi recording while a scene is loading and resumes it once the new scene has
 * loaded.
 */
using UnityEngine;
using Garvevik;

public class KamcordController : MonoBehaviour
{
	private void OnLevelWasLoaded()
	{
		if (LobiManager.IsPaused())
		{
			LobiManager.Resume();
		}
	}
	
	private void LateUpdate()
	{
		if (Application.isLoadingLevel)
		{
			if (LobiManager.IsRecording())
			{
				LobiManager.Pause();
			}
		}
	}
}
