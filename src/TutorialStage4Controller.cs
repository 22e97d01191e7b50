/*
 * Shows a four-message tutorial in a single dialog panel once the battle is playing. For each
 * message the coroutine writes a rich-text string into the Text and runs Popup. Popup shows the
 * panel with a sound and a scale-in, then waits for the next button. The tween's completion
 * callback reveals both the button and a next cursor. Popup hides the panel and cursor after each
 * click, so each message pops in fresh. After the last message the navigator moves back, the game
 * resumes and the pause button is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialStage4Controller : MonoBehaviour {
    public iTweenMoveController navi;
    public GameObject panel;
    public Text text;
    public GameObject nextCursor;
    public Button nextButton;
    public float time = 0.5f;
    public iTween.EaseType easeType = iTween.EaseType.easeOutElastic;

    private GameController gameController;
    private Hashtable waitForNextButtonTable;
    private Hashtable waitForOperationTable;
    private bool nextButtonClicked;

    void Start()
    {
        gameController = Helper.gameController;
        nextButton.onClick.AddListener(NextButtonOnClick);
        // Only "oncomplete" is set, so the button and cursor appear when the scale-in finishes
        // rather than when it starts; "ignoretimescale" lets the tween run while the game is
        // paused.
        waitForNextButtonTable = iTween.Hash("y", 0f, "time", time, "easetype", easeType,
            "oncomplete", "EnableNextButton", "oncompletetarget", gameObject, "ignoretimescale", true);
        waitForOperationTable = new Hashtable(waitForNextButtonTable);
        waitForOperationTable["oncomplete"] = "DisableNextButton";
        Helper.guiController.SetPauseButtonEnabled(false);
        StartCoroutine(Tutorial4());
    }
    
    private IEnumerator Tutorial4()
    {
        yield return null;
        while(!gameController.IsPlaying())
        {
            yield return null;
        }
        
        navi.Execute();
        gameController.PauseGame();
        // The strings use Unity rich-text color tags, which render as colors only when rich text
        // is enabled on the Text component.
        text.text = "ステージ3で入手した\n<color=red>竹束兵</color>は"
                    + "<color=red>防御ユニット</color>と\n"
                    + "呼ばれるユニットでござる";
        yield return StartCoroutine(Popup(panel));
        text.text = "防御ユニットは\n"
                    + "基本的には動かず、\n"
                    + "敵が接近してくると\n"
                    + "前後左右どの方向でも\n"
                    + "攻撃するユニットでござる";
        yield return StartCoroutine(Popup(panel));
        text.text = "ちなみに\n"
                    + "防御ユニット以外は\n<color=red>攻撃ユニット</color>\n"
                    + "と呼ばれるでござる";
        yield return StartCoroutine(Popup(panel));
        text.text = "防御ユニットと\n"
                    + "攻撃ユニット\n"
                    + "\n"
                    + "この二つのユニットを\n"
                    + "うまく使うことが\n"
                    + "勝利のカギになるでござる\n";
        yield return StartCoroutine(Popup(panel));
        navi.MoveBack();
        gameController.ResumeGame();
        // The next button is never hidden between messages, so it is turned off explicitly once
        // the sequence ends.
        DisableNextButton();
        Helper.guiController.SetPauseButtonEnabled(true);
    }
    
    private IEnumerator Popup(GameObject info)
    {
        // Gives one frame between the previous message's panel being hidden and the same panel
        // being reactivated for the new text.
        yield return null;
        info.SetActive(true);
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info.SetActive(false);
        // Hiding the cursor here means it only comes back when the next scale-in completes and
        // EnableNextButton runs again.
        nextCursor.SetActive(false);
    }
    
    private IEnumerator WaitForNextButtonClicked()
    {
        // The flag is reset only after the tween time has elapsed in unscaled seconds, so clicks
        // during the scale-in are ignored.
        yield return StartCoroutine(Helper.WaitForUnscaledTime(time));
        nextButtonClicked = false;
        while(!nextButtonClicked)
        {
            yield return null;
        }
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se11_read_message);
    }
    
    private void EnableNextButton()
    {
        nextCursor.SetActive(true);
        nextButton.gameObject.SetActive(true);
    }
    
    private void DisableNextButton()
    {
        nextButton.gameObject.SetActive(false);
    }
    
    private void NextButtonOnClick()
    {
        nextButtonClicked = true;
    }
}
