using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Generic singleton base for screen managers. It owns the registered panels and a stack of open
/// sub-popup keys that the back key closes in order.
/// </summary>
public class cUIManagerBase<T> : cMonoSingleton<T> where T : cUIManagerBase<T>
{
    #region [Property]
    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] protected UIRoot _uiRoot;
    [SerializeField] protected Camera _uiCamera;
    #endregion [Property]

    #region [UI]
    [Space(10.0f)]
    [Header("--- UI ---")]
    [SerializeField] private List<cUIBase> _uiList;
    private Dictionary<eUIKey, cUIBase> _uiDic;

    /// <summary>
    /// Sub popup key list.
    /// </summary>
    private List<eUIKey> _subPopupKeyList;

    public GameObject GameObject => _gameObject;
    public Transform Transform => _transform;
    #endregion [UI]

    #region [Unity Function]
    protected override void Awake()
    {
        base.Awake();
        useGUILayout = false;
        // Disabled so Unity skips per-frame callbacks on this component. Panels change only
        // through the calls below.
        enabled = false;

        if (_uiDic == null)
            _uiDic = new Dictionary<eUIKey, cUIBase>(new cUIKeyComparer());

        if (_subPopupKeyList == null)
            _subPopupKeyList = new List<eUIKey>();

        // Runs after the dictionary and list exist, because registration fills the dictionary.
        RegistrationUI();
    }

    protected override void OnDestroy()
    {
        if (_uiDic != null)
        {
            _uiDic.Clear();
            _uiDic = null;
        }

        if (_uiList != null)
        {
            _uiList.Clear();
            _uiList = null;
        }

        if (_subPopupKeyList != null)
        {
            _subPopupKeyList.Clear();
            _subPopupKeyList = null;
        }
    }
    #endregion [Unity Function]

    #region [UI]
    private void RegistrationUI()
    {
        if (_uiList == null) return;

        _uiDic.Clear();
        for (int i = 0; i < _uiList.Count; i++)
        {
            // OnCreate runs for every non-null entry, including those skipped below for a None or
            // repeated key.
            if (_uiList[i] == null) continue;
            else _uiList[i].OnCreate();

            if (_uiList[i].UI_Key == eUIKey.None) continue;
            // When a key repeats, only the first entry is registered and hidden. Later entries
            // keep their current state.
            if (_uiDic.ContainsKey(_uiList[i].UI_Key)) continue;

            // Registered panels start hidden, so the first OpenUI sees them inactive and calls
            // OnInit.
            _uiList[i].SetActive(false);
            _uiDic.Add(_uiList[i].UI_Key, _uiList[i]);
        }
    }

    /// <summary>
    /// 기존에 만들어져있던 UI를 연다.
    /// </summary>
    public cUIBase OpenUI(eUIKey inUIKey)
    {
        if (!_uiDic.ContainsKey(inUIKey)) return null;

        // OnInit runs only when a panel goes from hidden to shown. Opening a visible panel returns
        // it without re-initialising.
        if (!_uiDic[inUIKey].IsActive())
        {
            _uiDic[inUIKey].SetActive(true);
            _uiDic[inUIKey].OnInit();
        }

        // Sub popups are pushed in opening order, so CloseSubPopup closes the newest first. A popup
        // that is already open is not pushed again, so closing it leaves no stale key.
        if (_uiDic[inUIKey].PopupType == eUI_POPUP_TYPE.SUB && !_subPopupKeyList.Contains(inUIKey))
            _subPopupKeyList.Add(inUIKey);

        return _uiDic[inUIKey];
    }

    /// <summary>
    /// 기존에 만들어져있던 UI를 여는 함수, UI_T를 반환
    /// </summary>
    public UI_T OpenUI<UI_T>(eUIKey inUIKey) where UI_T : cUIBase
    {
        // The cast yields null when the panel is not a UI_T, as well as when the key is
        // unregistered.
        cUIBase tempUiBase = OpenUI(inUIKey);
        if (tempUiBase == null) return null;
        else return tempUiBase as UI_T;
    }

    /// <summary>
    /// 해당 UI Key로 UI를 종료한다.
    /// </summary>
    public void CloseUI(eUIKey inUIKey)
    {
        if (!_uiDic.ContainsKey(inUIKey)) return;

        _uiDic[inUIKey].OnRemove();
        _uiDic[inUIKey].SetActive(false);
        RemoveSubPopupKey(inUIKey);
    }

    /// <summary>
    /// cUIBase를 인자로 전달받아 UI를 종료한다
    /// </summary>
    public void CloseUI(cUIBase inUiBase)
    {
        if (inUiBase == null) return;

        inUiBase.OnRemove();
        inUiBase.SetActive(false);
        RemoveSubPopupKey(inUiBase.UI_Key);
    }

    /// <summary>
    /// UI를 Key값을 이용해 반환한다.
    /// </summary>
    public cUIBase GetUI(eUIKey inUIKey)
    {
        // The indexer throws KeyNotFoundException for an unregistered key, unlike OpenUI, which
        // returns null.
        return _uiDic[inUIKey];
    }

    /// <summary>
    /// UI를 Key값을 이용해 반환하며, 반환값을 UI_T 형으로 캐스팅하여 반환한다.
    /// </summary>
    public UI_T GetUI<UI_T>(eUIKey inUIKey) where UI_T : cUIBase
    {
        return _uiDic[inUIKey] as UI_T;
    }

    /// <summary>
    /// 가장 마지막 서브팝업을 닫는다.
    /// </summary>
    public bool CloseSubPopup()
    {
        // False tells the caller that nothing was closed, so it can fall back to other back-key
        // handling.
        if (_subPopupKeyList.Count == 0) return false;

        int tempLastIndex = _subPopupKeyList.Count - 1;
        eUIKey tempUIKey = _subPopupKeyList[tempLastIndex];
        _subPopupKeyList.RemoveAt(tempLastIndex);
        CloseUI(tempUIKey);

        return true;
    }

    /// <summary>
    /// 서브팝업 키 리스트에서 Key를 찾아 제거하는 함수
    /// </summary>
    private void RemoveSubPopupKey(eUIKey inUIKey)
    {
        for (int i = 0; i < _subPopupKeyList.Count; i++)
        {
            if (_subPopupKeyList[i] == inUIKey)
            {
                // List.Remove drops only the first matching entry.
                _subPopupKeyList.Remove(inUIKey);
                break;
            }
        }
    }

    /// <summary>
    /// UGUI Raycast Check
    /// </summary>
    public bool IsUIRaycast(Vector3 inInputPosition)
    {
        if (_uiCamera == null) return false;

        // Only hits on the "UI" layer seen through the UI camera count. Without a camera, no touch
        // counts as UI.
        return cUnityUtil.IsScreenToTouch(_uiCamera, inInputPosition, "UI");
    }
    #endregion [UI]
}
