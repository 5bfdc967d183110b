/*
 * Handles the options popup: music and sound-effect toggles, outbound links, a share action and a
 * back button. Each toggle reads the saved volume, flips it between 0 and 1, passes it to the
 * sound manager, and redraws its on/off icons and label from the new value. OnInit redraws both
 * toggles from the saved values whenever the popup is initialized. Every button plays the common
 * click sound before its action.
 */
using DEFINE;
using UnityEngine;

public class cUI_Option : cUIBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    [SerializeField]
    private UILabel _lbTitle = null;

    [SerializeField]
    private UILabel _lbBGM = null;

    [SerializeField]
    private UILabel _lbSound = null;

    [SerializeField]
    public GameObject _soundOnGameObject = null;

    [SerializeField]
    public GameObject _soundOffGameObject = null;

    [SerializeField]
    public GameObject _bgmOnGameObject = null;

    [SerializeField]
    public GameObject _bgmOffGameObject = null;



    #region Virtual Function
    public override void OnCreate()
    {
        base.OnCreate();
        _uiKey = eUIKey.OPTION;
        _popupType = eUI_POPUP_TYPE.SUB;
    }

    public override void OnInit()
    {
        base.OnInit();
        SetBGMText(cUserInfoData.GetSoundBGM());
        SetSoundText(cUserInfoData.GetSoundSFX());
    }
    #endregion // Virtual Function


    #region Function
    #region Setting
    private void SetToggleBGM()
    {
        float volume = cUserInfoData.GetSoundBGM();

        // Any nonzero volume turns off, and only exactly 0 turns on, always to full volume 1. For
        // example, 0.5 becomes 0, and 0 then becomes 1.
        if (volume == 0f)
        {
            volume = 1f;
        }
        else
        {
            volume = 0f;
        }

        cSoundManager.Instance.SetVolumeBGM(volume);
        // The label is redrawn from the value just computed, not re-read from saved data.
        SetBGMText(volume);
    }


    private void SetBGMText(float inSoundBGM)
    {
        if (_lbBGM == null)
        {
            return;
        }

        // Exactly 0 counts as off; any other value shows the on icon and label.
        if (inSoundBGM == 0f)
        {
            _bgmOnGameObject.SetActive(false);
            _bgmOffGameObject.SetActive(true);
            _lbBGM.text = "BGM OFF";
        }
        else
        {
            _bgmOnGameObject.SetActive(true);
            _bgmOffGameObject.SetActive(false);
            _lbBGM.text = "BGM ON";
        }
    }

    private void SetToggleSound()
    {
        float volume = cUserInfoData.GetSoundSFX();

        // Same flip rule as the music toggle: 0 becomes 1, and anything else becomes 0.
        if (volume == 0f)
        {
            volume = 1f;
        }
        else
        {
            volume = 0f;
        }

        cSoundManager.Instance.SetVolumeSFX(volume);
        SetSoundText(volume);
    }

    private void SetSoundText(float inSoundSFX)
    {
        if (_lbSound == null)
        {
            return;
        }

        // Exactly 0 shows the off state; every other value shows on.
        if (inSoundSFX == 0f)
        {
            _soundOnGameObject.SetActive(false);
            _soundOffGameObject.SetActive(true);
            _lbSound.text = "SOUND OFF";
        }
        else
        {
            _soundOnGameObject.SetActive(true);
            _soundOffGameObject.SetActive(false);
            _lbSound.text = "SOUND ON";
        }
    }
    #endregion

    #region UI Btn Event
    public void BGMClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        SetToggleBGM();
    }

    public void SoundClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        SetToggleSound();
    }

    public void FacebookClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL(cUrlDefine.FACEBOOK);

        cCustomEventManager.Instance.Option_Facebook();
        cCustomEventManager.Instance.Facebook_Button();
    }

    public void YoutubeClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL(cUrlDefine.YOUTUBE);

        cCustomEventManager.Instance.Option_Youtube();
        cCustomEventManager.Instance.Youtube_Button();
    }

    public void RateUsClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dradaro.colorsoccer");

        cCustomEventManager.Instance.Option_Rate();
    }

    public void ShareClick()
    {
        AudioController.Play("SFX_UI_Button_Common");

        cUI_Main ui = cUIManager_Game.Instance.GetUI<cUI_Main>(eUIKey.MAIN);
        // The share flag lives on the main UI, so this guard also covers captures started from the
        // result panel.
        if (ui.IsShareProgress())
        {
            return;
        }

        // The popup is closed before the share starts; the capture itself waits for the end of a
        // frame inside the main UI's coroutine.
        cUIManager_Game.Instance.CloseUI(eUIKey.OPTION);
        ui.ShareScreenShot("Option Share !!!");

        cCustomEventManager.Instance.Option_Share();
    }

    public void PrivacyPolicyClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL(cUrlDefine.PRIVACY_POLICY);
    }

    public void BackClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.CloseUI(eUIKey.OPTION);
    }
    #endregion // UI Btn Event
    #endregion // Function


    public override void OnRemove()
    {
        base.OnRemove();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
