/*
 * Runs the gameplay HUD: a score label with a pop tween, a best marker, combo text, hit effects
 * and a time bar carrying a combo region. The bar follows a fixed order. Create caches the two
 * sprite colors, and InitTimeProgressBar marks the combo region and restores the foreground color.
 * SetTimeProgressBar is then fed falling rates until the rate passes below the combo start, which
 * fires the combo-failure feedback once. The owning main UI opens and closes this panel.
 */
using System.Text;
using UnityEngine;

public class cUI_Main_InGame : cMonoBehaviourBase
{
    [Space(5f)]
    [Header("--- Property ---")]
    [SerializeField]
    private cUI_Main _parent = null;

    [SerializeField]
    private UIProgressBar _timeProgressBar = null;
    [SerializeField]
    private UISprite _fgProgressSprite = null;
    [SerializeField]
    private UISprite _comboProgressSprite = null;

    [SerializeField]
    private UILabel _inGameScoreLabel = null;
    [SerializeField]
    private UISprite _inGameBestSprite = null;
    [SerializeField]
    private TweenScale _scoreTweenScale = null;
    [SerializeField]
    private cComboTextEffect _comboTextEffect = null;
    [SerializeField]
    private cCommonEffect _scoreHitEffect = null;
    [SerializeField]
    private cCommonEffect _progressBarEffect = null;

    #region Variable
    private StringBuilder _stringBuilder = null;

    /// <summary>
    /// The foreground sprite's original color, captured in Create and restored on each
    /// InitTimeProgressBar.
    /// </summary>
    private Color _fgProgressSpriteColor = Color.black;
    /// <summary>
    /// The combo sprite's original color, reused to tint the foreground bar once the combo window
    /// is lost.
    /// </summary>
    private Color _comboProgressSpriteColor = Color.black;
    #endregion // Variable


    #region Virtual Function
    public void Create()
    {
        if (_stringBuilder == null)
        {
            _stringBuilder = new StringBuilder();
        }

        _fgProgressSpriteColor = _fgProgressSprite.color;
        _comboProgressSpriteColor = _comboProgressSprite.color;
    }
    #endregion // Virtual Function


    #region Funtion
    public void OpenUI()
    {
        SetActive(true);

        // The best marker and effects are hidden on every open so nothing from a previous round
        // stays visible.
        _inGameBestSprite.gameObject.SetActive(false);
        _comboTextEffect.SetActive(false);
        _scoreHitEffect.SetActive(false);
    }

    public void CloseUI()
    {
        SetActive(false);
    }

    public void SetInGameScoreText(int inScore)
    {
        if (_inGameScoreLabel == null)
        {
            return;
        }

        _inGameScoreLabel.text = inScore.ToString();

        if(_scoreTweenScale != null)
        {
            // Reset first so each score change replays the pop from its start, even while the
            // previous pop is still running.
            _scoreTweenScale.ResetToBeginning();
            _scoreTweenScale.PlayForward();
        }
    }

    public void EnableBestSprite()
    {
        if (_inGameBestSprite == null)
        {
            return;
        }

        _inGameBestSprite.gameObject.SetActive(true);
    }

    public bool IsBestSprite()
    {
        if (_inGameBestSprite == null)
        {
            return false;
        }

        // activeSelf reports the marker's own flag, so this stays true after EnableBestSprite even
        // if a parent is inactive.
        return _inGameBestSprite.gameObject.activeSelf;
    }

    public Vector3 GetBestSpritePosition()
    {
        if (_inGameBestSprite == null)
        {
            return Vector3.zero;
        }

        return _inGameBestSprite.transform.localPosition;
    }

    public void InitTimeProgressBar(float inComboStartRate, float inComboEndRate)
    {
        // drawRegion holds xMin, yMin, xMax, yMax as 0–1 fractions, so the combo sprite is drawn
        // from the left edge up to the start rate; for example, 0.3 shows the left 30%.
        _comboProgressSprite.drawRegion = new Vector4(0f, 0f, inComboStartRate, 1f);
        _comboProgressSprite.enabled = true;

        _fgProgressSprite.color = _fgProgressSpriteColor;
    }

    public void SetTimeProgressBar(float inRate, float inComboStartRate)
    {
        if (_timeProgressBar == null)
        {
            return;
        }

        _timeProgressBar.value = inRate;

        // The enabled check makes this one-shot. After the first drop below the start rate the
        // sprite is disabled, so later calls skip the block until InitTimeProgressBar re-enables
        // it.
        if (_comboProgressSprite.enabled && (inRate < inComboStartRate))
        {
            _comboProgressSprite.enabled = false;
            _fgProgressSprite.color = _comboProgressSpriteColor;
            PlayProgressBarEffect(inComboStartRate);

            // The fail sound plays only while the current wave is below the configured wave count.
            if (cInGameInfoData.GetGameWave() < cExcelDataManager.GameLevelData.sfxOffWaveCount)
            {
                AudioController.Play("SFX_ComboFail");
            }
        }
    }

    public void PlayComboTextEffect(int inCombo)
    {
        if (_comboTextEffect == null)
        {
            return;
        }

        _comboTextEffect.Init(inCombo);
    }

    public void FinishComboTextEffect()
    {
        if (_comboTextEffect == null)
        {
            return;
        }

        _comboTextEffect.Remove();
    }

    public void PlayScoreHitEffect()
    {
        if (_scoreHitEffect == null)
        {
            return;
        }

        _scoreHitEffect.SetActive(true);
        _scoreHitEffect.Play(1f);
    }

    private void PlayProgressBarEffect(float inComboStartRate)
    {
        if (_progressBarEffect == null)
        {
            return;
        }

        float width = _fgProgressSprite.width;
        Vector3 barPos = _timeProgressBar.transform.localPosition;
        // Treats the bar's position as its center: start at the left edge and move right by the
        // rate's share of the width. For example, width 400, bar x 0 and rate 0.25 give -200 + 100
        // = -100.
        float x = barPos.x - width * 0.5f + width * inComboStartRate;
        Vector3 effectPos = new Vector3(x, barPos.y, 0f);

        _progressBarEffect.SetActive(true);
        _progressBarEffect.SetLocalPosition(effectPos);
        _progressBarEffect.Play(1f);
    }
    #endregion // Function


    protected override void OnDestroy()
    {
        base.OnDestroy();
        _stringBuilder = null;
    }
}
