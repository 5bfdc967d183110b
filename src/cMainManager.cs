using System;

/// <summary>
/// Drives the main flow: loading, lobby, in-game and result.
/// </summary>
public class cMainManager : cSingleton<cMainManager>
{
    private cMainStateMachine _stateMachine = null;

    public void Initialize()
    {
        _stateMachine = new cMainStateMachine(this);
    }

    public void ChangeState(eMAIN_STATE inState, Action inEndEventCallback = null)
    {
        _stateMachine.ChangeState((int)inState, inEndEventCallback);
    }

    public eMAIN_STATE GetCurStateKey()
    {
        return (eMAIN_STATE)_stateMachine.GetCurStateKey();
    }

    public void Update()
    {
        _stateMachine.Update();
    }

    public void Destroy()
    {
        _stateMachine.Destroy();
        _stateMachine = null;
    }
}

public class cMainStateMachine : cStateMachine<cMainManager>
{
    public cMainStateMachine(cMainManager inParent) : base(inParent)
    {
        _stateArray = new cState<cMainManager>[]
        {
            new cMainState_StartLoading(inParent),
            new cMainState_Lobby(inParent),
            new cMainState_InGame(inParent),
            new cMainState_Result(inParent),
        };
    }
}

/// <summary>
/// Reads the tables and the saved data, starts the services and logs in; the lobby opens when
/// the login answers, either way.
/// </summary>
public class cMainState_StartLoading : cState<cMainManager>
{
    public cMainState_StartLoading(cMainManager inParent) : base(inParent) {}

    public override void OnEnter()
    {
        cExcelDataManager.Load();
        cSaveDataManager.Instance.LoadUserData();

        // The ad SDK starts in the ads manager's Awake.
        _ = cAdsManager.Instance;
        cFacebookManager.Instance.Initialize();

        cGamebaseManager.Instance.Initialize(delegate(bool inIsInit, Toast.Gamebase.GamebaseResponse.Launching.LaunchingInfo inLaunchingInfo)
        {
            cGamebaseManager.Instance.Login(delegate(bool inIsLogin)
            {
                _parent.ChangeState(eMAIN_STATE.LOBBY);
            });
        });
    }

    public override void OnExit() {}
}

public class cMainState_Lobby : cState<cMainManager>
{
    public cMainState_Lobby(cMainManager inParent) : base(inParent) {}

    public override void OnEnter()
    {
        cUI_Main tempMainUI = cUIManager_Game.Instance.OpenUI<cUI_Main>(eUIKey.MAIN);
        tempMainUI.OpenMainUI();
        tempMainUI.SetBestScoreText(cUserInfoData.GetBestScore());
    }

    public override void OnExit() {}
}

public class cMainState_InGame : cState<cMainManager>
{
    public cMainState_InGame(cMainManager inParent) : base(inParent) {}

    public override void OnEnter()
    {
        cUIManager_Game.Instance.GetUI<cUI_Main>(eUIKey.MAIN).OpenInGameUI();
        cGameManager.Instance.ChangeState(eGAME_STATE.PLAY, null);
    }

    public override void OnUpdate()
    {
        cGameManager.Instance.Update();
    }

    public override void OnExit() {}
}

public class cMainState_Result : cState<cMainManager>
{
    public cMainState_Result(cMainManager inParent) : base(inParent) {}

    public override void OnEnter()
    {
        cUIManager_Game.Instance.GetUI<cUI_Main>(eUIKey.MAIN).OpenResultUI();
    }

    public override void OnExit() {}
}
