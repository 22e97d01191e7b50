/*
 * Runs a three-panel tutorial overlay once the battle is playing. The coroutine waits for play,
 * moves the navigator in, pauses the game and disables the pause button. It then shows each info
 * panel with a popup sound and a scale-in tween, waiting on the next button between panels. The
 * shared tween hash calls EnableNextButton on this component. NextButtonOnClick sets the flag that
 * WaitForNextButtonClicked polls. After the third panel the game resumes, the button is hidden and
 * pausing is allowed again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialStage6Controller : MonoBehaviour {
    public iTweenMoveController navi;
    public GameObject info1;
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
        // The start and completion callbacks both show the button, and "ignoretimescale" keeps the
        // tween animating while the game is paused.
        waitForNextButtonTable = iTween.Hash("y", 0f, "time", time, "easetype", easeType,
            "onstart", "EnableNextButton", "onstarttarget", gameObject, "oncomplete", "EnableNextButton", "oncompletetarget", gameObject,
            "ignoretimescale", true);
        waitForOperationTable = new Hashtable(waitForNextButtonTable);
        waitForOperationTable["oncomplete"] = "DisableNextButton";
        Helper.guiController.SetPauseButtonEnabled(false);
        StartCoroutine(Tutorial6());
    }
    
    private IEnumerator Tutorial6()
    {
        yield return null;
        // Polls every frame until the game controller reports play, so the tutorial never appears
        // before the battle starts.
        while(!gameController.IsPlaying())
        {
            yield return null;
        }
        
        navi.Execute();
        gameController.PauseGame();
        info1.SetActive(true);
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info1, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info1.SetActive(false);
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
        // The button stays active between panels, so it is hidden here after the last click.
        DisableNextButton();
        Helper.guiController.SetPauseButtonEnabled(true);
    }

    private IEnumerator WaitForNextButtonClicked()
    {
        // The flag is cleared after the tween time has passed in unscaled seconds, so a click
        // during the scale-in does not count.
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
