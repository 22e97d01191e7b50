/*
 * Runs the party formation screen, where unit icons are dragged from a pool of candidate panels
 * into formation slots. partyList holds the unit name for each slot, and "null" marks an empty
 * one. Awake sets the slot count and may start the tutorial, and Start caches slot bounds and
 * restores the saved party. Each Update reads MyTouch to open a status panel, drag an icon or
 * commit a drop through SetPanel. SetPanel rewrites partyList and then lays every panel out again
 * from it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TouchScript.Gestures;

public class PartyManager : MonoBehaviour {

	public MyTouch myTouch; //オブジェクトのタップ、パン、ピックを行ってくれる
	public TextFlussher tf;
	public SceanSwitch ss; //Sceneチェンジで使うメソッドを保持
	public GameObject[] startingMemPanelYobi;  //inspectorで編成枠を格納
	/// <summary>
	/// Filled in Awake from startingMemPanelYobi; its length (2 or 5) sizes every slot array built
	/// in Start.
	/// </summary>
	[HideInInspector] public GameObject[] startingMemPanel; //ゲーム開始時に参照する編成枠を格納
	/// <summary>
	/// An index here is the unit ID returned by SearchName2ID, so each GameObject name must equal
	/// the unit name stored in partyList.
	/// </summary>
	public GameObject[] candidateMemPanel; //候補となるすべての編成可能ユニットを格納
	/// <summary>
	/// Indexed by candidate index in Update and DestroyUnitStatusPanel, so it needs at least as
	/// many entries as candidateMemPanel.
	/// </summary>
	public GameObject[] unitStatusPanel; //ユニット名と一緒になっているパラメータパネル
    public POPUPPartyController[] unitStatusPanelPop;
    public Button undoButton;
    public Button certifyButton; //画面右上の決定ボタン

	private Hashtable table; //iTween用のテーブル

	private RectTransform[] rectTranStartingPanel; //編成枠のRectTransform
	private RectTransform[] rectTranCandidatePanel; //候補枠のRectTransform
	/// <summary>
	/// Per slot, x is the left edge and y the right edge; memPanelHeight stores bottom and top the
	/// same way.
	/// </summary>
	private Vector2[] memPanelWidth; //編成枠のx座標の区間（for文で判定する用）
	private Vector2[] memPanelHeight; //編成枠のy座標の区間（for文で判定する用）
	private Vector2[] defaultPosition; //候補枠のデフォルトの値を記憶（編成枠に設置された際に元の場所に戻りたい）
	private Vector3 defaultScale; //候補枠のデフォルトの値を記憶（編成枠に設置された際に値を元に戻したい）

	private RectTransform pickIconTran; //ドラッグした際にプレーヤーの方を向かせるために必要

	public Vector3 startMemImageSize;             //編成枠に回収された際に作用するSize
	private bool isCompletedTutorialSet;

	public bool ___________________;

	public GameObject tutorialObj;
	public GameObject partyConfirmPanel;
	public GameObject partyCancelPanel;
	public POPUPController partyConfirmPanelPop;
	public POPUPController partyCancelPanelPop;
	public GameObject[] tutorialHands;
	public GameObject nextButton;
	public GameObject blackPanel;
    public Button certifyButtonTuto;
	public GameObject tutorialArrow;
	public GameObject hand3;
	public iTweenMoveController[] navi;
	[HideInInspector] public string[] partyList; //どこにどのユニットがいるかを保持する
	public int offset = 100; //トントンされて判定されてしまわないための補正値
	public Vector2 unitPanelOffset = new Vector2(0.0f, 0.0f); //候補枠の表示位置を微調整したいとき
	public float moveTime = 0.8f; //iTweenの時間
	/// <summary>
	/// Cleared at the top of each Update and set only by PickUnitIcon, so it is true only in a
	/// frame where an icon was dragged.
	/// </summary>
	bool isMoving; //移動中、華美て感しないようにしたい

	/*---------------ここまで変数---------------*/
	void Awake() {
        //見栄えをゲーム開始時に修正
        ChangeStartingMemPanel();
		// Awake has already resized the slots, so Start sizes its arrays from the final count. On
		// the first tutorial run, the saved party is reset to Ashigaru alone and undo and confirm
		// are locked.
		if (MySavedataManager.isCompletedPartyTutorial == 0) {
			navi[0].Execute();
			tutorialObj.SetActive (true);
			MySavedataManager.partyList0 = "Ashigaru";
			MySavedataManager.partyList1 = "null";
			MySavedataManager.partyList2 = "null";
			MySavedataManager.partyList3 = "null";
			MySavedataManager.partyList4 = "null";
			undoButton.interactable = false;
            certifyButton.interactable = false;
        } else {
			undoButton.interactable = true;
            certifyButton.interactable = true;
        }
    }

	/**
		初期設定
	*/
	void Start () {
        // Music is only started when another track is playing, so returning to this screen does
        // not restart the title BGM.
        if (MySampleSoundManager.Instance.BGMIndexInPlaying != SoundIndex.bgm00_title) {
            MySampleSoundManager.Instance.PlayBGM(SoundIndex.bgm00_title, true);
        }
        //編成可能なunitPanelのRectTransformを取得
        rectTranStartingPanel = new RectTransform[startingMemPanel.Length];
		// Slot arrays follow the slot count and candidate arrays the candidate count; partyList
		// gets one entry per slot.
		rectTranCandidatePanel = new RectTransform[candidateMemPanel.Length];
		memPanelWidth = new Vector2[startingMemPanel.Length];
		memPanelHeight = new Vector2[startingMemPanel.Length];
		defaultPosition = new Vector2[candidateMemPanel.Length];
		partyList = new string[startingMemPanel.Length];

		//編成枠のRectTransform, 編成枠の座標区間を取得
		for (int i = 0; i < startingMemPanel.Length; i++) {
			rectTranStartingPanel[i] = startingMemPanel[i].GetComponent<RectTransform>();
			// The bounds treat anchoredPosition as the slot centre: a slot at x 100 with width 200
			// gets (0, 200). SetPanel tests the dragged icon's anchoredPosition strictly inside
			// these values.
			memPanelWidth[i] = new Vector2(
				(rectTranStartingPanel[i].anchoredPosition.x - (rectTranStartingPanel[i].sizeDelta.x / 2)),
				(rectTranStartingPanel[i].anchoredPosition.x + (rectTranStartingPanel[i].sizeDelta.x / 2))
			);
			memPanelHeight[i] = new Vector2(
				(rectTranStartingPanel[i].anchoredPosition.y - (rectTranStartingPanel[i].sizeDelta.y / 2)),
				(rectTranStartingPanel[i].anchoredPosition.y + (rectTranStartingPanel[i].sizeDelta.y / 2))
			);
		}

		//有効なユニット枠を候補枠に格納
		for (int i = 0; i < candidateMemPanel.Length; i++) {
			rectTranCandidatePanel[i] = candidateMemPanel[i].GetComponent<RectTransform>();
			// Stored so that a unit that leaves the party can return to its pool spot.
			defaultPosition[i] = rectTranCandidatePanel[i].anchoredPosition;
		}

		//サイズはすべて共通
		defaultScale = rectTranCandidatePanel[0].transform.localScale;

		// One shared table is used for every ScaleTo in SetPanel: it scales the placed icon to
		// startMemImageSize with an elastic ease over moveTime.
		table = new Hashtable();
		table.Add("scale", startMemImageSize);
		table.Add("time", moveTime);
		table.Add("easetype", iTween.EaseType.easeOutElastic);

		// This has to run after the arrays and bounds above exist, because it lays the panels out
		// from them.
		ChangeByPlayerPrefs();
	}

	/**
		タッチ（パソコンの場合はクリック）時に何を行うか
	*/
	void Update () {
		isMoving = false;

		if (MySavedataManager.isCompletedPartyTutorial == 0) {
			// && binds tighter than ||, so this fires when slots 0 and 1 hold Ashigaru and Yari in
			// either order; the flag makes the tutorial advance only once.
			if (!isCompletedTutorialSet) {
				//２つのユニットを編成枠に移したらチュートリアルのテキストを変更
				if (partyList[0] == "Ashigaru" && partyList[1] == "Yari" || partyList[1] == "Ashigaru" && partyList[0] == "Yari") {
					isCompletedTutorialSet = true;
					ChangeTutorialText();
				}
			}
		} else {
			// After the tutorial, the confirm button blinks while the party has a member, but only
			// when tf.flushFlag is false.
			if (!isPartyEmpty()) {
                if (!tf.flushFlag) {
                    StartCoroutine(tf.Blink(certifyButton));
                }
			}  else {
                tf.flushFlag = false;
			} 
		}

		// A tap opens the tapped unit's status panel. Otherwise, one finger or a held left mouse
		// button while MyTouch reports panning drags the picked icon.
		if (myTouch.isTapped) {
			if (myTouch.pickObj != null) {
				if (myTouch.pickObj.tag == "Unit") {
					MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
					ShowStatusPanel(myTouch.pickObj.name);
				}
			}
		} else  if (Input.touchCount == 1 || Input.GetMouseButton(0)) {
			if (myTouch.isPanning) {
				// In the tutorial only the Yari icon can be dragged.
				if (MySavedataManager.isCompletedPartyTutorial == 0) {
					if (myTouch.pickObj != null) {
						if (myTouch.pickObj.name == "Yari") {
							PickUnitIcon ();
						}
					}
				} else {
					if (myTouch.pickObj != null) {
						if (myTouch.pickObj.tag == "Unit") {
							PickUnitIcon ();
						}
					}
				}
			}
		}
		//一つのステータスパネルしか表示できないように
		bool isPanelShown = false;
		// Keeps the lowest-index active status panel and hides any others.
		for (int i = 0; i < candidateMemPanel.Length; i++) {
			if (unitStatusPanel[i].activeInHierarchy) {
				if (isPanelShown) {
					unitStatusPanel[i].SetActive(false);
				}
				isPanelShown = true;
			}
		}

		// isMoving is false in every frame without a drag, so SetPanel runs on most frames while a
		// Unit is picked, not only when a pan completes. Repeating it with the icon resting in a
		// slot only swaps that slot with itself.
		if (myTouch.isPanCompleted || !isMoving) {
			if (myTouch.pickObj != null) {
				if (myTouch.pickObj.tag == "Unit") {
					SetPanel();
				}
			}
		}
	}

	/*my->pickObjをドラッグする関数*/
	void PickUnitIcon() {
		isMoving = true;

		float aspectX = 16.0f;
		float aspectY =  9.0f;
		float sceneAspect = (float)Screen.width / (float)Screen.height;

		float cameraWidth  = 1.0f;
		// Maps the pan's normalized position onto a 1920x1080 layout, and cameraHeight rescales y
		// for screens that are not 16:9. On a 1920x1200 screen sceneAspect is 1.6 and cameraHeight
		// about 1.11, so a normalized y of 0.5 becomes about 600 instead of 540.
		float cameraHeight = aspectX / aspectY / sceneAspect; 

        //パンにより算出した移動位置に動かす
        myTouch.pickObjRectTran.anchoredPosition = new Vector2(1920.0f * myTouch.pan.NormalizedScreenPosition.x * cameraWidth, 1080.0f * myTouch.pan.NormalizedScreenPosition.y * cameraHeight); 
		//ドラッグしてるオブジェクトを最前面に表示
		myTouch.pickObj.transform.SetAsLastSibling();
	}

	/**
		パネルを合戦に連れて行く編成枠に移動させる関数
	*/
	void SetPanel() {
		string tmp; //文字列の格納に使う
		bool isSwapped = false; //isSwappedがtrueならば入れ替え

		// First pass, for a unit already in the party: when it sits in slot i and is dropped
		// inside slot j, the two slots trade contents. Moving from slot 0 to slot 2 swaps at
		// (0,2), and the later (2,2) check swaps slot 2 with itself. Dropping a unit on its own
		// slot also counts as a swap with no change.
		for (int i = 0; i < startingMemPanel.Length; i++) {
			for (int j = 0; j < startingMemPanel.Length; j++) {
				//編成枠内にドラッグしてるユニットがあったら
				if (partyList[i] == myTouch.pickObj.name) { //編成枠に編成されたユニットがドラッグされたことを判定できないので
					if (memPanelWidth[j].x < myTouch.pickObjRectTran.anchoredPosition.x) {
						if (memPanelWidth[j].y > myTouch.pickObjRectTran.anchoredPosition.x) {
							if (memPanelHeight[j].x < myTouch.pickObjRectTran.anchoredPosition.y) {
								if (memPanelHeight[j].y > myTouch.pickObjRectTran.anchoredPosition.y) {
									//２つのユニットの入れ替え
									tmp = partyList[i];
									partyList[i] = partyList[j];
									partyList[j] = tmp;

									isSwapped = true; //入れ替えが行われた
								}
							}
						}
					}
				}
			}
		}

		//入れ替えが起こらなかったら
		if (!isSwapped) {
			// This pass runs when no member was dropped on a slot. The dragged unit is removed
			// from any slot it holds, with the cancel sound, and then written into the slot that
			// contains the drop point, overwriting the previous unit there. A member dropped
			// outside every slot simply leaves the party.
			for (int i = 0; i < startingMemPanel.Length; i++) {
				if (partyList[i] == myTouch.pickObj.name) {
                    MySampleSoundManager.Instance.PlaySE(SoundIndex.se01_button_no);
                    partyList[i] = "null"; //編成枠から抜けさせる
				}

				//ドラッグしてるユニットが編成枠内にあったら、その枠にしめる配置に変更
				if (memPanelWidth[i].x < myTouch.pickObjRectTran.anchoredPosition.x) {
					if (memPanelWidth[i].y > myTouch.pickObjRectTran.anchoredPosition.x) {
						if (memPanelHeight[i].x < myTouch.pickObjRectTran.anchoredPosition.y) {
							if (memPanelHeight[i].y > myTouch.pickObjRectTran.anchoredPosition.y) {
								//編成リストを編成枠の場所に変更
								partyList[i] = myTouch.pickObj.name;
							}
						}
					}
				}
			}
		}

		// Dropping Yari on slot 0 overwrites Ashigaru and leaves slot 1 empty; this puts both back
		// in slots 0 and 1, which Update's tutorial check then accepts.
		if (MySavedataManager.isCompletedPartyTutorial == 0) {
			//足軽が入ってる最初の枠に槍を入れてあげたときに、足軽と槍兵を入れ替える
			if (partyList[0] == "Yari" && partyList[1] == "null") {
				partyList[0] = "Ashigaru";
				partyList[1] = "Yari";
			}
		}

		//変更した編成リストを元に候補枠を作成
		bool isMemPanelValid = false;
		// Every candidate panel is rebuilt from partyList. A unit named in slot j moves to that
		// slot plus unitPanelOffset, and only the icon just dropped, once the pan completes, gets
		// the set sound and scale tween. Units in no slot have their tween stopped and go back to
		// their stored position and scale.
		for (int i = 0; i < candidateMemPanel.Length; i++) {
			isMemPanelValid = false; //まだ有効判定が行われていない

			for (int j = 0; j < startingMemPanel.Length; j++) { //編成リストが書き換えられているので編成しているものと紐づく
				//候補パネルのIDと、編成リストがもつユニットのパネルのIDが同じだったら
				if (SearchName2ID(partyList[j]) == i) {
					rectTranCandidatePanel[i].anchoredPosition = rectTranStartingPanel[j].anchoredPosition + unitPanelOffset;
					if (candidateMemPanel[i].name == myTouch.pickObj.name && myTouch.isPanCompleted) {
						MySampleSoundManager.Instance.PlaySE(SoundIndex.se03_form_set);
						iTween.ScaleTo(candidateMemPanel[i], table);
					}
					isMemPanelValid = true; //有効判定完了				
				}
			}

			//有効ではないとき
			if (!isMemPanelValid) {
				iTween.Stop(candidateMemPanel[i]); //動き出さないように
				rectTranCandidatePanel[i].anchoredPosition = defaultPosition[i];
				rectTranCandidatePanel[i].transform.localScale = defaultScale;
			}
		}
	}

	/**
		ユニットの名前（String）を受け取り、
		該当するユニットパネルのデフォルトインデックスを返す
	*/
	int SearchName2ID(string name) {
		// -99 matches no candidate index, so "null" or an unknown name leaves every panel
		// unplaced. If two candidates share a name, the later index wins, because the loop does
		// not stop early.
		int unitID = -99;
		for (int i = 0; i < candidateMemPanel.Length; i++) {
			if (candidateMemPanel[i].name == name) {
				unitID = i;
			}
		}
		return unitID;
	}

	/**
		解放要求達成済みのユニットを解放可能にする
	*/
	void ChangeByPlayerPrefs() {
		// The first unit is always usable; candidates 1 to 8 unlock from unitReleaseFlag2 to 9, so
		// nine candidate panels are expected.
		candidateMemPanel[0].GetComponent<Button>().interactable = true;
		if (MySavedataManager.unitReleaseFlag2 >= 1) {
			candidateMemPanel[1].GetComponent<Button>().interactable = true;
		} 
		if (MySavedataManager.unitReleaseFlag3 >= 1) {
			candidateMemPanel[2].GetComponent<Button>().interactable = true;
		}
		if (MySavedataManager.unitReleaseFlag4 >= 1) {
			candidateMemPanel[3].GetComponent<Button>().interactable = true;
		}
		if (MySavedataManager.unitReleaseFlag5 >= 1) {
			candidateMemPanel[4].GetComponent<Button>().interactable = true;
		}
		if (MySavedataManager.unitReleaseFlag6 >= 1) {
			candidateMemPanel[5].GetComponent<Button>().interactable = true;
		}
		if (MySavedataManager.unitReleaseFlag7 >= 1) {
			candidateMemPanel[6].GetComponent<Button>().interactable = true;
		}
		if (MySavedataManager.unitReleaseFlag8 >= 1) {
			candidateMemPanel[7].GetComponent<Button>().interactable = true;
		}
		if (MySavedataManager.unitReleaseFlag9 >= 1) {
			candidateMemPanel[8].GetComponent<Button>().interactable = true;
		}

	    //前の編成のじょうたいを思い出す
	    for (int i = 0; i < startingMemPanel.Length; i++) {
	    	// Each slot is restored from save data by its index.
	    	partyList[i] = MySavedataManager.GetpartyListN(i);
	    }
		//記憶してたpartyList()を候補パネルに反映
		bool isMemPanelValid = false;
		// The same layout as at the end of SetPanel, but placed units get their scale set
		// directly, without a tween or sound, so the restored party appears already in place.
		for (int i = 0; i < candidateMemPanel.Length; i++) {
			isMemPanelValid = false;
			for (int j = 0; j < startingMemPanel.Length; j++) {
				if (SearchName2ID(partyList[j]) == i) {
					rectTranCandidatePanel[i].anchoredPosition = rectTranStartingPanel[j].anchoredPosition + unitPanelOffset;
					candidateMemPanel[i].transform.localScale = startMemImageSize;
					isMemPanelValid = true;
				}
			}
			//現在の編成状態が機能していない編成リスト
			if (!isMemPanelValid) {
				rectTranCandidatePanel[i].anchoredPosition = defaultPosition[i];
				rectTranCandidatePanel[i].transform.localScale = defaultScale;
			}
		}
	}

	/// <summary>
	/// Array.Resize returns a new array of the requested length, and every entry is then
	/// overwritten from startingMemPanelYobi, which needs at least five panels outside the
	/// tutorial.
	/// </summary>
	void ChangeStartingMemPanel() {
		//チュートリアル中は編成枠を２つにする
		if (MySavedataManager.isCompletedPartyTutorial == 0) {
			System.Array.Resize(ref startingMemPanel, 2);
		} else {//じゃなかったら5人
			System.Array.Resize(ref startingMemPanel, 5);
		}
		for (int i = 0; i < startingMemPanel.Length; i++) {
			startingMemPanel[i] = startingMemPanelYobi[i];
		}
	}

	/*ユニットのステータスを表示*/
	void ShowStatusPanel(string name) {
		// Multi-touch is ignored; the panel is matched by name, e.g. a unit named Yari opens
		// StatusPanelYari. This only shows panels; Update hides extra ones.
		if (Input.touchCount > 1) {
			return;
		}
		for (int i = 0; i < candidateMemPanel.Length; i++) {
			if (unitStatusPanel[i].name == "StatusPanel" + name) {
				if (!unitStatusPanel[i].activeInHierarchy) {
					unitStatusPanel[i].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Returns true when every slot holds "null", and also for an empty list. Here an empty string
	/// counts as a member, unlike in PartyMemberChecker.
	/// </summary>
	bool isPartyEmpty() {
		bool isEmpty = true;

		for (int i = 0; i < partyList.Length; i++) {
			if (partyList[i] != "null"){
				isEmpty = false;
			}
		}

		return isEmpty;
	}

	/*編成時のチュートリアルを行うための関数*/
	public void ChangeTutorialText() {
		// The tutorial is a state machine keyed on the first six characters of the current
		// message: each branch writes the next message, and its opening selects the following
		// branch. Changing any message means changing its comparison too. The newline counts as
		// one of the six, which tells "それでは\n新" apart from "それでは\n引". The text must be at least
		// six characters long for Substring to succeed.
		Text text = GameObject.Find("TextWindow/Text").GetComponent<Text>();
		string sentence = text.text.Substring(0, 6);

		if (sentence == "ここでは合戦"){
			MySampleSoundManager.Instance.PlaySE(SoundIndex.se11_read_message);
			//１回目のチュートリアル
            tutorialHands[0].SetActive(true);
			//すごいゆがんでるけど動かないので仕方なし
			tutorialHands[0].transform.position = candidateMemPanel[1].transform.position +  new Vector3(0.08f, 0.13f);
			text.text = "それでは\n新たに仲間に加わった\n<color=red>槍兵</color>を編成してみるでござる";
		} else if (sentence == "それでは\n新"){
			MySampleSoundManager.Instance.PlaySE(SoundIndex.se11_read_message);
			//移動後のチュートリアル
			
			tutorialHands[0].SetActive(false);
			tutorialHands[1].SetActive(true);
			tutorialHands[1].transform.position = candidateMemPanel[1].transform.position;
			//チュートリアル以外の表示物たち
			nextButton.SetActive(false);
			blackPanel.SetActive(false);
			tutorialArrow.SetActive(false);
			text.text = "槍兵のアイコンを\nスライドさせて\n上の編成枠に入れてくだされ";
		} else if (sentence == "槍兵のアイコ"){
			// Update reaches this step once both units are placed; it switches the navigation
			// prompt and makes the tutorial confirm button blink.
			navi[0].MoveBack();
			navi[1].Execute();
			MySampleSoundManager.Instance.PlaySE(SoundIndex.se11_read_message);
			tutorialHands[1].SetActive(false);
			tutorialHands[2].SetActive(true);
            blackPanel.SetActive(true);
			certifyButtonTuto.gameObject.SetActive(true);
            if (!tf.flushFlag) {
                StartCoroutine(tf.Blink(certifyButtonTuto));
            }

			text.text = "<color=red>確定</color>をタップするでござる";
		} else if (sentence == "<color"){
			// PartyCertificationYes reaches this step after the confirm tap; the popup's tween is
			// stopped before it is hidden.
			MySampleSoundManager.Instance.PlaySE(SoundIndex.se11_read_message);
            certifyButtonTuto.gameObject.SetActive(false);
			tutorialHands[2].SetActive(false);
            iTween.Stop(partyConfirmPanelPop.obj);
            partyConfirmPanel.SetActive(false);
            nextButton.SetActive(true);
			tutorialArrow.SetActive(true);
			
			text.text = "編成の手順は\nこれだけでござる";
		} else if (sentence == "編成の手順は"){
			MySampleSoundManager.Instance.PlaySE(SoundIndex.se11_read_message);
			text.text = "それでは\n引き続き頑張ってくだされ！";
		} else if (sentence == "それでは\n引"){
			// Final step: marks the tutorial complete, saves each slot (two during the tutorial)
			// and fades to StageSelect0.
			navi[1].MoveBack();
			MySavedataManager.isCompletedPartyTutorial = 1;
			for (int i = 0; i < startingMemPanel.Length; i++) {
	    		MySavedataManager.SetpartyListN(i, partyList[i]);
	 		}
			FadeManager.Instance.LoadLevel("StageSelect0" , 0.5f, true);
		}
	}

	public void PartyCertificationYes(){
		// During the tutorial, confirming moves the tutorial text forward instead of leaving the
		// screen.
		if (MySavedataManager.isCompletedPartyTutorial == 0){
			MySampleSoundManager.Instance.PlaySE(SoundIndex.se00_button_yes);
			ChangeTutorialText();
		} else {
			ss.PartyDecision2StageSelect0 ();
		}
	}

	public void ShowPartyPanel() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se10_button_show_popup);
		// An empty party opens the cancel popup instead of the confirmation; in the tutorial, hand
		// 2 is replaced by hand3.
		if (isPartyEmpty()) {
			partyCancelPanel.SetActive(true);
		} else {
			partyConfirmPanel.SetActive(true);
			if (MySavedataManager.isCompletedPartyTutorial == 0) {
				iTween.Stop(tutorialHands[2]);
				tutorialHands[2].SetActive(false);
				hand3.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Reverses the tutorial hand swap made by ShowPartyPanel, so hand 2 shows again.
	/// </summary>
	public void DestroyPartyConfirmPanel() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se01_button_no);
		iTween.Stop(partyConfirmPanelPop.obj);
		partyConfirmPanel.SetActive(false);
		if (MySavedataManager.isCompletedPartyTutorial == 0) {
			iTween.Stop(hand3);
			hand3.SetActive(false);
			tutorialHands[2].SetActive(true);
		}
	}

	public void DestroyPartyCancelPanel() {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se01_button_no);
		iTween.Stop(partyCancelPanelPop.obj);
		partyCancelPanel.SetActive(false);
	}

	/// <summary>
	/// i indexes both unitStatusPanelPop and unitStatusPanel, so the two arrays must list units in
	/// the same order.
	/// </summary>
	public void DestroyUnitStatusPanel(int i) {
		MySampleSoundManager.Instance.PlaySE(SoundIndex.se01_button_no);
		iTween.Stop(unitStatusPanelPop[i].gameObject);
		unitStatusPanel[i].SetActive(false);
	}
}
