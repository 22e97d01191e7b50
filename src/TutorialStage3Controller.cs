/*
 * Runs a three-panel tutorial overlay once the battle is playing. The coroutine waits for play,
 * moves the navigator in and pauses the game. It then shows each info panel with a popup sound and
 * an elastic scale-in, and waits for the next button before moving on. The tween hash built in
 * Start is shared by all three popups and calls back into this component to show the button.
 * NextButtonOnClick sets the flag that WaitForNextButtonClicked polls. The pause button stays
 * disabled until the last panel closes and the game resumes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialStage3Controller : MonoBehaviour {
    public iTweenMoveController navi;
    public GameObject info1;
    public GameObject hand1;
    public GameObject info2;
    public GameObject info3;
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
        // "ignoretimescale" keeps the tween running although PauseGame is called before the first
        // ScaleFrom; both the start and completion callbacks show the next button, so it is
        // visible from the start of each scale-in.
        waitForNextButtonTable = iTween.Hash("y", 0f, "time", time, "easetype", easeType,
            "onstart", "EnableNextButton", "onstarttarget", gameObject, "oncomplete", "EnableNextButton", "oncompletetarget", gameObject,
            "ignoretimescale", true);
        waitForOperationTable = new Hashtable(waitForNextButtonTable);
        waitForOperationTable["oncomplete"] = "DisableNextButton";
        Helper.guiController.SetPauseButtonEnabled(false);
        StartCoroutine(Tutorial3());
    }
    
    private IEnumerator Tutorial3()
    {
        yield return null;
        while(!gameController.IsPlaying())
        {
            yield return null;
        }
        
        navi.Execute();
        gameController.PauseGame();
        info1.SetActive(true);
        // The hand graphic is shown only with the first panel and hidden together with it.
        hand1.SetActive(true);
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info1, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info1.SetActive(false);
        hand1.SetActive(false);
        info2.SetActive(true);
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info2, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info2.SetActive(false);
        info3.SetActive(true);
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info3, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info3.SetActive(false);
        navi.MoveBack();
        gameController.ResumeGame();
        // The button is left active between panels after each click, so it is hidden here once the
        // last panel has been read.
        DisableNextButton();
        Helper.guiController.SetPauseButtonEnabled(true);
    }
    
    private IEnumerator WaitForNextButtonClicked()
    {
        // The flag is cleared only after the tween time has passed in unscaled seconds, so a click
        // made during the scale-in is discarded and cannot skip a panel.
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
