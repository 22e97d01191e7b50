/*
 * Toggles mute from a UI button: the saved MySavedataManager.IsMute value picks the button's
 * sprite and label, and each press flips it, mirrors it into SoundManager.IsMute and
 * MySoundManager.doesPlayerSetMute, then calls SetVolumeMute to apply it. Start must find the
 * Image and child Text before BeOn or BeOff run.
 */
using UnityEngine;
using UnityEngine.UI;
using Garvevik;

public class SoundButtonController : MonoBehaviour
{
    Image image;
    Text text;
    public Sprite onImage;
    public Sprite offImage;

    void Start()
    {
        image = this.gameObject.GetComponent<Image>();
        text = this.transform.FindChild("Text").GetComponent<Text>();

        InitializeButton();
    }

    public void ButtonChange()
    {
        SingletonMonoBehaviour<MySampleSoundManager>.Instance.PlaySE(SoundIndex.se00_button_yes);

        // Muting writes the raw value 1; here and in InitializeButton any value other than
        // Mute.OFF counts as muted.
        if (MySavedataManager.IsMute == MySavedataManager.Mute.OFF)
        {
            BeOff();
            SoundManager.IsMute = true;
            MySavedataManager.IsMute = 1;
        }
        else
        {
            BeOn();
            SoundManager.IsMute = false;
            MySavedataManager.IsMute = MySavedataManager.Mute.OFF;
        }

        SingletonMonoBehaviour<SoundManager>.Instance.SetVolumeMute();
    }

    private void InitializeButton()
    {
        if (MySavedataManager.IsMute == MySavedataManager.Mute.OFF)
        {
            BeOn();
        }
        else
        {
            BeOff();
        }

        SingletonMonoBehaviour<SoundManager>.Instance.SetVolumeMute();
    }

    private void BeOff()
    {
        image.sprite = offImage;
        text.text = "サウンド:OFF";

        MySoundManager.doesPlayerSetMute = true;
    }

    private void BeOn()
    {
        image.sprite = onImage;
        text.text = "サウンド:ON";

        MySoundManager.doesPlayerSetMute = false;
    }
}
