/*
 * Loads scenes from UI buttons: most methods play a sound effect, sometimes fade the music, update
 * static fields on MySavedataManager and then ask FadeManager to load a named scene with a
 * 0.5-second fade. Several methods end by calling another (FromOpening, FromBattleWin and
 * FromBattleLose call Here2StageSelect0, and FromStageSelect2Opening calls Here2Opening), so those
 * share its sound and load. FromTitle instead loads through Application.LoadLevel directly.
 */
using UnityEngine;

public class SceanSwitch : MonoBehaviour
{

    public void Here2Menu()
    {
        FadeManager.Instance.LoadLevel("Menu", 0.5f, true);
    }

    public void Here2Title()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se01_button_no);

        FadeManager.Instance.LoadLevel("Title", 0.5f, false);
    }

    public void Here2Option()
    {
        FadeManager.Instance.LoadLevel("Option", 0.5f, true);
    }

    public void Here2StageSelectFromParty()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se01_button_no);

        FadeManager.Instance.LoadLevel("StageSelect0", 0.5f, true);
    }

    public void Here2StageSelect0()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se00_button_yes);

        FadeManager.Instance.LoadLevel("StageSelect0", 0.5f, true);
    }

    public void Here2Battle()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se00_button_yes);

        // Fades the music to silence over one second before the battle scene loads, while the
        // 0.5-second screen fade runs.
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.FadeBGMTo(0.0f, 1.0f);

        FadeManager.Instance.LoadLevel("Battle", 0.5f, false);
    }

    public void Here2Opening()
    {
        FadeManager.Instance.LoadLevel("Opening", 0.5f, false);
    }

    public void Here2Party()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se00_button_yes);

        FadeManager.Instance.LoadLevel("Party0", 0.5f, true);
    }

    public void FromStageSelect2Opening()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se00_button_yes);
        // Uses a two-second music fade, twice the one used before Battle.
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.FadeBGMTo(0.0f, 2.0f);

        Here2Opening();
    }

    public void FromTitle()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.jingle03_gamestart);
        // Set to 1 so the stage-select scene's OpenTheDoor plays the door animation; OpenTheDoor
        // resets it to 0 after reading it.
        MySavedataManager.title2StageselectFlag = 1;
        Application.LoadLevel("StageSelect0");
    }

    public void FromOpening()
    {
        // Only moves the flag from 0 to 1; a higher value is left untouched.
        if (MySavedataManager.tutorialFlag == 0)
        {
            MySavedataManager.tutorialFlag = 1;
        }

        Here2StageSelect0();
    }

    public void FromBattleWin()
    {
        int currentStage = MySavedataManager.currentStage;

        // A first clear is stored as 3, which sets bits 1 and 2; the map confirm panel reads those
        // bits to light its first two prizes. A nonzero record is kept.
        if (MySavedataManager.GetStageClearN(currentStage) == 0)
        {
            MySavedataManager.SetStageClearN(currentStage, 3);
        }

        // Cleared after a win and after a loss; the select screen sets it again when a stage is
        // chosen.
        MySavedataManager.currentStage = 0;
        Here2StageSelect0();
    }

    public void FromBattleLose()
    {
        MySavedataManager.currentStage = 0;
        Here2StageSelect0();
    }

    public void PartyDecision2StageSelect0()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se00_button_yes);

        // Finds the party manager by object name in the loaded scene, then copies one partyList
        // entry per startingMemPanel slot into the save data.
        PartyManager pm = GameObject.Find("PartyManager").GetComponent<PartyManager>();

        for (int i = 0; i < pm.startingMemPanel.Length; i++)
        {
            MySavedataManager.SetpartyListN(i, pm.partyList[i]);
        }

        FadeManager.Instance.LoadLevel("StageSelect0", 0.5f, true);
    }
}
