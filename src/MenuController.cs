/*
 * Runs the in-battle menus: the pause toggle, a yes/no confirmation before leaving a battle,
 * direct scene changes with a BGM fade, and Lobi video recording and sharing. Retry, ToStageSelect
 * and ToTitle record a MenuState through Confirm, and Yes later reads it to choose the scene. The
 * controller registers itself with Helper in Awake and fetches gameController in Start, so Pause,
 * Confirm and Escape handling rely on Start having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

using Garvevik;

public class MenuController : MonoBehaviour
{
	public HelpController helpController;
	public GameObject pauseMenu;
	public GameObject stageFailedMenu;
	public GameObject stageClearMenu;
	public GameObject stageAllClearMenu;
	public GameObject confirmMenu;
	public Text confirmText;
	public GameObject NewText;
	public float fade = 0.5f;
	
	/// <summary>
	/// Mirrors the application's focus state via OnApplicationFocus; nothing in this class reads
	/// it.
	/// </summary>
	public bool focus;
	
	private GameController gameController;
	private MenuState menuState;
	
	/// <summary>
	/// Stays at Infinity until a recording starts, so stopping without a recorded start gives a
	/// negative duration and is never shareable.
	/// </summary>
	private float recordTimestamp;
	
	private void Awake()
	{
		Helper.menuController = this;
		focus = true;
		recordTimestamp = Mathf.Infinity;
	}
	
	private IEnumerator Start()
	{
		gameController = Helper.gameController;
		menuState = MenuState.None;
		yield return new WaitForSeconds(1);
	}
	
	/// <summary>
	/// Opens the pause menu when the app goes to the background. The activeSelf guard matters
	/// because Pause toggles, and calling it with the menu already open would resume the game
	/// instead.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			if(!pauseMenu.activeSelf) Pause();
		}
	}
	
	private void OnApplicationFocus(bool focusStatus)
	{
		focus = focusStatus;
	}
	
	private void Update()
	{
		// Escape closes the innermost layer first: the confirm dialog, then the help panel, and
		// only otherwise toggles pause.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (confirmMenu.activeInHierarchy)
			{
				No();
			}
			else if (helpController.helpPanel.activeInHierarchy)
			{
				helpController.DestroyHelpMenu();
			}
			else
			{
				Pause();
			}
		}
	}
	
	/// <summary>
	/// Greys the button by tinting its image and disables its EventTrigger, which drives its sound,
	/// rather than changing Button.interactable.
	/// </summary>
	private void SetButtonActive(Button button, bool active)
	{
		button.image.color = active ? button.colors.normalColor : button.colors.disabledColor;
		button.GetComponent<EventTrigger>().enabled = active;//currently using eventtrigger for sound
	}
	
	private void SetButtonActive(List<Button> buttons, bool active)
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			SetButtonActive(buttons[i], active);
		}
	}
	
	public void Yes()
	{
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
		// Restores normal time scale before loading, so the next scene runs at normal speed.
		Time.timeScale = 1;
		
		if (LobiManager.IsRecording())
		{
			LobiManager.Stop();
		}
		
		// With MenuState.None, Yes only plays its sound and resets time scale; no scene loads.
		if (menuState == MenuState.Retry)
		{
			MySampleSoundManager.Instance.FadeBGMTo(0, fade * 2, SoundIndex.bgm01_battle);
			FadeManager.Instance.LoadLevel(Helper.battleScene, fade, false);
		}
		else if (menuState == MenuState.Stage)
		{
			MySampleSoundManager.Instance.FadeBGMTo(0, fade * 2, SoundIndex.bgm01_battle);
			FadeManager.Instance.LoadLevel(Helper.stageSelectScene, fade, false);
		}
		else if (menuState == MenuState.Title)
		{
			MySampleSoundManager.Instance.FadeBGMTo(0, fade * 2, SoundIndex.bgm01_battle);
			FadeManager.Instance.LoadLevel(Helper.titleScene, fade, false);
		}
	}
	
	public void No()
	{
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se01_button_no);
		menuState = MenuState.None;
		confirmMenu.SetActive(false);
	}
	
	/// <summary>
	/// Acts as a toggle: it opens only while playing with the menu closed and closes only while
	/// paused with the menu open. Any other combination does nothing.
	/// </summary>
	public void Pause()
	{
		if (gameController.IsPlaying() && !pauseMenu.activeInHierarchy)
		{
			MySampleSoundManager.Instance.PlaySE(SoundIndex.se10_button_show_popup);
			gameController.PauseGame();
			pauseMenu.SetActive(true);
		}
		else if (gameController.IsPaused() && pauseMenu.activeInHierarchy)
		{
			MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
			gameController.ResumeGame();
			pauseMenu.SetActive(false);
		}
	}
	
	/// <summary>
	/// menuState is stored before branching so that Yes, whether called now or from the dialog,
	/// knows which scene to load.
	/// </summary>
	private void Confirm(MenuState state, string info = "")
	{
		menuState = state;
		// Outside Play or Pause, for example on the clear or fail screens, no question is asked
		// and the choice goes through at once.
		if(gameController.gameState == GameState.Play || gameController.gameState == GameState.Pause) {
			MySampleSoundManager.Instance.PlaySE(SoundIndex.se10_button_show_popup);
			confirmText.text = info;
			confirmMenu.SetActive(true);
		}
		else
		{
			Yes();
		}
	}
	
	public void Retry()
	{
		Confirm(MenuState.Retry, "やりなおしますか？");
	}
	
	/// <summary>
	/// Moves on without confirmation, stopping any recording before the scene change.
	/// </summary>
	public void ToNextStage()
	{
		if (LobiManager.IsRecording())
		{
			LobiManager.Stop();
		}
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
		// The stage index is raised first so the reloaded battle scene reads the next stage.
		MySavedataManager.currentStage ++;
		MySampleSoundManager.Instance.FadeBGMTo(0, fade * 2, SoundIndex.bgm01_battle);
		FadeManager.Instance.LoadLevel(Helper.battleScene, fade, false);
	}
	
	public void ToStageSelect()
	{
		Confirm(MenuState.Stage, "ステージ選択画面に\n戻りますか");
	}
	
	public void ToTitle()
	{
		Confirm(MenuState.Title, "タイトル画面に\n戻りますか");
	}
	
	public void ToParty()
	{
		if (LobiManager.IsRecording())
		{
			LobiManager.Stop();
		}
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
		MySampleSoundManager.Instance.FadeBGMTo(0, fade * 2, SoundIndex.bgm01_battle);
		FadeManager.Instance.LoadLevel(Helper.partyScene, fade, false);
	}
	
	public void RecordVideo()
	{
		if(LobiManager.IsEnabled() && !LobiManager.IsRecording()) {
			LobiManager.StartRecording();
			recordTimestamp = Time.realtimeSinceStartup;
		}
	}
	
	/// <summary>
	/// The share decision is stored in Helper.shareable, a static field, so it outlives this
	/// scene's controller.
	/// </summary>
	public void StopRecord(bool share)
	{
		if(LobiManager.IsEnabled() && LobiManager.IsRecording()) {
			// Only a recording longer than one real-time second counts as shareable;
			// realtimeSinceStartup ignores time scale.
			Helper.shareable = (Time.realtimeSinceStartup - recordTimestamp > 1);
			LobiManager.StopRecording();
			if (share) {
				ShareVideo();
			}
		}
	}
	
	/// <summary>
	/// Sharing needs Lobi enabled, no recording running, and a recording that StopRecord marked
	/// shareable.
	/// </summary>
	public void ShareVideo()
	{
			if (LobiManager.IsEnabled() && !LobiManager.IsRecording() && Helper.shareable)
			{
				LobiManager.Stop();
				LobiManager.ShowView("戦国WASAWASA合戦", "スマホで合戦！？\nわさわさ戦国タワーディフェンス！\n\n\n◆わさわさ召喚で強力な敵に立ち向かえ！\n\n\n◆大砲を使ってピンチを切り抜けろ！\n\n\n◆拠点を奪って戦場を支配せよ！\n\n\nどう戦うかはあなた次第、スマホ片手にいざ出陣！！！",
				                     0, string.Empty, string.Empty);
			}
	}
	
	
	
	public void Help()
	{
		if (helpController != null)
		{
			helpController.ShowHelpMenu();
		}
	}
	
	public void PointerDown(GameObject sender)
	{
		Helper.guiController.PointerDown(sender);
	}
	
	public void PointerUp(GameObject sender)
	{
		Helper.guiController.PointerUp(sender);
	}
	
}
