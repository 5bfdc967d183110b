/*
 * Flag picker that shows one entry of the flag table at a time and steps through it with
 * wrap-around. On OK it records the chosen flag's ID in cInGameInfoData, closes this panel and
 * opens the team name panel. Each time it is shown it starts again at the first flag.
 */
using UnityEngine;

/// <summary>
/// First step of profile setup: one flag of the flag table at a time; OK moves on to the team name.
/// </summary>
public class cUI_Country : cUIBase
{
    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] private UI2DSprite _flagSprite = null;
    [SerializeField] private UILabel _flagNameLabel = null;

    private int _flagIndex = 0;

    #region [ - Core - ]
    public override void OnCreate()
    {
        base.OnCreate();

        _uiKey = eUIKey.COUNTRY;
        _popupType = eUI_POPUP_TYPE.SUB;
    }

    public override void OnInit()
    {
        base.OnInit();

        _flagIndex = 0;
        ShowFlag();
    }

    private void ShowFlag()
    {
        // With an empty flag table this index throws, and so do the modulo steps below, which
        // divide by a count of zero.
        cFlagData tempFlagData = cExcelDataManager.FlagDataList[_flagIndex];
        _flagSprite.sprite2D = cSpriteResourceManager.Instance.GetSprite(tempFlagData.flagResourceFile);
        _flagNameLabel.text = tempFlagData.flagName;
    }
    #endregion

    #region [ - Event Callback - ]
    public void Click_Prev()
    {
        AudioController.Play("SFX_UI_Button_Common");
        int tempCount = cExcelDataManager.FlagDataList.Count;
        // Adding the count before subtracting keeps the left operand from going negative. With 5
        // flags, index 0 goes to (0+5-1)%5 = 4 instead of -1.
        _flagIndex = (_flagIndex + tempCount - 1) % tempCount;
        ShowFlag();
    }

    public void Click_Next()
    {
        AudioController.Play("SFX_UI_Button_Common");
        _flagIndex = (_flagIndex + 1) % cExcelDataManager.FlagDataList.Count;
        ShowFlag();
    }

    public void Click_OK()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cInGameInfoData.SetSelectFlagID(cExcelDataManager.FlagDataList[_flagIndex].id);
        cUIManager_Game.Instance.CloseUI(eUIKey.COUNTRY);
        cUIManager_Game.Instance.OpenUI(eUIKey.TEAM_NAME);
    }

    public void Click_Back()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.CloseUI(eUIKey.COUNTRY);
    }
    #endregion
}
