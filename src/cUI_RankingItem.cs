using UnityEngine;

/// <summary>
/// One row of the ranking list; Init fills it from a single ranking entry and highlights the
/// player's own row.
/// </summary>
public class cUI_RankingItem : cMonoBehaviourBase
{
    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _rankLabel      = null;
	[SerializeField] private UILabel _nameLabel      = null;
	[SerializeField] private UILabel _scoreLabel     = null;
	[SerializeField] private UI2DSprite _flagSprite = null;
    [SerializeField] private GameObject _myFrameObject = null;
    /////////////////////////////////////////////////
    #region [ - Life Cycle - ]
    protected override void Awake()
    {
        base.Awake();
    }

	public void Create(cUI_Ranking inParent)
	{
	}

	public void Init(cWebPacketRankingIfo inRankingData)
	{
		_rankLabel.text  = inRankingData.rank.ToString();
		_nameLabel.text  = inRankingData.profile.nickname;
		_scoreLabel.text = inRankingData.score.ToString();
		int flagID = inRankingData.profile.country;

		// Country 0 means no country picked, so the flag sprite is left as it was. GetFlagData
		// returns null for an ID not in the flag table, which leaves the flag as a missing sprite does.
		if(flagID != 0 )
		{
			cFlagData excelData = cExcelDataManager.GetFlagData(flagID);
			Sprite sprite = excelData == null ? null : cSpriteResourceManager.Instance.GetSprite(excelData.flagResourceFile);
			// A missing sprite also leaves the previous flag in place, so a reused row can show an
			// earlier entry's flag.
			if(sprite != null)
			{
				_flagSprite.sprite2D = sprite;
			}
		}

		// Set on every Init so a reused row loses the frame when it is not the player's entry.
		_myFrameObject.SetActive(inRankingData.myRanking);
	}
	
	public void Remove()
	{
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
    #endregion
    /////////////////////////////////////////////////
}
