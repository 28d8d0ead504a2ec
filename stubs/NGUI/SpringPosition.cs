// Stands in for NGUI's SpringPosition and SpringPanel: while enabled, each frame moves the object's
// local position part of the way to target; on arrival it snaps there and disables itself.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target;

    void Update()
    {
        transform.localPosition = SpringStep.Toward(this, transform.localPosition, target);
    }
}

/// <summary>
/// Scrolls a UIPanel: moves the panel to target and shifts its clipOffset the opposite way, so the
/// clipped window stays where it is on screen while the content scrolls.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = SpringStep.Toward(this, before, target);
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector2 offset = panel.clipOffset;
            offset.x -= after.x - before.x;
            offset.y -= after.y - before.y;
            panel.clipOffset = offset;
        }
    }
}

static class SpringStep
{
    // Fraction of the remaining distance closed per second, as a rate: about 28% per 1/30 s frame.
    const float Strength = 10f;
    const float Close = 0.01f;

    /// <summary>
    /// One frame of spring motion from pos to target; disables the spring once it arrives.
    /// </summary>
    public static Vector3 Toward(Behaviour spring, Vector3 pos, Vector3 target)
    {
        Vector3 next = pos + (target - pos) * (1f - Mathf.Exp(-Strength * Time.deltaTime));
        if ((target - next).magnitude < Close)
        {
            spring.enabled = false;
            return target;
        }
        return next;
    }
}
