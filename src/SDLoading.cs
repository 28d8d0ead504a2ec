/*
 * Holds a rotation tween reference and has no behavior of its own.
 */
using UnityEngine;

public class SDLoading : MonoBehaviour
{
    public TweenRotation tr;

}
