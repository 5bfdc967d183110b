using UnityEngine;

/// <summary>
/// An effect shown for a set time, then hidden.
/// </summary>
public class cCommonEffect : cMonoBehaviourBase
{
    private float _remainTime = 0f;

    public void SetLocalPosition(Vector3 inPosition)
    {
        _transform.localPosition = inPosition;
    }

    public void Play(float inPlayTime)
    {
        SetActive(true);
        _remainTime = inPlayTime;
    }

    private void Update()
    {
        _remainTime -= cTime.DeltaTime;
        if (_remainTime <= 0f)
        {
            SetActive(false);
        }
    }
}

/// <summary>
/// The "N COMBO" text.
/// </summary>
public class cComboTextEffect : cMonoBehaviourBase
{
    [SerializeField] private UILabel _comboLabel = null;

    public void Init(int inCombo)
    {
        SetActive(true);
        _comboLabel.text = inCombo + " COMBO";
    }

    public void Remove()
    {
        SetActive(false);
    }
}
