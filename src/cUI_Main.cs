/*
 * Drives the main screen by switching among three child panels (lobby, in-game and result), which
 * it creates in OnCreate and opens or closes as play moves between phases. It also owns the gold
 * and best-score labels, the country flag and the screenshot-share flow. OnCreate must run before
 * the other methods: it builds the StringBuilder that SetBestScoreText reuses and records the
 * flag's starting position, which the open methods move relative to. Children call back through
 * their _parent reference into PlayBestScoreEffect, IsShareProgress and ShareScreenShot. Each
 * button handler plays the common click sound, opens a screen or link, and reports one or two
 * analytics events.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class cUI_Main : cUIBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    [SerializeField]
    private TweenPosition _menuButtonsTween = null;

    [SerializeField]
    private cUI_Main_Lobby _lobbyUI = null;
    public cUI_Main_Lobby LobbyUI { get { return _lobbyUI; } }

    [SerializeField]
    private cUI_Main_InGame _inGameUI = null;
    public cUI_Main_InGame InGameUI { get { return _inGameUI; } }

    [SerializeField]
    private cUI_Main_Result _resultUI = null;
    public cUI_Main_Result ResultUI { get { return _resultUI; } }

    [Space(10f)]
    [SerializeField]
    private UILabel _goldLabel = null;
    [SerializeField]
    private UILabel _bestScoreLabel = null;
    [SerializeField]
    private cCommonEffect _bestScoreEffect = null;
    [SerializeField]
    private Transform _countryTransform = null;
    [SerializeField]
    private UI2DSprite _countryStrite = null;

    #region Variable
    /// <summary>
    /// Captured once in OnCreate. OpenMainUI restores it and OpenInGameUI offsets from it, so
    /// repeated phase switches never accumulate drift.
    /// </summary>
    Vector3 _countryOriginPosition = Vector3.zero;

    private StringBuilder _stringBuilder = null;
    private eMAIN_UI_TYPE _curMainUIType;
    /// <summary>
    /// Set true when a capture starts and cleared only after the share callback returns. Callers
    /// check IsShareProgress so a second capture is not started meanwhile.
    /// </summary>
    private bool _isShareProgress = false;

    /// <summary>
    /// Last flag ID that SetCountrySprite actually applied. It stays unchanged when a call is
    /// skipped or the sprite lookup fails.
    /// </summary>
    private int _flagID = 0;
    #endregion // Variable


    #region Virtual Function
    public override void OnCreate()
    {
        base.OnCreate();
        _uiKey = eUIKey.MAIN;

        if (_stringBuilder == null)
        {
            _stringBuilder = new StringBuilder();
        }

        // Children are created before any of their OpenUI calls. The in-game and result panels
        // cache their original colors in Create, and their open paths later restore those colors.
        _lobbyUI.Create();
        _inGameUI.Create();
        _resultUI.Create();

        _countryOriginPosition = _countryTransform.localPosition;

        _flagID = 0;
    }

    public override void OnInit()
    {
        base.OnInit();

        // Reverse returns the menu-buttons tween toward its start state, which is used outside
        // gameplay. OpenInGameUI plays it forward.
        _menuButtonsTween.PlayReverse();

        SetGoldText(cUserInfoData.GetGold());
        SetBestScoreText(cUserInfoData.GetBestScore());

        _bestScoreEffect.SetActive(false);

        _isShareProgress = false;
    }
    #endregion // Virtual Function


    #region Function
    public void OpenMainUI()
    {
        _curMainUIType = eMAIN_UI_TYPE.MAIN;

        _lobbyUI.OpenUI();
        _inGameUI.CloseUI();
        _resultUI.CloseUI();

        _countryTransform.gameObject.SetActive(true);
        // Reset to the cached origin because OpenInGameUI raised the flag and OpenResultUI hid it.
        _countryTransform.localPosition = _countryOriginPosition;
        SetCountrySprite(cUserInfoData.GetFlagID());
    }

    public void OpenInGameUI()
    {
        _curMainUIType = eMAIN_UI_TYPE.INGAME;

        _lobbyUI.CloseUI();
        _inGameUI.OpenUI();
        _menuButtonsTween.PlayForward();

        // Raised 100 local units during play. The offset never stacks because it is always
        // computed from the cached origin.
        _countryTransform.localPosition = _countryOriginPosition + Vector3.up * 100f;
    }

    public void OpenResultUI()
    {
        _curMainUIType = eMAIN_UI_TYPE.RESULT;

        // Only the in-game panel is closed here. OpenMainUI closes both the result and in-game
        // panels when returning to the lobby.
        _resultUI.OpenUI();
        _inGameUI.CloseUI();
        _menuButtonsTween.PlayReverse();

        _countryTransform.gameObject.SetActive(false);
    }

    public eMAIN_UI_TYPE GetMainUIType()
    {
        return _curMainUIType;
    }

    public void SetGoldText(int inGold)
    {
        if (_goldLabel == null)
        {
            return;
        }

        _goldLabel.text = inGold.ToString();
    }

    public void SetBestScoreText(int inBestScore)
    {
        if (_bestScoreLabel == null)
        {
            return;
        }

        // Clearing Length reuses the builder's buffer; for example, 120 gives "BEST : 120". The
        // builder is null until OnCreate has run.
        _stringBuilder.Length = 0;
        _stringBuilder.Append("BEST : ");
        _stringBuilder.Append(inBestScore);

        _bestScoreLabel.text = _stringBuilder.ToString();
    }

    public void PlayBestScoreEffect(Vector3 inPosition)
    {
        if (_bestScoreEffect == null)
        {
            return;
        }

        _bestScoreEffect.SetActive(true);
        // The position is in the effect's local space; the result panel passes its best marker's
        // local position.
        _bestScoreEffect.SetLocalPosition(inPosition);
        _bestScoreEffect.Play(1f);
    }

    public void SetCountrySprite(int inFlagID)
    {
        if(_countryStrite == null)
        {
            return;
        }

        // An ID of 0 leaves the current sprite in place without any data lookup.
        if(inFlagID == 0)
        {
            return;
        }

        cFlagData data = cExcelDataManager.GetFlagData(inFlagID);
        Sprite sprite = cSpriteResourceManager.Instance.GetSprite(data.flagResourceFile);
        // If no sprite is loaded for the flag resource, both the previous sprite and _flagID are
        // kept.
        if(sprite == null)
        {
            return;
        }

        _countryStrite.sprite2D = sprite;
        _flagID = inFlagID;
    }

    #region UI Btn Event
    public void Click_Shop()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.OpenUI(eUIKey.BALL_SKIN_SHOP);

        cCustomEventManager.Instance.GameResult_Ball();
    }

    public void Click_Ranking()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cGameManager.Instance.OpenRanking(false);

        cCustomEventManager.Instance.Option_Ranking();
        cCustomEventManager.Instance.GameResult_Rank();
    }

    public void Click_Appstore()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dradaro.colorsoccer");
        
        cCustomEventManager.Instance.Option_Rate();
        cCustomEventManager.Instance.GameResult_Rating();
    }

    public void Click_Facebook()
    {
        AudioController.Play("SFX_UI_Button_Common");
        Application.OpenURL(cUrlDefine.FACEBOOK);

        cCustomEventManager.Instance.Option_Facebook();
        cCustomEventManager.Instance.GameResult_Facebook();
    }

    public void Click_Cheer()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.OpenUI(eUIKey.CHEER);

        cCustomEventManager.Instance.Option_Support();
        cCustomEventManager.Instance.GameResult_Support();
    }

    public void Click_Setting()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.OpenUI(eUIKey.OPTION);

        cCustomEventManager.Instance.GameResult_Setting();
    }

    public void ShareScreenShot(string inShareMessage)
    {
        // Set before the coroutine starts, so a second tap in the same frame already sees the
        // flag.
        _isShareProgress = true;
        StartCoroutine(MakeScreenShotTexture(SendShare, inShareMessage));
    }
    #endregion // UI Btn Event
    #endregion // Function


    #region Share
    IEnumerator MakeScreenShotTexture(System.Action<Texture2D, string> inCompleteCallback, string inMessage)
    {
        // The screen is read only after this frame's rendering has finished, so the capture holds
        // the complete image.
        yield return new WaitForEndOfFrame();
        // RGB24 without mipmaps, sized to the current screen; for example, 1080x1920 holds
        // 1080*1920*3 bytes.
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        cUnityUtil.GetScreenShotToTexture(ref screenTexture);

        // One more frame passes between the capture and the callback.
        yield return null;

        if (inCompleteCallback != null)
        {
            inCompleteCallback(screenTexture, inMessage);
        }

        // The flag is cleared and the texture freed right after the callback returns, so the
        // callback must finish using the texture before returning.
        _isShareProgress = false;
        DestroyObject(screenTexture);
    }

    private void SendShare(Texture2D inTexture, string inShareMessage)
    {
        // Hands the captured texture and the message to the NatShare plugin's share call.
        NatShareU.NatShare.Share(inTexture, inShareMessage);
    }

    public bool IsShareProgress()
    {
        return _isShareProgress;
    }
    #endregion


    public override void OnRemove()
    {
        base.OnRemove();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the builder and the flag sprite reference as this object is destroyed.
        _stringBuilder = null;

        if (_countryStrite != null)
        {
            _countryStrite.sprite2D = null;
        }
    }
}
