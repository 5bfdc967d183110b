using System.Collections.Generic;

/// <summary>
/// Base of a panel that cUIManagerBase registers by its key.
/// </summary>
public class cUIBase : cMonoBehaviourBase
{
    protected eUIKey _uiKey = eUIKey.None;
    protected eUI_POPUP_TYPE _popupType = eUI_POPUP_TYPE.NONE;

    public eUIKey UI_Key { get { return _uiKey; } }
    public eUI_POPUP_TYPE PopupType { get { return _popupType; } }

    #region Virtual Function
    /// <summary>
    /// Registration: the panel sets its key and popup type here.
    /// </summary>
    public virtual void OnCreate() {}

    /// <summary>
    /// Called each time the panel goes from hidden to shown.
    /// </summary>
    public virtual void OnInit() {}

    /// <summary>
    /// Called when the panel closes.
    /// </summary>
    public virtual void OnRemove() {}
    #endregion // Virtual Function
}

public class cUIKeyComparer : IEqualityComparer<eUIKey>
{
    public bool Equals(eUIKey inX, eUIKey inY)
    {
        return inX == inY;
    }

    public int GetHashCode(eUIKey inKey)
    {
        return (int)inKey;
    }
}
