using System;
using UnityEngine;

/// <summary>
/// Gameplay: kicks from drags, the score, combo, waves and the timer, gold and the ranking.
/// </summary>
public class cGameManager : cSingleton<cGameManager>
{
    private const float CAMERA_SHAKE_AMOUNT = 0.1f;

    private cGameStateMachine _stateMachine = null;
    private bool _isInputStart = false;

    public cGameManager()
    {
        _stateMachine = new cGameStateMachine(this);
        _stateMachine.ChangeState((int)eGAME_STATE.NONE);
    }

    public void ChangeState(eGAME_STATE inState, Action inEndEventCallback = null)
    {
        _stateMachine.ChangeState((int)inState, inEndEventCallback);
    }

    public eGAME_STATE GetCurStateKey()
    {
        return (eGAME_STATE)_stateMachine.GetCurStateKey();
    }

    public void Update()
    {
        _stateMachine.Update();
    }

    public cUI_Main GetMainUI()
    {
        return cUIManager_Game.Instance.GetUI<cUI_Main>(eUIKey.MAIN);
    }

    #region Input
    public void SetInputStart(bool inIsInputStart)
    {
        _isInputStart = inIsInputStart;
    }

    /// <summary>
    /// A drag of at least inputSize from where the touch began is a kick; one kick a touch.
    /// </summary>
    public void InputProcess(Vector3 inStartPosition, Vector3 inCurPosition)
    {
        if (_isInputStart == false) return;
        if (Vector3.Distance(inStartPosition, inCurPosition) < cExcelDataManager.GameLevelData.inputSize) return;

        _isInputStart = false;

        if (cMainManager.Instance.GetCurStateKey() == eMAIN_STATE.LOBBY)
        {
            cMainManager.Instance.ChangeState(eMAIN_STATE.INGAME);
        }
        else if (GetCurStateKey() == eGAME_STATE.PLAY)
        {
            ((cGameState_Play)_stateMachine.GetCurState()).Goal();
        }
    }
    #endregion

    public void ShakeCamera()
    {
        cCameraShake tempCameraShake = UnityEngine.Object.FindObjectOfType<cCameraShake>();
        if (tempCameraShake != null) tempCameraShake.StartCameraShake(CAMERA_SHAKE_AMOUNT);
    }

    public void AddGold(int inGold)
    {
        int tempGold = cUserInfoData.GetGold() + inGold;
        cUserInfoData.SetGold(tempGold);
        cSaveDataManager.Instance.SaveData(cSaveDataKey.GOLD, tempGold, eSECURITY_TYPE.AES_256);
        GetMainUI().SetGoldText(tempGold);
    }

    public void ExcuteAdsInterstitial()
    {
        cAdsManager.Instance.ShowInterstitial();
    }

    /// <summary>
    /// Without a saved flag the country picker opens; else the server's ranking.
    /// </summary>
    public void OpenRanking(bool inIsRefresh)
    {
        if (cUserInfoData.GetFlagID() == 0)
        {
            cUIManager_Game.Instance.OpenUI(eUIKey.COUNTRY);
            return;
        }

        cWebPacketHandler.Instance.Req_GetRanking(delegate(bool inIsResult, cPacketResGetRanking inResData)
        {
            if (inIsResult == true && inResData.header.resultCode == 1)
            {
                cUIManager_Game.Instance.OpenUI<cUI_Ranking>(eUIKey.RANKING).InitRankingInfoData(inResData);
            }
            else
            {
                cUI_CommonPopup tempPopup = cUIManager_Game.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
                tempPopup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "Cannot connect to server.\n Please try again later.");
            }
        });
    }
}

public class cGameStateMachine : cStateMachine<cGameManager>
{
    public cGameStateMachine(cGameManager inParent) : base(inParent)
    {
        _stateArray = new cState<cGameManager>[]
        {
            new cGameState_None(inParent),
            new cGameState_Play(inParent),
        };
    }
}

public class cGameState_None : cState<cGameManager>
{
    public cGameState_None(cGameManager inParent) : base(inParent) {}
    public override void OnEnter() {}
    public override void OnExit() {}
}

/// <summary>
/// One game: each goal scores, recharges the timer and starts a new wave; a goal while the time
/// bar is at or above the combo rate raises the combo. The game ends when the timer runs out.
/// </summary>
public class cGameState_Play : cState<cGameManager>
{
    private float _timer = 0f;
    private int _combo = 0;

    public cGameState_Play(cGameManager inParent) : base(inParent) {}

    private cGameLevelData LevelData { get { return cExcelDataManager.GameLevelData; } }
    private float ComboStartRate { get { return LevelData.comboStartRate / 100f; } }

    public override void OnEnter()
    {
        cInGameInfoData.SetScore(0);
        cInGameInfoData.SetGameWave(1);
        _combo = 0;
        _timer = LevelData.timerDefault;

        cUI_Main_InGame tempInGameUI = _parent.GetMainUI().InGameUI;
        tempInGameUI.InitTimeProgressBar(ComboStartRate, 1f);
        tempInGameUI.SetInGameScoreText(0);
    }

    public override void OnUpdate()
    {
        _timer -= cTime.DeltaTime;
        if (_timer <= 0f)
        {
            _timer = 0f;
            _parent.GetMainUI().InGameUI.SetTimeProgressBar(0f, ComboStartRate);
            _parent.ChangeState(eGAME_STATE.NONE, null);
            cMainManager.Instance.ChangeState(eMAIN_STATE.RESULT);
            return;
        }

        _parent.GetMainUI().InGameUI.SetTimeProgressBar(_timer / LevelData.timerDefault, ComboStartRate);
    }

    public void Goal()
    {
        cUI_Main tempMainUI = _parent.GetMainUI();
        cUI_Main_InGame tempInGameUI = tempMainUI.InGameUI;

        int tempScore = cInGameInfoData.GetScore() + 1;
        cInGameInfoData.SetScore(tempScore);

        bool tempIsCombo = (_timer / LevelData.timerDefault) >= ComboStartRate;
        _timer = Math.Min(_timer + LevelData.timerChargePerGoal, LevelData.timerDefault);

        tempInGameUI.SetInGameScoreText(tempScore);
        tempInGameUI.PlayScoreHitEffect();
        _parent.ShakeCamera();

        if (tempIsCombo)
        {
            _combo++;
            tempInGameUI.PlayComboTextEffect(_combo);
        }
        else
        {
            _combo = 0;
            tempInGameUI.FinishComboTextEffect();
        }

        cInGameInfoData.SetGameWave(cInGameInfoData.GetGameWave() + 1);
        tempInGameUI.InitTimeProgressBar(ComboStartRate, 1f);

        if (tempScore > cUserInfoData.GetBestScore() && !tempInGameUI.IsBestSprite())
        {
            tempInGameUI.EnableBestSprite();
            tempMainUI.PlayBestScoreEffect(tempInGameUI.GetBestSpritePosition());
        }
    }

    public override void OnExit() {}
}
