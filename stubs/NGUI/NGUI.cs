// Stand-in for the NGUI widget kit: the widgets' state as the game's scripts set and read it
// (text, color, width, sprites, progress value, input value), UIGrid's column layout, and the
// position and scale tweens. Nothing is drawn.
using System;
using UnityEngine;

public class UIRoot : MonoBehaviour { }

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D = null;
}

public class UIProgressBar : MonoBehaviour
{
    public float value = 1f;
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

/// Lays its children out in a column, one cellHeight apart, from the top down.
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = new Vector3(0f, -cellHeight * i, 0f);
        }
    }
}

/// Moves its factor from 0 (from) to 1 (to) over duration seconds, or back; at the end it holds
/// the end value, stops and calls onFinished.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.3f;
    public Action onFinished = null;

    private float _factor = 0f;
    private float _direction = 0f;

    public void PlayForward() { Play(1f); }
    public void PlayReverse() { Play(-1f); }

    public void ResetToBeginning()
    {
        _factor = 0f;
        Apply(0f);
    }

    private void Play(float inDirection)
    {
        _direction = inDirection;
        enabled = true;
    }

    private void Update()
    {
        if (_direction == 0f) return;

        _factor = Math.Clamp(_factor + _direction * Time.deltaTime / duration, 0f, 1f);
        Apply(_factor);
        if ((_direction > 0f && _factor >= 1f) || (_direction < 0f && _factor <= 0f))
        {
            _direction = 0f;
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    protected abstract void Apply(float inFactor);
}

public class TweenPosition : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    protected override void Apply(float inFactor) { transform.localPosition = Vector3.Lerp(from, to, inFactor); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float inFactor) { transform.localScale = Vector3.Lerp(from, to, inFactor); }
}
