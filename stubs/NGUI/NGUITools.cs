// Stands in for NGUI's small helpers: NGUITools, NGUIText.Alignment and the DoNotObfuscateNGUI
// attribute that src/AnimationOrTween carries.
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.All)]
public class DoNotObfuscateNGUIAttribute : Attribute
{
}

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }
}

public static class NGUITools
{
    /// <summary>
    /// A random whole number from min to max, both included.
    /// </summary>
    public static int RandomRange(int min, int max)
    {
        if (min == max)
        {
            return min;
        }
        return UnityEngine.Random.Range(min, max + 1);
    }

    /// <summary>
    /// Whether a tap reaches the component: it is enabled, its object is active, and the object's
    /// BoxCollider2D, if it has one, is enabled (the game disables colliders to block taps).
    /// </summary>
    internal static bool CanTouch(Behaviour behaviour)
    {
        if (behaviour == null || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
        {
            return false;
        }
        BoxCollider2D box = behaviour.GetComponent<BoxCollider2D>();
        return box == null || box.enabled;
    }
}
