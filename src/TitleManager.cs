/*
 * Drives the title screen. On load it applies the saved mute setting, starts the title music if
 * another track is playing, writes the player ID and app version, and asks the server for status,
 * showing the version-up dialog when the check reports an error. The other public methods are
 * button handlers: they play a sound effect and open or close popups, stopping each popup's tween
 * before hiding it, or they pass sign-in, leaderboard, achievement and share requests to the
 * ranking and sharing helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Garvevik;

public class TitleManager : MonoBehaviour
{
	public Text id;
	public Text version;
	public Text mode;
	public GameObject optionPanel;
	public GameObject exitPanel;
	public POPUPController optionPanelPop;
	public POPUPController exitPanelPop;
	public POPUPController failedPanelPop;
	public POPUPController completePanelPop;
	public POPUPController versionUpPanelPop;
	public POPUPController noConncetPanelPop;
	public GameObject otoiawasePanel;
	public GameObject mentenancePanel;
    public GameObject noConnectPanel;
	public GameObject onConnectPanel;
	public GameObject completeConnectPanel;
	public GameObject failedPanel;
	public GameObject versionUpPanel;
	public Button googleButton;
	
	public bool _______versionUp_______;
	public GameObject cancel;
	public GameObject update;
	public GameObject exit;
	public GameObject blockPanel;

	/*
	 * SNS投稿
	 */
	private Garvevik.SNSShare snsShare;
	private string text = "かわいいキャラをわさわさ召喚！戦国の世を勝ち抜くタワーディフェンスゲーム！「戦国WASAWASA合戦」 ";
    private string url = "https://studio.example/product/wasawasa/";
    private string tag = "戦国WASAWASA #サンプルスタジオ";

    //SNS投稿に使う画像名　＊Resourcesの下に入れておいてください。
    private string filename = "feature_graphic2";
    public bool hasShowAlert = false;//一度でもalertを表示した場合はtrue

	void Awake(){
		// Runs in Awake so the sign-in button is set up before any Start method in the scene runs.
		LeaderBoardRankingManager.Activation (googleButton);
	}
	
	void Start() {
		snsShare = SNSShare.GetInstance ();
		if (MySavedataManager.IsMute == MySavedataManager.Mute.OFF) {
			SoundManager.IsMute = false;
		} else {
			SoundManager.IsMute = true;
		}
		SoundManager.Instance.SetVolumeMute();
		// Title BGM is started only when it is not already the one playing.
		if (MySampleSoundManager.Instance.BGMIndexInPlaying != SoundIndex.bgm00_title) {
			// Invoke finds the method by its name string, so renaming PlayTitleBGM silently stops
			// the music. The half-second delay holds the music back until after the scene starts.
			Invoke ("PlayTitleBGM", 0.5f);
		}
		TextID ();
		TextVersion ();
		// The success callback does nothing. Only the error callback has an effect: it opens the
		// version-up panel with the server's message and buttons.
		ServerAPI.StatusCheck (new ServerManager.Response (json => {}), new ServerManager.ResponseOnError (ShowVersionUpPanel));
	}
	
	public void TextID(string str = "") {
		string _user_id = SaveDataManager.user_id;
		if (string.IsNullOrEmpty (_user_id)) {
			id.text = "ID: guest";
		} else {
			id.text = "ID:";
			// Groups the ID in threes, so 1234567 becomes "ID: 123 456 7". Min keeps the last
			// Substring inside the string.
			for (int i = 0; i < _user_id.Length; i+=3) {
				id.text += " " + _user_id.Substring (i, Mathf.Min(3, _user_id.Length - i));
			}
		}
		// Only these two argument values turn on the offline label; the default empty string
		// clears it.
		if (str == "guest" || str == "オフライン") {
			mode.text = "   (オフライン)";
		} else {
			mode.text = string.Empty;
		}
	}

	public void TextVersion() {
		version.text = "Version:" + Native.GetAppVersion ();
	}

	public void PlayTitleBGM() {
		MySampleSoundManager.Instance.PlayBGM (SoundIndex.bgm00_title, true);
	}
	
	public void ShowOptionPanel() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se10_button_show_popup);
		
		optionPanel.SetActive(true);
	}

	public void DestroyOptionPanel() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se01_button_no);
		// Stopping the tween first keeps a running popup animation from acting on the panel after
		// it is hidden.
		iTween.Stop (optionPanelPop.obj);
		optionPanel.SetActive(false);
	}

	public void ShowExitPanel() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se02_popup);
		
		exitPanel.SetActive(true);
	}
	
	public void DestroyExitPanel() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se01_button_no);
		iTween.Stop (exitPanelPop.obj);
		exitPanel.SetActive(false);
	}

	public void ShowOtoiawasePanel() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se10_button_show_popup);
		otoiawasePanel.SetActive(true);
	}

	public void DestroyOtoiawasePanel() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se01_button_no);
		iTween.Stop (optionPanelPop.obj);
		otoiawasePanel.SetActive (false);
	}

	public void DestroyFailedPanel() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se01_button_no);
		iTween.Stop (failedPanelPop.obj);
		failedPanel.SetActive (false);
	}

	public void DestroyCompletePanel() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se01_button_no);
		iTween.Stop (completePanelPop.obj);
		completeConnectPanel.SetActive (false);
	}

	public void DestroyNoConncetPanel() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se01_button_no);
		iTween.Stop (noConncetPanelPop.obj);
		noConnectPanel.SetActive (false);
	}

	public void ShowVersionUpPanel(Garvevik.GarvevikWWWERROR error) {
		// The panel is activated first because GameObject.Find only finds active objects, so the
		// message Text below could not be found while the panel is hidden.
		versionUpPanel.SetActive(true);
		//ボタン
		GameObject.Find ("VersionUpMainPanel/Text").GetComponent<Text> ().text = error.message;
		// All three buttons start hidden, and each branch turns on only the ones it needs.
		cancel.SetActive (false);
		update.SetActive (false);
		exit.SetActive (false);
		// When show_alert is set, the dialog blocks with either a lone update button or a lone
		// exit button. Otherwise it shows update and cancel together, and update is hidden when
		// there is no URL.
		if (error.show_alert) {
			hasShowAlert = true;
			if (error.url_flg) {
				update.SetActive (true);
				update.transform.FindChild ("Text").GetComponent<Text> ().text = error.url_button;
				update.GetComponent<Button> ().onClick.AddListener (() => {
					Application.OpenURL (error.url);
				});
				// Sets world x to 0 to centre the single remaining button.
				update.transform.position = new Vector3 (0, update.transform.position.y, update.transform.position.z);
			} else {
				exit.SetActive (true);
			}
		} else {
			hasShowAlert = false;
			update.SetActive (true);
			cancel.SetActive (true);
			update.transform.FindChild ("Text").GetComponent<Text> ().text = error.url_button;
			cancel.transform.FindChild ("Text").GetComponent<Text> ().text = error.cancel_button;
			//UPDATEを表示し、それがURLを開く
			if (error.url_flg) {
				update.GetComponent<Button> ().onClick.AddListener (() => {
					Application.OpenURL (error.url);
				});
			} else {
				update.SetActive (false);
				cancel.transform.position = new Vector3 (0, cancel.transform.position.y, cancel.transform.position.z);
			}
		}
	}
	public void DestroyVesionUppanel() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se01_button_no);
		iTween.Stop (versionUpPanelPop.obj);
		versionUpPanel.SetActive (false);
	}
	
	public void GameExit() {
		LeaderBoardRankingManager.SignOut ();
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se01_button_no);
		Application.Quit();
	}

	//ツイッターボタンを押したとき

	public void PushTwitter() {
		MySampleSoundManager.Instance.PlaySE (SoundIndex.se00_button_yes);
		// Registers achievement 3 on each press, then shares the text, link, tag and the image
		// named by filename, which is loaded from Resources.
		LeaderBoardRankingManager.AchievementRegister (3);
		snsShare.ShareResourcesImgToTwitter(text, url, tag, filename);
	}

	public void PushGoogleSignInButton() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
		LeaderBoardRankingManager.SignIn (googleButton, onConnectPanel, completeConnectPanel, failedPanel);
	}

	public void PushRankingButton() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
		LeaderBoardRankingManager.ShowLeaderBoard (googleButton, onConnectPanel, completeConnectPanel, failedPanel);	
	}

	public void PushTorophyButton() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
		LeaderBoardRankingManager.ShowAchievement (googleButton, onConnectPanel, completeConnectPanel, failedPanel);	
	}
}
