/*
 * Shows one top-ranked entry: its nickname, its score and, when the profile has a country, the
 * matching flag sprite. Init fills the widgets from a ranking packet, and OnDestroy clears the
 * sprite reference.
 */
using UnityEngine;

public class cUI_RankTop : cMonoBehaviourBase
{
    [Space(5.0f)]
    [Header("--- Property ---")]
    [SerializeField] private UILabel _nameLabel      = null;
	[SerializeField] private UILabel _scoreLabel     = null;
	[SerializeField] private UI2DSprite _flagSprite = null;
    /////////////////////////////////////////////////
    #region [ - Life Cycle - ]
    protected override void Awake()
    {
        base.Awake();
    }
	
	public void Init(cWebPacketRankingIfo inRankingData)
	{
		_nameLabel.text  = inRankingData.profile.nickname;
		_scoreLabel.text = inRankingData.score.ToString();
		int flagID = inRankingData.profile.country;

		// Country 0 means none was set, and an ID not in the flag table has no sprite; the flag is
		// then left untouched.
		if(flagID != 0 )
		{
			cFlagData excelData = cExcelDataManager.GetFlagData(flagID);
			// Two-step lookup: the flag table row gives a resource file name, and the sprite
			// manager resolves that name to a sprite.
			Sprite sprite = excelData == null ? null : cSpriteResourceManager.Instance.GetSprite(excelData.flagResourceFile);
			if(sprite != null)
			{
				_flagSprite.sprite2D = sprite;
			}
		}
	}
	
	public void Remove()
	{
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The serialized reference may be unassigned, so it is checked before the sprite is
		// cleared.
		if(_flagSprite != null)
		{
			_flagSprite.sprite2D = null;
		}
	}
    #endregion
    /////////////////////////////////////////////////
}
