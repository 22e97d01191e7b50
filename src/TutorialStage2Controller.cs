/*
 * Runs the second stage's tutorial as one coroutine. Once play starts it locks the camera and
 * queues a wave of 20 units. At 2.5 seconds of game time it pauses and walks through popups that
 * introduce the castle skill. The skill button's click is wired to the same flag as Next, so the
 * skill step continues only when the skill button is used. At the end it resumes play, unlocks the
 * camera and re-enables the pause button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialStage2Controller : MonoBehaviour
{
    public float time = 0.5f;
    public iTween.EaseType easeType = iTween.EaseType.easeOutElastic;

    public iTweenMoveController navi;
    public GameObject info1;
    public GameObject info2;
    public GameObject hand2;
    public GameObject info3;
    public GameObject hand3;
    public GameObject info4;
    public GameObject info5;
    public GameObject blockPanel;

    public Button nextButton;
    public Button skillButton;

    private GameController gameController;
    private TouchController touchController;

    private Hashtable waitForNextButtonTable;
    private Hashtable waitForOperationTable;

    private bool nextButtonClicked;

    void Start()
    {
        gameController = Helper.gameController;
        touchController = Helper.touchController;

        nextButton.onClick.AddListener(NextButtonOnClick);
        // Both buttons set the same flag, so WaitForNextButtonClicked also returns on a skill
        // button click.
        skillButton.onClick.AddListener(NextButtonOnClick);

        waitForNextButtonTable = iTween.Hash("y", 0f, "time", time, "easetype", easeType,
                                       "onstart", "EnableNextButton", "onstarttarget", gameObject,
                                       "oncomplete", "EnableNextButton", "oncompletetarget", gameObject,
                                       "ignoretimescale", true);

        waitForOperationTable = new Hashtable(waitForNextButtonTable);
        waitForOperationTable["oncomplete"] = "DisableNextButton";

        Helper.guiController.SetPauseButtonEnabled(false);

        StartCoroutine(Tutorial2());
    }

    IEnumerator Tutorial2()
    {
        yield return null;

        //STEP1
        while (!gameController.IsPlaying())
        {
            yield return null;
        }
           
        touchController.cameraLock = true;

        // Twenty units from the "_red" variant of the first unit prefab, one every 0.1 seconds
        // starting at 0.1 seconds.
        SpawnInfo spawnInfo = new SpawnInfo();
        spawnInfo.prefab = Resources.Load(Helper.unitName[0] + "_red") as GameObject;
        spawnInfo.line = -1;
        spawnInfo.position = 1f;
        spawnInfo.startTime = 0.1f;
        spawnInfo.interval = 0.1f;
        spawnInfo.count = 20;
        Helper.unitSpawner.AddSpawnInfo(spawnInfo);

        // Gives the queued wave time to start before the first pause.
        while (gameController.timer < 2.5f)
        {
            yield return null;
        }

        navi.Execute();
        gameController.PauseGame();

        info1.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info1, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info1.SetActive(false);

        // Set after the first popup and before play resumes.
        gameController.castleSkillReadyTime = 0;

        //STEP2
        info2.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info2, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info2.SetActive(false);

        hand2.SetActive(true);

        gameController.ResumeGame();
        navi.MoveBack();

        // Scaled time, so these 4.5 seconds pass only while the game runs.
        yield return new WaitForSeconds(4.5f);

        hand2.SetActive(false);

        navi.Execute();
        gameController.PauseGame();

        //STEP3
        skillButton.gameObject.SetActive(true);
        info3.SetActive(true);
        hand3.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        // The operation table hides Next once the tween ends, leaving the skill button as the only
        // way on.
        iTween.ScaleFrom(info3, waitForOperationTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info3.SetActive(false);
        hand3.SetActive(false);
        skillButton.gameObject.SetActive(false);

        gameController.ResumeGame();
        // Play resumes before the skill fires; after two seconds of scaled time the game pauses
        // again for the explanation.
        gameController.CastleSkill();

        yield return new WaitForSeconds(2);
        gameController.PauseGame();

        //STEP4
        info4.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info4, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info4.SetActive(false);

        //STEP5
        info5.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info5, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info5.SetActive(false);

        navi.MoveBack();
        gameController.ResumeGame();
        touchController.cameraLock = false;
        DisableNextButton();

        // The only place in this tutorial where the pause button is turned back on.
        Helper.guiController.SetPauseButtonEnabled(true);
    }

    IEnumerator WaitForNextButtonClicked()
    {
        yield return StartCoroutine(Helper.WaitForUnscaledTime(time));
        nextButtonClicked = false;
        while (!nextButtonClicked)
        {
            yield return null;
        }

        MySampleSoundManager.Instance.PlaySE(SoundIndex.se11_read_message);
    }

    void EnableNextButton()
    {
        nextButton.gameObject.SetActive(true);
    }

    void DisableNextButton()
    {
        nextButton.gameObject.SetActive(false);
    }

    void NextButtonOnClick()
    {
        nextButtonClicked = true;
    }
}
