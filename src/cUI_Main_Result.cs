/*
 * Fills the post-game result panel. On open it shows the round's score, awards one tenth of it as
 * gold, records and reports a new best score, requests an interstitial ad and logs end-of-game
 * analytics. Its buttons return to the lobby, share a screenshot through the parent main UI, or
 * offer a rewarded ad that grants the same gold again. The ads button and the earned label's color
 * are reset on every open, so one round's reward state does not carry into the next.
 */
using UnityEngine;

public class cUI_Main_Result : cMonoBehaviourBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    [SerializeField]
    private cUI_Main _parent = null;

    [SerializeField]
    private UISprite _resultBestSprite = null;
    [SerializeField]
    private UILabel _resultScoreLabel = null;
    [SerializeField]
    private UILabel _resultEarnedLabel = null;

    [SerializeField]
    private GameObject _AdsBtnObject = null;

    #region Variable
    /// <summary>
    /// This round's gold, kept so the rewarded-ad callback can grant the same amount again.
    /// </summary>
    private int _earnedGold = 0;
    private bool _isRewardAds = false;

    /// <summary>
    /// Cached in Create and restored on each open, undoing the tint applied after a rewarded ad.
    /// </summary>
    private Color _earnedLabelOriginColor = Color.black;
    #endregion // Variable


    #region Virtual Function
    public void Create()
    {
        _earnedLabelOriginColor = _resultEarnedLabel.color;
    }
    #endregion // Virtual Function


    #region Function
    public void OpenUI()
    {
        SetActive(true);

        _AdsBtnObject.SetActive(true);
        _resultEarnedLabel.color = _earnedLabelOriginColor;

        int score = cInGameInfoData.GetScore();
        SetResultScoreText(score);

        // score / 10 is integer division before Floor, so 57 gives 5 gold and any score under 10
        // gives 0.
        _earnedGold = (int)Mathf.Floor(score / 10);
        cGameManager.Instance.AddGold(_earnedGold);
        SetEarnedText(_earnedGold);

        int bestScore = cUserInfoData.GetBestScore();
        // Only a strictly higher score counts; a tie keeps the old best and hides the marker.
        if (score > bestScore)
        {
            bestScore = score;
            cUserInfoData.SetBestScore(bestScore);
            // The new best is stored in memory, saved under the best-score key with AES-256
            // protection, and then sent to the ranking server.
            cSaveDataManager.Instance.SaveData(cSaveDataKey.BEST_SCORE, bestScore, eSECURITY_TYPE.AES_256);

            _resultBestSprite.gameObject.SetActive(true);
            // The parent's effect is placed at the best marker's local position.
            _parent.PlayBestScoreEffect(_resultBestSprite.transform.localPosition);

            cWebPacketHandler.Instance.Req_SetRanking(bestScore, null);
        }
        else
        {
            _resultBestSprite.gameObject.SetActive(false);
        }

        _isRewardAds = false;

        // The interstitial is requested after gold and the best score have been handled.
        cGameManager.Instance.ExcuteAdsInterstitial();

        cCustomEventManager.Instance.GamePlay_PlayScore(score);
        cCustomEventManager.Instance.GamePlay_PlayBestScore(bestScore);
        cCustomEventManager.Instance.Gold_EarnGamePlay(_earnedGold);
        cCustomEventManager.Instance.Game_End();
    }

    public void CloseUI()
    {
        SetActive(false);
    }

    private void SetResultScoreText(int inScore)
    {
        if (_resultScoreLabel == null)
        {
            return;
        }

        _resultScoreLabel.text = inScore.ToString();
    }

    private void SetEarnedText(int inGold)
    {
        if (_resultEarnedLabel == null)
        {
            return;
        }

        _resultEarnedLabel.text = inGold.ToString();
    }

    #region UI Btn Event
    public void Click_Home()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cGameManager.Instance.ChangeState(eGAME_STATE.NONE, null);
        cMainManager.Instance.ChangeState(eMAIN_STATE.LOBBY, null);

        cCustomEventManager.Instance.GamePlay_Restart();
        cCustomEventManager.Instance.GameResult_Restart();
    }

    public void Click_Share()
    {
        AudioController.Play("SFX_UI_Button_Common");

        // Taps are ignored while a screenshot share is still running.
        if (_parent.IsShareProgress())
        {
            return;
        }

        _parent.ShareScreenShot("Result Share !!!");
        cCustomEventManager.Instance.GameResult_Share();
    }

    public void Click_Ads()
    {
        AudioController.Play("SFX_UI_Button_Common");

        if (_isRewardAds)
        {
            return;
        }

        cUIManager_Game.Instance.OpenUI(eUIKey.INDICATOR);
        cAdsManager.Instance.RequestReward(eADS_REWARD_VIDEO_TYPE.GAME_RESULT, AdsRewardCallback);
    }

    private void AdsRewardCallback(bool inIsResult)
    {
        // The indicator opened in Click_Ads is closed whether or not the ad succeeded.
        cUIManager_Game.Instance.CloseUI(eUIKey.INDICATOR);

        if (inIsResult == true)
        {
            cGameManager.Instance.AddGold(_earnedGold);
            // Adds the round's gold a second time and shows the doubled total; for example, 5
            // earned becomes 10 shown.
            SetEarnedText(_earnedGold * 2);
            // The tint and the hidden ads button mark the reward as claimed until the panel is
            // opened again.
            _resultEarnedLabel.color = cUnityUtil.ConvertColor(46f, 244f, 0f, 255f);
            _AdsBtnObject.SetActive(false);
        }
        else
        {
            cUI_CommonPopup commonPopup = cUIManager_Game.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
            commonPopup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "Not able to watch ad at this time.\nPlease try again later!", null, null);
        }
    }
    #endregion // UI Btn Event
    #endregion // Function


    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
