/*
 * InitPopup sets the text, whether Cancel shows, and the two actions. Each button then plays the
 * click sound, closes this panel and runs its own action.
 */
using System;
using UnityEngine;

/// <summary>
/// Message popup with OK, and Cancel for the two-button type. Each button closes the popup, then
/// calls its action.
/// </summary>
public class cUI_CommonPopup : cUIBase
{
    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _messageLabel = null;
    [SerializeField] private GameObject _cancelButtonObject = null;

    /// <summary>
    /// Both actions are replaced on every InitPopup, so a null argument clears the previous
    /// caller's action instead of keeping it.
    /// </summary>
    private Action _okAction = null;
    private Action _cancelAction = null;

    #region [ - Core - ]
    public override void OnCreate()
    {
        base.OnCreate();

        _uiKey = eUIKey.COMMON_POPUP;
        _popupType = eUI_POPUP_TYPE.SUB;
    }

    public void InitPopup(eCOMMON_POPUP_BTN_TYPE inBtnType, string inMessage, Action inOkAction = null, Action inCancelAction = null)
    {
        _messageLabel.text = inMessage;
        // Cancel is visible only for TWO, so with ONE a cancel action is stored but no button can
        // run it.
        _cancelButtonObject.SetActive(inBtnType == eCOMMON_POPUP_BTN_TYPE.TWO);
        _okAction = inOkAction;
        _cancelAction = inCancelAction;
    }
    #endregion

    #region [ - Event Callback - ]
    public void Click_OK()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.CloseUI(this);
        if (_okAction != null) _okAction();
    }

    public void Click_Cancel()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.CloseUI(this);
        if (_cancelAction != null) _cancelAction();
    }
    #endregion
}
