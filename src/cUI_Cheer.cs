/*
 * Panel listing the name of each cheer image, one per line. It registers as the CHEER sub popup,
 * rebuilds its text each time it is shown, and closes itself on Back.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Cheer screen: each cheer image of the cheer table by name.
/// </summary>
public class cUI_Cheer : cUIBase
{
    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _cheerListLabel = null;

    public override void OnCreate()
    {
        base.OnCreate();

        _uiKey = eUIKey.CHEER;
        _popupType = eUI_POPUP_TYPE.SUB;
    }

    public override void OnInit()
    {
        base.OnInit();

        StringBuilder tempBuilder = new StringBuilder();
        foreach (cCheerImageData tempCheerData in cExcelDataManager.CheerImageDataList)
        {
            tempBuilder.Append(tempCheerData.name).Append('\n');
        }
        // TrimEnd removes the newline after the last name, and an empty table leaves the label
        // empty.
        _cheerListLabel.text = tempBuilder.ToString().TrimEnd();
    }

    public void BackClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.CloseUI(eUIKey.CHEER);
    }
}
