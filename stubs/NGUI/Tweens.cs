// Stand-in for NGUI's tweens (TweenPosition, TweenAlpha): Play runs them forward or back over
// their duration, one step each frame.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.5f;
    private float m_factor;
    private int m_direction;

    public void Play(bool forward) => m_direction = forward ? 1 : -1;

    protected void Update()
    {
        if (m_direction == 0)
            return;
        m_factor = Math.Clamp(m_factor + m_direction * Time.deltaTime / duration, 0, 1);
        if (m_factor == 0 || m_factor == 1)
            m_direction = 0;
        Apply(m_factor);
    }

    protected abstract void Apply(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

/// <summary>Fades the sprite on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from;
    public float to = 1;

    protected override void Apply(float factor) => GetComponent<UISprite>().alpha = from + (to - from) * factor;
}
