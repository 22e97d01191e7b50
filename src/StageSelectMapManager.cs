/*
 * Runs the map-style stage select: the player pans the map by touch, and on release it glides on
 * with a shrinking step, with every position clamped so the map stays within the view. Start
 * caches each stage marker's position, NEW label and text, opens the doors, wires the stage
 * buttons, then styles the markers from save data as cleared, next or locked and centres the
 * character and map on the saved map position. Choosing a stage fills the confirm panel from the
 * stage's clear bits, records it as current and tweens the map to it. While the confirm panel is
 * open, Update starts no pan or glide.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// ステージセレクト画面の地図の移動管理およびステージボタンの管理
/// 必要なくなるかもしれないステージボタンに関する処理もここで管理
/// </summary>
public class StageSelectMapManager : MonoBehaviour
{
    public bool ________MAP__________;
    public GameObject map;
    public Vector2 mapSize;
    public GameObject[] stage;
    public GameObject chara;
    public GameObject[] path;
    public Sprite[] stageIcon;
    /////////////////////////////////////////////
    public bool ________HUSUMA_________;
    public GameObject[] doors;
    public float doorsMoveTime;
    public float doorsPosX;
    /////////////////////////////////////////////
    public bool ________POPUP_________;
    public GameObject stageConfirmPanel;
    public GameObject notReleasePanel;
    public POPUPController stageConfirmPanelPop;
    public POPUPController notReleasePanelPop;
    /////////////////////////////////////////////
    public bool ________CONFIRM_PANEL_________;
    public Text titleText;
    public Text expText;
    public Text mission1Text;
    public Text mission2Text;
    public Text mission3Text;
    public Image prize1;
    public Image prize2;
    public Image prize3;
    public Sprite goldPrize;
    public Sprite grayPrize;
    /////////////////////////////////////////////
    public bool ________TUTORIAL_________;
    public GameObject tutorialPanel;
    public GameObject nextButton;
    public GameObject hand1;
    public GameObject hand2;
    public GameObject stageImage;
    public Button undo;
    public iTweenMoveController navi;
    /////////////////////////////////////////////
    public bool ________EXTRA_________;
    public SceanSwitch ss;
    public Button partyButton;

    Hashtable table0;
    Hashtable table1;

    MyTouch myTouch;
    RectTransform mapRectTran;
    Vector3[] stagePos;
    /// <summary>
    /// Offset from a stage's position to the character once stage 1 is cleared; before that the
    /// character sits 10 units above the stage instead.
    /// </summary>
    Vector3 charaAdjust = new Vector3(7f, -20f, 0f);
    Vector3 prePos;
    bool isFlickMove;
    IEnumerator flickMove;
    /// <summary>
    /// A glide lasts slideCount frames; slideCoef scales each glide step and panCoef scales the
    /// finger delta during a pan.
    /// </summary>
    int slideCount = 30;
    float slideCoef = 3f;
    float panCoef = 25f;

    GameObject[] newText;

    Text[] stageText;

    void Start()
    {
        myTouch = this.gameObject.GetComponent<MyTouch>();
        mapRectTran = map.GetComponent<RectTransform>();
        // These arrays share stage[]'s index, so marker i's position, NEW label and text are all
        // at i.
        stagePos = new Vector3[stage.Length];
        newText = new GameObject[stage.Length];
        stageText = new Text[stage.Length];

        for (int i = 0; i < stage.Length; i++)
        {
            stagePos[i] = stage[i].transform.localPosition;
            newText[i] = stage[i].transform.FindChild("NEW").gameObject;
            stageText[i] = stage[i].transform.FindChild("StageText").GetComponent<Text>();
        }

        if (SingletonMonoBehaviour<MySampleSoundManager>.Instance.BGMIndexInPlaying != SoundIndex.bgm00_title)
        {
            SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlayBGM(SoundIndex.bgm00_title, true);
        }

        // ChangeBySaveData relies on the arrays filled above and on the buttons already wired.
        OpenTheDoor();
        SetButtonAction();
        ChangeBySaveData();
    }

    void Update()
    {
        // No new pan or glide begins while the confirm panel is open.
        if (stageConfirmPanel.activeSelf)
        {
            return;
        }

        if (myTouch.isPanning)
        {
            MoveByPan();
        }
        else if (myTouch.isPanCompleted && !isFlickMove)
        {
            // The completed flag can last two frames; the glide started on the first is kept, so
            // that the next pan can stop it.
            flickMove = FlickMove(myTouch.panCompletedPos);
            StartCoroutine(flickMove);
        }
    }

    /// <summary>
    /// Same door sequence as the grid-style select: doors slide to minus and plus doorsPosX only
    /// after FromTitle, and the flag is reset either way.
    /// </summary>
    void OpenTheDoor()
    {
        if (MySavedataManager.title2StageselectFlag == 1)
        {
            SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.stageselect);
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].SetActive(true);
            }

            table0 = new Hashtable();
            table0.Add("x", - doorsPosX);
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

        MySavedataManager.title2StageselectFlag = 0;
    }

    /// <summary>
    /// Frame i adds velo * (1 - sin(pi/2 * (i+1) / slideCount)) * slideCoef, so the step shrinks to
    /// zero on the last frame. With slideCount 30, frame 0 moves about 2.84 * velo and frame 29
    /// moves nothing. isFlickMove keeps a second glide from starting, and MoveByPan clears it when
    /// it stops this one.
    /// </summary>
    IEnumerator FlickMove(Vector3 velo)
    {
        if (!isFlickMove)
        {
            isFlickMove = true;
            for (int i = 0; i < slideCount; i++)
            {
                mapRectTran.anchoredPosition3D += (velo - velo * Mathf.Sin(Mathf.PI / 2 * (i + 1) / slideCount)) * slideCoef;
                mapRectTran.anchoredPosition3D = MapPosCorrect(mapRectTran.anchoredPosition3D);
                yield return null;
            }
            isFlickMove = false;
        }
    }

    /// <summary>
    /// Half the gap between the map scaled by 1.5 and a view 1920 wide with the screen's aspect,
    /// made positive per axis. E.g. mapSize (3000, 2000) on a 1920x1080 screen gives (4500 - 1920)
    /// / 2 = 1290 and (3000 - 1080) / 2 = 960.
    /// </summary>
    Vector2 CalcMapRange()
    {
        Vector2 mapRange = (mapSize * 1.5f - new Vector2(1920f, 1920f * Screen.height / Screen.width)) / 2;

        return new Vector2(Mathf.Abs(mapRange.x), Mathf.Abs(mapRange.y));
    }

    void SetButtonAction()
    {
        for (int i = 0; i < stage.Length; i++)
        {
            Button button = stage[i].transform.FindChild("Button").GetComponent<Button>();
            // Each listener captures its own button and reads its label on click; the label must
            // have the 'StageN' form ShowStageConfirmPanel parses.
            button.onClick.AddListener(() =>
            {
                ShowStageConfirmPanel(button.transform.FindChild("Text").GetComponent<Text>().text);
            });
        }
    }

    void ChangeBySaveData()
    {
        // Before stage 1 is cleared, the party button is locked and the tutorial panel and its
        // guide start.
        if (MySavedataManager.stageClear1 == 0)
        {
            partyButton.interactable = false;
            tutorialPanel.SetActive(true);
            navi.Execute();
        }

        // lastStage becomes the index of the first marker whose stage record GetStageClearN(i + 1)
        // is 0; it stays 15 if none is. E.g. stages 1 and 2 cleared and 3 not gives lastStage = 2.
        int lastStage = 15;
        bool lastStageFlag = false;

        for (int i = 0; i < stage.Length; i++)
        {
            if (MySavedataManager.GetStageClearN(i + 1) == 0 && !lastStageFlag)
            {
                lastStageFlag = true;
                lastStage = i;
            }
        }

        for (int i = 0; i < stage.Length; i++)
        {
            // Markers before lastStage are styled as cleared, the one at lastStage as next, later
            // ones as locked; indexes 4, 9 and 14 use their own icon in each case. Only cleared
            // and next markers pulse.
            if (i < lastStage)
            {
                if (i == 4 || i == 9 || i == 14)
                {
                    stage[i].GetComponent<Image>().sprite = stageIcon[5];
                }
                else
                {
                    stage[i].GetComponent<Image>().sprite = stageIcon[2];
                    
                }
                StartCoroutine(StageFlush(stage[i].GetComponent<Image>()));
            }
            else if (i == lastStage)
            {
                if (i == 4 || i == 9 || i == 14)
                {
                    stage[i].GetComponent<Image>().sprite = stageIcon[3];
                }
                else
                {
                    stage[i].GetComponent<Image>().sprite = stageIcon[0];
                }

                StartCoroutine(StageFlush(stage[i].GetComponent<Image>()));
            }
            else
            {

                if (i == 4 || i == 9 || i == 14)
                {
                    stage[i].GetComponent<Image>().sprite = stageIcon[4];
                }
                else
                {
                    stage[i].GetComponent<Image>().sprite = stageIcon[1];
                }

                Transform buttonTran = stage[i].transform.FindChild("Button");
                buttonTran.GetComponent<Button>().interactable = false;

                // Locked markers keep their text colour but at half alpha.
                stageText[i].color = new Color(stageText[i].color.r, 
                                               stageText[i].color.g, 
                                               stageText[i].color.b,
                                               0.5f);

                // The button is disabled, yet pressing it still plays the cancel sound through the
                // existing PointerDown entry of its EventTrigger.
                EventTrigger et = buttonTran.GetComponent<EventTrigger>();
                EventTrigger.Entry entry = et.triggers.Find(e => e.eventID == EventTriggerType.PointerDown);
                entry.callback.AddListener((x) =>
                {
                    SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.cancel);
                });
            }
        }

        // With every stage cleared lastStage stays 15 and no NEW label is shown.
        if (lastStage != 15)
        {
            newText[lastStage].SetActive(true);
        }

        if (MySavedataManager.stageClear1 != 0)
        {
            // charaPosInMap is 1-based, hence the -1 when indexing stagePos.
            chara.transform.localPosition = stagePos[MySavedataManager.charaPosInMap - 1] + charaAdjust;        
        }
        else
        {
            chara.transform.localPosition = stagePos[MySavedataManager.charaPosInMap - 1] + Vector3.up * 10f;
        }
        // The map moves opposite to the character's scaled position, putting the character at the
        // parent's origin, then is clamped to the map range.
        map.transform.localPosition = - new Vector3(chara.transform.localPosition.x * map.transform.localScale.x
                                                    , chara.transform.localPosition.y * map.transform.localScale.y
                                                    , 0f);
        map.transform.localPosition = MapPosCorrect(map.transform.localPosition);
    }

    void MoveByPan()
    {
        if (isFlickMove)
        {
            // Stops the running glide, so only the pan moves the map.
            StopCoroutine(flickMove);
            isFlickMove = false;
        }

        // A delta equal to last frame's is not applied again; each unit of finger movement moves
        // the map panCoef (25) units.
        if (prePos != myTouch.pan.LocalDeltaPosition)
        {
            mapRectTran.anchoredPosition3D += new Vector3(myTouch.pan.LocalDeltaPosition.x * panCoef
                                                , myTouch.pan.LocalDeltaPosition.y * panCoef
                                                , 0f);
        }

        prePos = myTouch.pan.LocalDeltaPosition;

        mapRectTran.anchoredPosition3D = MapPosCorrect(mapRectTran.anchoredPosition3D);

    }

    /// <summary>
    /// Clamps x and y separately to plus or minus the CalcMapRange values; z passes through. E.g.
    /// with range x 1290, x = 1500 becomes 1290 and x = -50 stays.
    /// </summary>
    Vector3 MapPosCorrect(Vector3 pos)
    {
        Vector3 temp = pos;

        if (pos.x > CalcMapRange().x)
        {
            temp = new Vector3(CalcMapRange().x, temp.y, temp.z);
        }
        else if (pos.x < -CalcMapRange().x)
        {
            temp = new Vector3(-CalcMapRange().x, temp.y, temp.z);
        }

        if (pos.y > CalcMapRange().y)
        {
            temp = new Vector3(temp.x, CalcMapRange().y, temp.z);
        }
        else if (pos.y < -CalcMapRange().y)
        {
            temp = new Vector3( temp.x, -CalcMapRange().y, temp.z);
        }

        return temp;
    }

    /// <summary>
    /// Pulses for as long as the object lives: r, g and b move by 0.01 per frame between 0.8 and 1,
    /// turning at each bound, while scale grows by 0.005 per frame when brightening and shrinks
    /// when dimming. The turn is decided on r alone, and alpha stays 1.
    /// </summary>
    IEnumerator StageFlush(Image img)
    {
        float velo = 0.01f;
        float deltaVelo = velo;

        while (true)
        {
            if (img.color.r >= 1f)
            {
                deltaVelo = - velo;
            }
            else if (img.color.r <= 0.8f)
            {
                deltaVelo = velo;
            }

            img.color = new Color(img.color.r + deltaVelo, img.color.g + deltaVelo, img.color.b + deltaVelo, 1f);
            img.gameObject.transform.localScale += Vector3.one * 0.5f * deltaVelo;
            yield return null;
        }
    }

    public void ChangeTutorialText()
    {
        Text tutorialText = GameObject.Find("TextWindow/Text").GetComponent<Text>();
        // Acts only when the text's first five characters match this opening; Substring needs at
        // least five characters.
        string sentence = tutorialText.text.Substring(0, 5);

        if (sentence == "ここではス")
        {
            SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.waiwai);
            tutorialText.text = "\n\nをタップしてみてくだされ";
            stageImage.SetActive(true);
            nextButton.SetActive(false);
            hand1.SetActive(true);
        }
    }

    public void ShowStageConfirmPanel(string stageText)
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.showPopup);

        // During the tutorial the first hand is hidden and the guide moves back; further down the
        // second hand appears and undo is disabled.
        if (MySavedataManager.stageClear1 == 0)
        {
            hand1.SetActive(false);
            navi.MoveBack();
        }
        stageConfirmPanel.SetActive(true);
        string shortText = stageText.Replace("\n<size=40> </size>", string.Empty);
        // Same parsing as the labels: 'Stage3' plus suffix gives num = 3, used both for
        // Helper.stageExp and as the 1-based stage number.
        int num = int.Parse(shortText.Replace("Stage", string.Empty));
        titleText.text = "ステージ" + num + "ミッション";
        expText.text = "獲得経験値 " + Helper.stageExp[num];

        mission1Text.text = "ステージ" + num + "を\nクリア";

        // Stages whose number is a multiple of 5 get a different second mission text.
        mission2Text.text = (num % 5 == 0) ? "ボスを撃破" : "2分以内に\nクリア";

        mission3Text.text = "城HPを50%以上\n残してクリア";

        // The clear record is a bit set: bit 1 lights prize1, bit 2 prize2, bit 4 prize3. E.g. 3,
        // written by FromBattleWin, lights the first two and leaves the third gray.
        if ((MySavedataManager.GetStageClearN(num) & 1) != 0)
        {
            prize1.sprite = goldPrize;
        }
        else
        {
            prize1.sprite = grayPrize;
        }
        if ((MySavedataManager.GetStageClearN(num) & 2) != 0)
        {
            prize2.sprite = goldPrize;
        }
        else
        {
            prize2.sprite = grayPrize;
        }
        if ((MySavedataManager.GetStageClearN(num) & 4) != 0)
        {
            prize3.sprite = goldPrize;
        }
        else
        {
            prize3.sprite = grayPrize;
        }

        MySavedataManager.currentStage = num;

        if (MySavedataManager.stageClear1 == 0)
        {
            hand2.SetActive(true);
            undo.interactable = false;
        }

        if (MySavedataManager.stageClear1 != 0)
        {
            chara.transform.localPosition = stagePos[num - 1] + charaAdjust;
        }
        else
        {
            chara.transform.localPosition = stagePos[num - 1] + Vector3.up * 10f;
        }
        
        // Same centring as in ChangeBySaveData, but tweened in local space over 0.8 seconds;
        // charaPosInMap then stores num so the next visit starts here.
        Vector3 moveVec = - new Vector3(chara.transform.localPosition.x * map.transform.localScale.x
                                                            , chara.transform.localPosition.y * map.transform.localScale.y
                                                            , 0f);
               
        moveVec = MapPosCorrect(moveVec);

        Hashtable h = new Hashtable();
        h.Add("x", moveVec.x);
        h.Add("y", moveVec.y);
        h.Add("time", 0.8f);
        h.Add("islocal", true);
        h.Add("oncomplete", "CompleteHandler");
        iTween.MoveTo(map, h);

        MySavedataManager.charaPosInMap = num;
    }

    public void DestroyStageConfirmPanel()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.cancel);
        iTween.Stop(stageConfirmPanelPop.obj);
        stageConfirmPanel.SetActive(false);
    }

    public void PartyButtonManager()
    {
        // Does nothing while stage 1 is uncleared; ChangeBySaveData disables the button in that
        // case.
        if (MySavedataManager.stageClear1 > 0)
        {
            ss.Here2Party();
        }
    }

    public void DestroyNotReleasePanel()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE((int)MySamples.cancel);
        // Stops the iTween on the popup's animated object before the panel is hidden.
        iTween.Stop(notReleasePanelPop.obj);
        notReleasePanel.SetActive(false);
    }
}
