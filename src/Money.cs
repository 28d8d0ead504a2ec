/*
 * Moves a coin sprite between two world positions. Setting caches its tweens and must run before
 * Go or VictoryUserGo. Go plays a half-second move. VictoryUserGo adds a fade, and when the fade
 * finishes the object hides and resets to white for reuse.
 */
using UnityEngine;

public class Money : MonoBehaviour {

    public TweenPosition tp;
    public UISprite moneySprite;
    public TweenAlpha ta;

    // Use this for initialization
    public void Setting ()
    {
        tp = GetComponent<TweenPosition>();
        moneySprite = GetComponent<UISprite>();
        ta = GetComponent<TweenAlpha>();
        EventDelegate.Add(ta.onFinished, OnVictoryUserEnd);

        // World-space tweening lets Go take world positions directly.
        tp.worldSpace = true;

        tp.enabled = false;
        ta.enabled = false;
    }

    public void Init()
    {
        // Init parks the coin and both tween endpoints at the world origin.
        transform.position = Vector3.zero;
        tp.from = Vector3.zero;
        tp.to = Vector3.zero;
    }

    public void Go(Vector3 start,Vector3 end)
    {
        tp.from = start;
        tp.to = end;
        tp.ResetToBeginning();
        tp.PlayForward();
        tp.duration = 0.5f;
        gameObject.SetActive(true);
    }

    public void VictoryUserGo(Vector3 start, Vector3 end)
    {
        Go(start, end);
        ta.ResetToBeginning();
        ta.PlayForward();
        ta.duration = 0.5f;
    }

    void OnVictoryUserEnd()
    {
        gameObject.SetActive(false);
        moneySprite.color = Color.white;
    }
}
