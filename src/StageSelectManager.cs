/*
 * Builds the grid-style stage select: Start keeps the title music going, lays out stageNum buttons
 * from a prefab under the LinePanel object, and plays the door animation when arriving from the
 * title. Each button's label carries its stage number; clicking it opens a confirm panel and the
 * label is parsed back into MySavedataManager.currentStage for the scene switch to use. The other
 * public methods are popup handlers that stop the popup's iTween before hiding it, or open the
 * party screen only after stage 1 has a clear record.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StageSelectManager : MonoBehaviour {

    public Vector2 buttonSize = new Vector2(100f, 100f);
    public Vector2 offset = new Vector2(30f, 30f);
    public Vector2 initialPos = new Vector2(-200f, 200f);
    public int stageNum = 20;
    public int numPerLine = 10;
    public GameObject stagePrefab;

    public GameObject[] doors;
    public float doorsMoveTime;
    public float doorsPosX;
    public Sprite img;
    /////////////ここから下はOpeningで操作するかもしれないUI群/////////////////////
    public bool ________________________;
    public GameObject stageConfirmPanel;
    public GameObject stage1ConfirmPanel;
    public GameObject tutorialPanel1;
    public GameObject tutorialPanel2;
    public GameObject notReleasePanel;
    public POPUPController stageConfirmPanelPop;
    public POPUPController stage1ConfirmPanelPop;
    public POPUPController notReleasePanelPop;
    public SceanSwitch ss;

    Hashtable table0;
    Hashtable table1;
    GameObject panel;
    RectTransform rectTransButton;

    void Start()
    {
        // The title BGM is restarted only if it is not already playing, so it continues without a
        // break across scenes.
        if (SingletonMonoBehaviour<MySampleSoundManager>.Instance.BGMIndexInPlaying != SoundIndex.bgm00_title)
        {
            SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlayBGM(SoundIndex.bgm00_title, true);
        }
        // Must be found before StageButtonInit, which parents every clone under this panel.
        panel = GameObject.Find("LinePanel");

        StageButtonInit(stageNum);
        OpenTheDoor();

    }

    /// <summary>
    /// stageButtonをNum個、縦横に並べて表示
    /// </summary>
    /// <param name="Num"></param>
    void StageButtonInit(int Num)
    {
        for (int i = 0; i < Num; i++)
        {
            GameObject clone = (GameObject)Instantiate(stagePrefab
                                                    , new Vector3(0f, 0f, 0f)
                                                    , Quaternion.Euler(0f, 0f, 0f));
            // Parented before AdjustRect, so the anchored position is measured inside the panel.
            clone.transform.SetParent(panel.transform);

            AdjustRect(i, numPerLine, clone);
            ModifyText(i, "Stage", clone);

            Button button = clone.GetComponent<Button>();
            TextFlussher tf = clone.GetComponent<TextFlussher>();

            // Button 0 is clickable; a later button i is disabled while GetStageClearN(i) is 0, so
            // the button labelled Stage(i+1) unlocks once Stage i is cleared. A nonzero record
            // leaves the prefab's interactable state.
            if (i == 0)
            {
                button.interactable = true;
            }
            else if (MySavedataManager.GetStageClearN(i) == 0)
            {
                button.interactable = false;
            }

            // Indexes 4, 9 and 14 are the buttons labelled Stage5, Stage10 and Stage15; they use
            // the img sprite.
            if (i == 4 || i == 9 || i == 14)
            {
                Image buttonImage = clone.GetComponent<Image>();
                buttonImage.sprite = img;
            }

            // Blinking starts only on enabled buttons whose TextFlussher flushFlag is not set yet.
            if (!tf.flushFlag && button.interactable)
            {
                StartCoroutine(tf.Blink(button));
            }

            // The button variable is declared inside the loop, so each listener captures its own
            // button and reads its label at click time.
            button.onClick.AddListener(() =>
            {
                ShowStageConfirmPanel(button.transform.FindChild("Text").GetComponent<Text>().text);
            });

        }
    }

    /// <summary>
    /// Places clone i in column i % numPerLine and row floor(i / numPerLine), each cell buttonSize
    /// plus offset in size, going right and down from initialPos. numPerLine is a float here, so
    /// the division is fractional and Mathf.Floor gives the row. With the defaults, i = 12 lands at
    /// x = -200 + 2 * 130 = 60, y = 200 - 130 * 1 = 70.
    /// </summary>
    void AdjustRect(int i, float numPerLine, GameObject clone)
    {
        rectTransButton = clone.GetComponent<RectTransform>();

        rectTransButton.sizeDelta = buttonSize;
        rectTransButton.anchoredPosition3D = new Vector3(initialPos.x + i % numPerLine * (buttonSize.x + offset.x)
                                                         , initialPos.y - (buttonSize.y + offset.y) * Mathf.Floor(i / numPerLine)
                                                         , 0f);
        // SetParent keeps world scale by default, so the local scale is set back to 1 here.
        rectTransButton.localScale = new Vector3(1f, 1f, 1f);
    }

    void ModifyText(int i, string buttonName, GameObject clone)
    {
        Text t = clone.transform.FindChild("Text").GetComponent<Text>();
        // Label is 'Stage', the 1-based number and a fixed sized-space line; ShowStageConfirmPanel
        // strips this exact suffix before parsing, so both strings must match.
        t.text = buttonName + (i + 1) + "\n<size=40> </size>";
    }

    void OpenTheDoor()
    {
        // Only after FromTitle set the flag are the doors shown and slid apart: doors[0] to
        // -doorsPosX and doors[1] to +doorsPosX with an overshooting ease. Otherwise they are
        // hidden at once.
        if (MySavedataManager.title2StageselectFlag == 1)
        {
            SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.stageselect);
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].SetActive(true);
            }

            table0 = new Hashtable();
            table0.Add("x", -doorsPosX);
            table0.Add("time", doorsMoveTime);
            table0.Add("easetype", iTween.EaseType.easeOutBack);

            table1 = new Hashtable();
            table1.Add("x", doorsPosX);
            table1.Add("time", doorsMoveTime);
            table1.Add("easetype", iTween.EaseType.easeOutBack);

            iTween.MoveTo(doors[0], table0);
            iTween.MoveTo(doors[1], table1);
        }
        else
        {
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].SetActive(false);
            }
        }

        // Reset in both branches, so a return to this scene from anywhere but the title skips the
        // doors.
        MySavedataManager.title2StageselectFlag = 0;
    }

    public void ShowStageConfirmPanel(string stageText)
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.showPopup);

        // A label containing this word opens the separate first-stage panel and sets currentStage
        // to 1 without parsing.
        if (stageText.IndexOf("チュートリアル") >= 0)
        {
            stage1ConfirmPanel.SetActive(true);
            MySavedataManager.currentStage = 1;
        }
        else
        {
            stageConfirmPanel.SetActive(true);
            Text t = stageConfirmPanel.transform.FindChild("MainConfirmPanel/Text").GetComponent<Text>();
            // Removing the suffix leaves e.g. 'Stage7'; removing 'Stage' then leaves '7', so
            // currentStage becomes 7. Any other label form makes int.Parse throw.
            string shortText = stageText.Replace("\n<size=40> </size>", string.Empty);
            t.text = "'" + shortText + "'でよろしいですか？";
            MySavedataManager.currentStage = int.Parse(shortText.Replace("Stage", string.Empty));
        }
    }

    public void DestroyStageConfirmPanel()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.cancel);
        // Stops the iTween on the popup's animated object before the panel is hidden.
        iTween.Stop(stageConfirmPanelPop.obj);
        stageConfirmPanel.SetActive(false);
    }

    public void DestroyStage1ConfirmPanel()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.cancel);
        iTween.Stop(stage1ConfirmPanelPop.obj);
        stage1ConfirmPanel.SetActive(false);
    }

    public void ShowTutorialPanel1()
    {
        // The popup sound is skipped while the flag is still 1; OpenTheDoor sets it to 0 during
        // Start.
        if (MySavedataManager.title2StageselectFlag != 1)
        {
            SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.showPopup);
        }
        tutorialPanel1.SetActive(true);
    }

    public void ShowTutorialPanel2()
    {
    }

    public void PartyButtonManager()
    {
        // Requires a positive first-stage clear record; otherwise the not-released popup opens
        // with its sound.
        if (MySavedataManager.stageClear1 > 0)
        {
            ss.Here2Party();
        }
        else
        {
            SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.showPopup);
            notReleasePanel.SetActive(true);
        }
    }

    public void DestroyNotReleasePanel()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.cancel);
        iTween.Stop(notReleasePanelPop.obj);
        notReleasePanel.SetActive(false);
    }
}
