/*
 * Popup offering the timed reward box gold, either the base amount directly or twice that after a
 * rewarded video. OnInit reads rewardBoxValue from the level data and shows both amounts. Both
 * paths end in SetReward, which records the current time as the claim time, adds the gold, updates
 * the lobby timer and effect, plays a sound, sends two custom events and closes the popup.
 */
using System;
using UnityEngine;

public class cUI_TimeReward : cUIBase
{
    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _rewardGoldLabel = null;
	[SerializeField] private UILabel _adsRewardGoldLabel = null;
    /////////////////////////////////////////////////
	private int _rewardBoxValue = 0;

    #region [ - Core - ]
    public override void OnCreate()
    {
        base.OnCreate();

		_uiKey = eUIKey.TIME_REWARD;
		_popupType = eUI_POPUP_TYPE.SUB;
    }
    
    public override void OnInit()
    {
        base.OnInit();

		_rewardBoxValue = cExcelDataManager.GameLevelData.rewardBoxValue;
		_rewardGoldLabel.text = "+" + _rewardBoxValue.ToString();
		// For example, a rewardBoxValue of 50 shows "+50" and "+100".
		_adsRewardGoldLabel.text = "+" + (_rewardBoxValue * 2).ToString();
	}
	
	private void SetReward(int inAddGold)
	{
		// The claim time is kept as DateTime.ToBinary, both in user info and as a string in save
		// data.
		long binaryDate = DateTime.Now.ToBinary();
		cUserInfoData.SetRewardTimeBinary(binaryDate);
		cSingleton<cSaveDataManager>.Instance.SaveData(cSaveDataKey.REWARD_TIME, binaryDate.ToString(), eSECURITY_TYPE.NONE);
		
		cSingleton<cGameManager>.Instance.AddGold(inAddGold);

		cUI_Main mainUI = cMonoSingleton<cUIManager_Game>.Instance.GetUI<cUI_Main>(eUIKey.MAIN);
		mainUI.LobbyUI.SetRewardTime();
		mainUI.LobbyUI.StartRewardEffect(inAddGold);
		AudioController.Play("SFX_UI_Coin_Give");

		cSingleton<cCustomEventManager>.Instance.GamePlay_FreeReward();
		cSingleton<cCustomEventManager>.Instance.Gold_EarnFreeReward(inAddGold);

		cMonoSingleton<cUIManager_Game>.Instance.CloseUI(this);
	}
	
	#region [ - Event Callback - ]
    public void RewardClick()
    {
		AudioController.Play("SFX_UI_Button_Common");
		SetReward(_rewardBoxValue);
	}
	
	public void AdsRewardClick()
	{
		AudioController.Play("SFX_UI_Button_Common");
		cMonoSingleton<cUIManager_Game>.Instance.OpenUI(eUIKey.INDICATOR);
		// The indicator opened here is closed by AdsCallback whichever way the ad ends.
		cMonoSingleton<cAdsManager>.Instance.RequestReward(eADS_REWARD_VIDEO_TYPE.TIME_REWARD, AdsCallback);
	}
	
	public void BackClick()
	{
		AudioController.Play("SFX_UI_Button_Common");
		cMonoSingleton<cUIManager_Game>.Instance.CloseUI(this);
	}
	
	#endregion

	private void AdsCallback(bool inIsResult)
	{
		cMonoSingleton<cUIManager_Game>.Instance.CloseUI(eUIKey.INDICATOR);

		if(inIsResult == true)
		{
			// The ad path grants twice the base value, matching the amount shown on the ad label
			// in OnInit.
			int addGoldCount = _rewardBoxValue * 2;
			SetReward(addGoldCount);
		}
		else
		{
			// On failure SetReward is not called, so no claim time is recorded and the popup stays
			// open for another try.
			cUI_CommonPopup popup = cMonoSingleton<cUIManager_Game>.Instance.OpenUI<cUI_CommonPopup>(eUIKey.COMMON_POPUP);
			popup.InitPopup(eCOMMON_POPUP_BTN_TYPE.ONE, "Not able to watch ad at this time.\nPlease try again later!", null, null);
		}
	}

	/////////////////////////////////////////////
    public override void OnRemove()
    {
        base.OnRemove();
    }
	
	#endregion
	#region [ - ETC - ]
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	#endregion
    ///////////////////////////////////////////
}
