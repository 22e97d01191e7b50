/*
 * Shows post-battle notices one at a time. A castle level-up panel comes first if the game
 * controller flagged one, then one panel per newly unlocked unit, and each press of the next
 * button advances through OnClick. Enable first promotes units whose unlock stage has been cleared
 * and registers their achievements, then shows the first notice. Next marks each announced unit so
 * it is not announced again. When nothing is left, it hides the panels and the button.
 */
using UnityEngine;
using System.Collections;

public class UnitUnlocker : MonoBehaviour {
    public GameObject levelUpPanel;
    public UnityEngine.UI.Text levelUpText;
    public GameObject infoPanel;
    public UnityEngine.UI.Image unitIcon;
    public UnityEngine.UI.Text infoText;
    public GameObject nextButton;
    public float breakInTime = 0.7f;
    
    private Vector2 fromPosition;
    private Vector3 toPosition;
    private bool firstTime;

    void Awake()
    {
        Helper.unitUnlocker = this;
        firstTime = true;
    }
    
    public void Enable()
    {
        nextButton.SetActive(true);
        if(firstTime)
        {
            firstTime = false;
            fromPosition = Vector2.zero;
            // Computed once on the first Enable: the start point sits half of this rect's height
            // plus half of the info panel's height below the anchor. The info panel's current
            // world position becomes the shared destination for both panels.
            fromPosition.y = (GetComponent<RectTransform>().rect.height +
                              infoPanel.GetComponent<RectTransform>().rect.height) / -2f;
            toPosition = infoPanel.transform.position;
        }

        for(int i = 0; i < Helper.unitName.Length; ++i)
        {
            // Release flag 0 is locked, 1 unlocked but not yet announced, 2 announced; units with
            // unlockStage 0 or less are never promoted here.
            if(MySavedataManager.GetUnitReleaseFlagN(i + 1) == 0 && Helper.unlockStage[i] > 0 && MySavedataManager.GetStageClearN(Helper.unlockStage[i]) > 0)
            {
                MySavedataManager.SetUnitReleaseFlagN(i + 1, 1);
            }
            if(MySavedataManager.GetUnitReleaseFlagN(i + 1) != 0 && Helper.unitAchievementIndex[i] > 0)
            {
                LeaderBoardRankingManager.AchievementRegister(Helper.unitAchievementIndex[i]);
            }
        }

        OnClick();
    }
    
    public void OnClick()
    {
        StartCoroutine(Next());
    }
    
    private IEnumerator Next()
    {
        // Stops running slide-ins so a fast click does not leave an older tween moving a panel.
        iTween.Stop(levelUpPanel);
        iTween.Stop(infoPanel);
        yield return null;
        
        bool nothingUnlocked = true;
        if(Helper.gameController.castleLevelUp)
        {
            nothingUnlocked = false;
            Helper.gameController.castleLevelUp = false;
            // Shows the previous level and castle HP next to the current ones, read from
            // castleMaxHP at Level - 1 and Level.
            levelUpText.text = "城Lv\u3000\u3000" + (Helper.Level - 1) + " → " + Helper.Level + "\u3000\n"
                              + "城HP\u3000" + Helper.castleMaxHP[Helper.Level - 1] + " → " + Helper.castleMaxHP[Helper.Level];
            Popup(levelUpPanel);
        }
        else
        {
            levelUpPanel.SetActive(false);
        }
        
        // The loop stops at the first unit with flag 1, so each click announces at most one unit,
        // and a pending level-up takes that click instead.
        for(int i = 0; nothingUnlocked && i < Helper.unitName.Length; ++i)
        {
            if(MySavedataManager.GetUnitReleaseFlagN(i + 1) == 1)
            {
                nothingUnlocked = false;
                MySavedataManager.SetUnitReleaseFlagN(i + 1, 2);
                Helper.menuController.NewText.SetActive(true);
                unitIcon.sprite = Resources.LoadAll<Sprite>(Helper.unitName[i] + "_icon")[0];
                infoText.text = Helper.unitDisplayName[i] + "が使えるようになりました！";
                Popup(infoPanel);
            }
        }
        if(nothingUnlocked)
        {
            infoPanel.SetActive(false);
            nextButton.SetActive(false);
        }
    }
    
    private void Popup(GameObject panel)
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se02_popup);
        panel.SetActive(true);
        // Every popup restarts from fromPosition and slides to toPosition over breakInTime
        // seconds.
        panel.GetComponent<RectTransform>().anchoredPosition = fromPosition;
        iTween.MoveTo(panel, toPosition, breakInTime);
    }
}
