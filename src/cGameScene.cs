using UnityEngine;

/// <summary>
/// Scene entry. It starts the services, sends touches to gameplay unless they hit UI, and handles
/// the back key.
/// </summary>
public class cGameScene : cSceneBase
{
    [Space(5.0f)]
    [Header("--- Scene Property ---")]
    [SerializeField] private cUIManager_Game _uiManager;

    private Vector3 _startTouchPosition = Vector3.zero;

    #region UnityFunction

    /// <summary>
    /// 해당 GameObject가 active 될 때 호출
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _sceneID = eSceneID.GameScene;
        // Managers start in Awake, which runs before Start moves the main state to START_LOADING.
        InitManager();
        // Assignment replaces any earlier handler on the input manager rather than adding to it.
        SetInputEvent();
    }

    /// <summary>
    /// 매니저 초기화
    /// </summary>
    private void InitManager()
    {
        // Time
        cTime.Initialize();

        // WebNetworkManager
        cMonoSingleton<cWebNetworkManager>.Instance.Initialize();

        // ResourceManager
        cResourceManager.Initialize();

        // InputManager
        cSingleton<cInputManager>.Instance.Initialize();

        // ExcelDataManager
        cExcelDataManager.Initialize();

        // MainManager
        cSingleton<cMainManager>.Instance.Initialize();

        // EffectManager
        cSingleton<cEffectManager>.Instance.Initialize();

        // SoundManager
        cSingleton<cSoundManager>.Instance.Initialize();
    }

    /// <summary>
    /// Unity Start
    /// </summary>
    private void Start()
    {
        cSingleton<cMainManager>.Instance.ChangeState(eMAIN_STATE.START_LOADING);
    }

    /// <summary>
    /// SetInputEvent
    /// </summary>
    private void SetInputEvent()
    {
        cSingleton<cInputManager>.Instance.OnTouchBegin = OnInputTouchBegin;
        cSingleton<cInputManager>.Instance.OnTouchDrag = OnInputTouchDrag;
        cSingleton<cInputManager>.Instance.OnTouchEnd = OnInputTouchEnd;
        cSingleton<cInputManager>.Instance.OnEscapeEvent = OnEscapeEvent;
    }

    /// <summary>
    /// Input 이벤트
    /// </summary>
    private void OnInputTouchBegin(Vector3 inInputPosition)
    {
        if (_uiManager.IsUIRaycast(inInputPosition))
            return;

        // The start position is stored only for touches that begin off the UI. Drags are measured
        // from it.
        _startTouchPosition = inInputPosition;
        cSingleton<cGameManager>.Instance.SetInputStart(true);
    }

    /// <summary>
    /// Input 이벤트
    /// </summary>
    private void OnInputTouchDrag(Vector3 inInputPosition)
    {
        // A drag over UI is ignored, while the gameplay start flag keeps whatever value it had.
        if (_uiManager.IsUIRaycast(inInputPosition))
            return;

        cSingleton<cGameManager>.Instance.InputProcess(_startTouchPosition, inInputPosition);
    }

    /// <summary>
    /// Input 이벤트
    /// </summary>
    private void OnInputTouchEnd(Vector3 inInputPosition)
    {
        // The input start flag is cleared wherever the touch ends, over UI too, so a later touch
        // that begins on UI cannot kick from this touch's start position.
        cSingleton<cGameManager>.Instance.SetInputStart(false);
    }

    /// <summary>
    /// Input 이벤트
    /// </summary>
    private void OnEscapeEvent()
    {
        // The back key first closes the newest sub popup. Only when none is open does it ask to
        // quit, with Application.Quit as the confirm action.
        bool tempIsClosed = cMonoSingleton<cUIManager_Game>.Instance.CloseSubPopup();
        if (!tempIsClosed)
        {
            cUI_CommonPopup tempPopup = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
            tempPopup.InitPopup(eCOMMON_POPUP_BTN_TYPE.TWO, "Are you sure you want to quit the game?", Application.Quit);
        }
    }

    /// <summary>
    /// LateUpdate
    /// </summary>
    private void LateUpdate()
    {
        // Unity calls LateUpdate after all Update calls of the frame, so the input manager's
        // per-frame work runs after gameplay updates.
        cSingleton<cInputManager>.Instance.LateUpdate();
    }

    /// <summary>
    /// 매 프레임마다 실행
    /// </summary>
    private void Update()
    {
        cTime.Update();

        cSingleton<cMainManager>.Instance.Update();
    }

    /// <summary>
    /// 매0.02초마다 실행
    /// </summary>
    private void FixedUpdate()
    {
        cTime.FixedUpdate();
    }

    /// <summary>
    /// 애플리케이션이 일시 정지됐을 때 전달됩니다.
    /// </summary>
    private void OnApplicationPause(bool inIsPause)
    {
        // inIsPause is true when the app goes to the background and false when it resumes.
        cSingleton<cCustomEventManager>.Instance.Pause(inIsPause);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // InputManager
        cSingleton<cInputManager>.Instance.Destroy();

        // MainManager
        cSingleton<cMainManager>.Instance.Destroy();

        // ResourceManager
        cResourceManager.Destroy();

        // ExcelDataManager
        cExcelDataManager.Destroy();

        // EffectManager
        cSingleton<cEffectManager>.Instance.Destroy();

        // SoundManager
        cSingleton<cSoundManager>.Instance.Destroy();

        // WebNetworkManager
        cMonoSingleton<cWebNetworkManager>.Instance.Destroy();
    }
    #endregion UnityFunction
}
