/*
 * Popup where the player enters a team name after choosing a country. OK plays a click, ignores
 * empty input and rejects names that match the slang table by showing a popup. It also needs a
 * selected flag ID, and only then sends the profile request. ResSetProfile closes the indicator.
 * On result code 1 it stores the flag and name in user info and save data, updates the main
 * screen's country sprite, opens the ranking, sends a custom event and closes itself. Every other
 * outcome shows a server error popup. Back returns to country selection.
 */
using UnityEngine;

public class cUI_TeamName : cUIBase
{
	[Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] private UIInput _inputUI = null;
    ///////////////////////////////////////////
    #region [ - Core - ]
    public override void OnCreate()
    {
		base.OnCreate();

		_uiKey = eUIKey.TEAM_NAME;
		_popupType = eUI_POPUP_TYPE.SUB;
    }
    
    public override void OnInit()
    {
		base.OnInit();
    }
	
	public void Click_Back()
	{
		AudioController.Play("SFX_UI_Button_Common");

		cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.TEAM_NAME);
		cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.COUNTRY);
	}

	public void Click_OK()
	{
		AudioController.Play("SFX_UI_Button_Common");
		if(_inputUI == null) return;
		if(string.IsNullOrEmpty(_inputUI.value)) return;

		if(cExcelDataManager.IsSlangString(_inputUI.value))
		{
			cUI_CommonPopup commonPopup = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
			commonPopup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "This name isn't available",
				null, null);
			return;
		}

        int flagID = cInGameInfoData.GetSelectFlagID();
        // Zero means no country is selected, and the method returns without any message.
        if(flagID == 0) return;

        cSingleton<cWebPacketHandler>.Instance.Req_SetProfile(flagID, _inputUI.value, ResSetProfile);
	}

    private void ResSetProfile(bool inIsReciveResult, cPacketResProfile inResData)
    {
        cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.INDICATOR);

        if(inIsReciveResult == true)
        {
            // Only result code 1 counts as success. Any other code shows the same popup as a
            // missing response.
            if(inResData.header.resultCode == 1)
            {
                // Both the flag ID and the name are read again when the response arrives, so the
                // values stored are the ones current at that moment.
                int flagID = cInGameInfoData.GetSelectFlagID();
                cUserInfoData.SetFlagID(flagID);
                // The flag is saved with AES_256, while the team name is saved with no encryption.
                cSingleton<cSaveDataManager>.Instance.SaveData(cSaveDataKey.FLAG, flagID, eSECURITY_TYPE.AES_256);
                cUserInfoData.SetTeamName(_inputUI.value);
                cSingleton<cSaveDataManager>.Instance.SaveData(cSaveDataKey.TEAM_NAME, _inputUI.value, eSECURITY_TYPE.NONE);

                cUI_Main mainUI = cMonoSingleton<cUIManager_Game>.Instance.GetUI<cUI_Main>(eUIKey.MAIN);
                mainUI.SetCountrySprite(flagID);

                cSingleton<cGameManager>.Instance.OpenRanking(false);

                cSingleton<cCustomEventManager>.Instance.Ranking_SelectNation();

                cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.TEAM_NAME);
            }
            else
            {
                cUI_CommonPopup commonPopup = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
                commonPopup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "Cannot connect to server.\n Please try again later.",
                    null, null);
            }
        }
        else
        {
            cUI_CommonPopup commonPopup = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
            commonPopup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "Cannot connect to server.\n Please try again later.",
                null, null);
        }
    }

	public override void OnRemove()
    {
        base.OnRemove();
    }
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	#endregion
    ///////////////////////////////////////////
}
