/*
 * Runs the lobby panel: a countdown to a timed reward box and a delayed drag hint, both driven
 * each frame from Update. SetRewardTime derives the remaining seconds from the saved timestamp and
 * the configured cooldown. Update counts that down and, once it passes zero, switches to the
 * finished state in which Click_Reward opens the reward screen. A value of exactly 0 serves as the
 * idle marker for both timers, so each update returns early once its timer has been clamped to 0.
 */
using UnityEngine;

public class cUI_Main_Lobby : cMonoBehaviourBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    [SerializeField]
    private cUI_Main _parent = null;

    [SerializeField]
    private GameObject _rewardFinishGameObject = null;
    [SerializeField]
    private GameObject _rewardWaitGameObject = null;
    [SerializeField]
    private UILabel _lbRewardTime = null;

    [SerializeField]
    private UILabel _lbRewardEffect = null;
    [SerializeField]
    private GameObject _dragItGameObject = null;
    [SerializeField]
    private TweenPosition _rewardTweenPosition = null;

    #region Variable
    /// <summary>
    /// Seconds left on the reward cooldown. 0 means the reward is ready and the countdown is idle;
    /// Click_Reward proceeds only at 0.
    /// </summary>
    private float _remainRewardTime = 0f;

    /// <summary>
    /// Seconds until the drag hint appears. It is set to 2 on each OpenUI and becomes 0 once the
    /// hint is shown.
    /// </summary>
    private float _dragItEnableTime = 0f;
    #endregion // Variable


    #region Virtual Function
    public void Create()
    {
    }

    #endregion // Virtual Function


    #region Funtion
    public void OpenUI()
    {
        SetActive(true);

        // Hidden on open; UpdateDragItEnableTime shows it about two seconds later.
        _dragItGameObject.SetActive(false);

        SetRewardTime();

        _dragItEnableTime = 2f;
    }

    public void CloseUI()
    {
        SetActive(false);
    }

    public void SetRewardTime()
    {
        long time = cUserInfoData.GetRewardTimeBinary();
        // The saved value is a DateTime in binary form, and elapsed time is measured against the
        // local current time.
        System.DateTime oldTime = System.DateTime.FromBinary(time);
        System.DateTime newTime = System.DateTime.Now;
        System.TimeSpan calcTime = newTime - oldTime;

        float roundSec = cExcelDataManager.GameLevelData.rewardBoxCooldownSec;
        // Can start negative when the cooldown already passed. For example, a 600 s cooldown with
        // 650 s elapsed gives -50, which the next update clamps to 0 and shows as finished.
        _remainRewardTime = roundSec - (float)calcTime.TotalSeconds;

        _rewardFinishGameObject.SetActive(false);
        // Always starts in the waiting state; only UpdateRewardTime switches it to finished.
        _rewardWaitGameObject.SetActive(true);
    }

    private void SetRewardTimeText(double inRemainTime)
    {
        if (_lbRewardTime == null)
        {
            return;
        }

        string retString = string.Empty;
        // Whole seconds are passed, so any fraction is dropped from the displayed time.
        cGameUtil.GetTimeToString_oms((int)inRemainTime, ref retString);
        _lbRewardTime.text = retString;
    }

    public void StartRewardEffect(int inGold)
    {
        if (_rewardTweenPosition == null)
        {
            return;
        }

        _lbRewardEffect.text = inGold.ToString();
        _rewardTweenPosition.gameObject.SetActive(true);
        _rewardTweenPosition.ResetToBeginning();
        _rewardTweenPosition.PlayForward();
    }

    public void FinishRewardEffect()
    {
        _rewardTweenPosition.gameObject.SetActive(false);
    }

    #region Update
    private void UpdateRewardTime()
    {
        if (_remainRewardTime == 0f)
        {
            return;
        }

        _remainRewardTime -= Time.deltaTime;
        if (_remainRewardTime < 0f)
        {
            _remainRewardTime = 0f;
            SetRewardTimeText(_remainRewardTime);

            // Replaces the zero-time text written just above.
            _lbRewardTime.text = "TOUCH !";

            _rewardFinishGameObject.SetActive(true);
            _rewardWaitGameObject.SetActive(false);
        }
        else
        {
            SetRewardTimeText(_remainRewardTime);
        }
    }

    private void UpdateDragItEnableTime()
    {
        if (_dragItEnableTime == 0)
        {
            return;
        }

        _dragItEnableTime -= Time.deltaTime;
        if(_dragItEnableTime < 0f)
        {
            _dragItGameObject.SetActive(true);
            _dragItEnableTime = 0f;
        }
    }

    private void Update()
    {
        UpdateRewardTime();
        UpdateDragItEnableTime();
    }
    #endregion // Update

    #region UI Btn Event
    public void Click_Reward()
    {
        AudioController.Play("SFX_UI_Button_Common");

        // While still counting, the tap plays its sound but does nothing else.
        if (_remainRewardTime != 0f)
        {
            return;
        }

        cUIManager_Game.Instance.OpenUI(eUIKey.TIME_REWARD);
    }

    public void Click_Country()
    {
        AudioController.Play("SFX_UI_Button_Common");

        // Rankings open only while the main state machine is in the lobby state.
        if (cMainManager.Instance.GetCurStateKey() != eMAIN_STATE.LOBBY)
        {
            return;
        }

        cGameManager.Instance.OpenRanking(false);
    }
    #endregion // UI Btn Event
    #endregion // Function


    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
