/*
 * Shows the leaderboard popup: a fixed set of top-rank slots plus a scrolling grid of rows built
 * from a ranking response. InitRankingInfoData fills slots and rows by index. It instantiates rows
 * from the prefab only when the list grows, reuses existing rows otherwise, hides any left over,
 * and then lays the grid out again. Rows created here are owned by this popup and destroyed with
 * it.
 */
using NUtility;
using System.Collections.Generic;
using UnityEngine;

public class cUI_Ranking : cUIBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    [SerializeField]
    private UIGrid _scrollViewGrid = null;

    [SerializeField]
    private GameObject _rankingItem = null;

    [SerializeField]
    private cUI_RankTop[] _rankTopUIArray = null;

    #region Variable
    /// <summary>
    /// Rows instantiated so far, in display order. The list only grows; a shorter response just
    /// hides the extra rows.
    /// </summary>
    private List<cUI_RankingItem> _rankingItemList = null;
    #endregion // Variable


    public override void OnCreate()
    {
        base.OnCreate();
        _uiKey = eUIKey.RANKING;
        _popupType = eUI_POPUP_TYPE.SUB;

        if (_rankingItemList == null)
        {
            _rankingItemList = new List<cUI_RankingItem>();
        }
    }

    #region Function
    private void CreateRankingItem(cWebPacketRankingIfo inRankingData)
    {
        if (_rankingItem == null)
        {
            return;
        }

        if (inRankingData == null)
        {
            return;
        }

        // A copy of the prefab; the row script must be on its root, or the copy is destroyed
        // below.
        GameObject instanceGameObject = Object.Instantiate(_rankingItem);
        if (instanceGameObject == null)
        {
            return;
        }

        cUI_RankingItem rankingItem = instanceGameObject.GetComponent<cUI_RankingItem>();
        if (rankingItem == null)
        {
            Destroy(instanceGameObject);
            instanceGameObject = null;
            return;
        }

        // Parented under the grid so Reposition lays it out. Scale is reset because reparenting
        // keeps world scale, which can change local scale.
        rankingItem.Transform.parent = _scrollViewGrid.transform;
        rankingItem.Transform.localScale = Vector3.one;

        // Create runs before Init, giving the row its owner before it receives data.
        rankingItem.Create(this);
        rankingItem.Init(inRankingData);

        _rankingItemList.Add(rankingItem);
    }

    public override void OnInit()
    {
        base.OnInit();
    }

    #region Ranking Info
    public void InitRankingInfoData(cPacketResGetRanking inRankingPacketData)
    {
        // The top list indexes straight into the slot array, so it must not hold more entries than
        // there are slots.
        for (var i = 0; i < inRankingPacketData.body.topRankingList.Count; i++)
        {
            _rankTopUIArray[i].Init(inRankingPacketData.body.topRankingList[i]);
        }

        // Top entries past a shorter list are hidden, as leftover rows are below.
        for (int i = 0; i < _rankTopUIArray.Length; i++)
        {
            _rankTopUIArray[i].SetActive(i < inRankingPacketData.body.topRankingList.Count);
        }

        for (int i = 0; i < inRankingPacketData.body.rankingList.Count; i++)
        {
            // Existing rows are reused and only missing rows are instantiated; leftover rows from
            // a longer earlier list are hidden below.
            if(i >= _rankingItemList.Count)
            {
                // For example, with 10 rows held and 12 entries, entries 10 and 11 create rows;
                // with 7 entries, rows 0–6 are refilled and rows 7–9 are hidden below.
                CreateRankingItem(inRankingPacketData.body.rankingList[i]);
            }
            else
            {
                _rankingItemList[i].Init(inRankingPacketData.body.rankingList[i]);
            }
        }

        for (int i = 0; i < _rankingItemList.Count; i++)
        {
            _rankingItemList[i].SetActive(i < inRankingPacketData.body.rankingList.Count);
        }

        // Layout is redone after rows were added, refilled or hidden.
        _scrollViewGrid.Reposition();
    }

    private void InitRankTop()
    {
    }
    #endregion
    #endregion // Function


    #region UI Btn Event
    public void BackClick()
    {
        AudioController.Play("SFX_UI_Button_Common");
        cUIManager_Game.Instance.CloseUI(eUIKey.RANKING);
    }
    #endregion // UI Btn Event


    public override void OnRemove()
    {
        base.OnRemove();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_rankingItemList != null)
        {
            for (int i = 0; i < _rankingItemList.Count; ++i)
            {
                // Each row's GameObject is destroyed explicitly because rows were instantiated at
                // runtime under the grid.
                Object.Destroy(_rankingItemList[i].GameObject);
                _rankingItemList[i] = null;
            }
            _rankingItemList.Clear();
            _rankingItemList = null;
        }
    }
}
