/*
 * Shop panel that lists the ball table as text, one ball per line with its price. OnCreate
 * registers it as the BALL_SKIN_SHOP sub popup, OnInit rebuilds the list each time it is shown,
 * and BackClick closes it through the game UI manager.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Ball shop: each ball of the ball table with its price.
/// </summary>
public class cUI_BallSkinShop : cUIBase
{
    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _ballListLabel = null;

    public override void OnCreate()
    {
        base.OnCreate();

        _uiKey = eUIKey.BALL_SKIN_SHOP;
        _popupType = eUI_POPUP_TYPE.SUB;
    }

    public override void OnInit()
    {
        base.OnInit();

        StringBuilder tempBuilder = new StringBuilder();
        foreach (cBallData tempBallData in cExcelDataManager.BallDataList)
        {
            tempBuilder.Append(tempBallData.name).Append(' ').Append(tempBallData.price).Append('\n');
        }
        // TrimEnd drops the newline after the last ball, so two balls give "A 100\nB 200" with no
        // empty line below.
        _ballListLabel.text = tempBuilder.ToString().TrimEnd();
    }

    public void BackClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.CloseUI(eUIKey.BALL_SKIN_SHOP);
    }
}
