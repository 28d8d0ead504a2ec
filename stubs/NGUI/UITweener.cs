// Stands in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenRotation).
// An enabled tween plays: each frame it moves from `from` towards `to` by game time, and after
// `duration` it applies `to`, disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;

    /// <summary>
    /// Plays on from where the tween stands.
    /// </summary>
    public void PlayForward()
    {
        enabled = true;
    }

    /// <summary>
    /// Goes back to the start and applies `from`; does not start or stop the tween.
    /// </summary>
    public void ResetToBeginning()
    {
        mFactor = 0f;
        Apply(0f);
    }

    void Update()
    {
        // Duration is read every frame, so a change made while playing counts. The small margin
        // keeps summed frame times from missing the last frame by a rounding error.
        mFactor = duration > 0f ? mFactor + Time.deltaTime / duration : 1f;
        if (mFactor < 1f - 1e-4f)
        {
            Apply(mFactor);
            return;
        }
        mFactor = 1f;
        Apply(1f);
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    /// <summary>
    /// Applies the value at this fraction of the tween (0 = from, 1 = to).
    /// </summary>
    protected abstract void Apply(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>
    /// When true, from and to are world positions; otherwise local ones.
    /// </summary>
    public bool worldSpace;

    protected override void Apply(float factor)
    {
        Vector3 value = from + (to - from) * factor;
        if (worldSpace)
        {
            transform.position = value;
        }
        else
        {
            transform.localPosition = value;
        }
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }
}

public class TweenRotation : UITweener
{
    /// <summary>
    /// Euler angles in degrees.
    /// </summary>
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float factor)
    {
        transform.localEulerAngles = from + (to - from) * factor;
    }
}

/// <summary>
/// Fades the alpha of the widget on the same object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Apply(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            Color color = widget.color;
            color.a = from + (to - from) * factor;
            widget.color = color;
        }
    }
}
