/*
 * Replays the position tween from its start each time StartEffect is called.
 */
using UnityEngine;

public class JangsaEffect : MonoBehaviour {

    public TweenPosition tp;

    public void StartEffect()
    {
        tp.ResetToBeginning();
        tp.PlayForward();
    }
}
