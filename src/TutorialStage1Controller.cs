/*
 * Runs the first stage's tutorial as one coroutine. It waits for play to start, then steps through
 * popups that wait either for the Next button or for a player action. It pauses and resumes the
 * game and locks the camera around those steps. Each popup scales in with iTween; the tween's
 * start and end callbacks show the Next button, or for action steps hide it again. After the stage
 * is won and the unit-unlock panel has opened and closed, it moves a final popup and hand under
 * the unlocker and disables the stage-clear buttons.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialStage1Controller : MonoBehaviour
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
    public GameObject hand4;
    public GameObject info5;
    public GameObject hand5;
    public GameObject info6;
    public GameObject info7;
    public GameObject info8;
    public GameObject hand8a;
    public GameObject hand8b;
    public GameObject info9;
    public GameObject info10;
    public GameObject hand11;

    public Button nextButton;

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

        // ignoretimescale lets popups animate while the game is paused by PauseGame.
        waitForNextButtonTable = iTween.Hash("y", 0f, "time", time, "easetype", easeType,
                                       "onstart", "EnableNextButton", "onstarttarget", gameObject,
                                       "oncomplete", "EnableNextButton", "oncompletetarget", gameObject,
                                       "ignoretimescale", true);

        // Copy whose completion hides the Next button, so steps that wait for a player action
        // cannot be skipped with it.
        waitForOperationTable = new Hashtable(waitForNextButtonTable);
        waitForOperationTable["oncomplete"] = "DisableNextButton";

        Helper.guiController.SetPauseButtonEnabled(false);

        StartCoroutine(Tutorial1());
    }

    IEnumerator Tutorial1()
    {
        // Defers the first play-state check by one frame.
        yield return null;

        //STEP1
        while(!gameController.IsPlaying())
        {
            yield return null;    
        }
        
        navi.Execute();
        touchController.cameraLock = true;

        info1.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info1, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info1.SetActive(false);
        
        //STEP2
        info2.SetActive(true);
        hand2.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info2, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info2.SetActive(false);
        hand2.SetActive(false);

        //STEP3
        string unitName = Helper.guiController.unitButtons[0].image.sprite.name.Split('_')[0];
        int unitIndex = -1;
        for(int i=0; i<Helper.unitName.Length; i++)
        {
            if (unitName == Helper.unitName[i]) unitIndex = i;
        }
        unitName = Helper.unitDisplayName[unitIndex];
        string cost = Helper.guiController.unitButtons[0].transform.Find("Text").GetComponent<Text>().text;

        info3.transform.Find("Text").GetComponent<Text>().text =
            "必要な兵糧は\nユニットによって\n異なりますぞ\n\n" +
            "<color=red>" + unitName + "</color>を配置する場合なら\n" +
            "必要な兵糧は\n" + cost + "食でございますな\n\n";

        info3.SetActive(true);
        hand3.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info3, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info3.SetActive(false);
        hand3.SetActive(false);

        //STEP4
        info4.SetActive(true);
        hand4.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info4, waitForOperationTable);

        // The player has picked a unit once currentPrefab is set.
        while(gameController.currentPrefab == null)
        {
            yield return null;
        }

        info4.SetActive(false);
        hand4.SetActive(false);

        //STEP5
        info5.SetActive(true);
        hand5.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info5, waitForOperationTable);

        // Continues once any offense or defense unit exists, meaning the player has placed one.
        while(gameController.playerOffenseUnitCount == 0 && gameController.playerDefenseUnits.Count == 0)
        {
            yield return null;
        }
        
        info5.SetActive(false);
        hand5.SetActive(false);

        yield return new WaitForSeconds(1f);

        //STEP6
        gameController.PauseGame();

        info6.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info6, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info6.SetActive(false);
        
        //STEP7
        info7.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info7, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info7.SetActive(false);

        //STEP8
        info8.SetActive(true);
        hand8a.SetActive(true);
        hand8b.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info8, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info8.SetActive(false);
        hand8a.SetActive(false);
        hand8b.SetActive(false);

        //STEP9
        info9.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info9, waitForOperationTable);

        // Play resumes here while info9 stays visible until the stage is won.
        gameController.ResumeGame();
        touchController.cameraLock = false;

        DisableNextButton();
        navi.MoveBack();

        while(gameController.gameState != GameState.Win)
        {
            yield return null;
        }

        info9.SetActive(false);

        // Waits for the unlock panel first to appear and then to close before showing the last
        // popup.
        GameObject unitUnlockerInfo = Helper.unitUnlocker.infoPanel;
        while(!unitUnlockerInfo.activeSelf)
        {
            yield return null;
        }
        while(unitUnlockerInfo.activeSelf)
        {
            yield return null;
        }

        navi.Execute();
        // Disabling these keeps the player on the unlock screen while the final hint shows.
        Helper.menuController.stageClearMenu.transform.Find("Panel/NextButton").GetComponent<Button>().interactable = false;
        Helper.menuController.stageClearMenu.transform.Find("Panel/StageButton").GetComponent<Button>().interactable = false;

        // Reparenting places the popup and Next button in the unlocker's hierarchy so they appear
        // with it.
        info10.transform.SetParent(Helper.unitUnlocker.transform);
        nextButton.transform.SetParent(Helper.unitUnlocker.transform);
        Helper.guiController.subCanvas.sortingOrder = 1;

        //STEP10
        info10.SetActive(true);
        MySampleSoundManager.Instance.PlaySE(SoundIndex.se02_popup);
        iTween.ScaleFrom(info10, waitForNextButtonTable);
        yield return StartCoroutine(WaitForNextButtonClicked());
        info10.SetActive(false);

        DisableNextButton();
        navi.MoveBack();

        hand11.transform.SetParent(Helper.unitUnlocker.transform);
        hand11.SetActive(true);
    }

    IEnumerator WaitForNextButtonClicked()
    {
        // Clicks made during the popup's tween are ignored, because the flag is cleared only after
        // this unscaled wait of the same length.
        yield return StartCoroutine(Helper.WaitForUnscaledTime(time));
        nextButtonClicked = false;
        while(!nextButtonClicked)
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
