/*
 * Sets Helper's static conversion flag once per session, as soon as the save data has a non-empty
 * uuid, then calls Show. OnDestroy calls HideZucksAd.
 */
using UnityEngine;
using Garvevik;

public class OmotenashiController : MonoBehaviour
{
	private const string ZUCKS_MEDIA_ID = "YOUR_ZUCKS_MEDIA_ID";
	
	private void Start()
	{
		if (!Helper.omotenashiConversionSent && !string.IsNullOrEmpty(SaveDataManager.uuid))
		{
			Helper.omotenashiConversionSent = true;
		}
		Show();
	}
	
	private void OnDestroy()
	{
		HideZucksAd();
	}
	
	public void Show()
	{
		if (Application.loadedLevelName == Helper.titleScene)
		{
		}
		
	}
	
	public void ShowZucksAd()
	{
	}
	
	public void HideZucksAd()
	{
	}
}
