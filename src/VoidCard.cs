/*
 * Flies a card from a source transform to a target card in 0.2 seconds. Setting must run once
 * first, to fetch the tweens and register ActionFinished. ActionTweenPositionGo copies the
 * target's size, world position and rotation into the tweens, activates itself and plays the deal
 * sound. When the move finishes, the target is shown, both tweens are zeroed and this object is
 * hidden.
 */
using UnityEngine;

public class VoidCard : MonoBehaviour {

    public CardManager cardManager;

    public TweenPosition tp;
    public TweenRotation tr;

    public GameObject activeObj;

    float moveDuration = 0.2f;

    // Use this for initialization
    public void Setting ()
    {
        tp = GetComponent<TweenPosition>();
        tp.worldSpace = true;
        tr = GetComponent<TweenRotation>();
        EventDelegate.Add(tp.onFinished, ActionFinished);

        tp.duration = moveDuration;
        tr.duration = moveDuration;
    }

    public void ActionTweenPositionGo(Transform from, GameObject activeobj)
    {
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;

        tp.from = from.position;
        tp.to = activeobj.transform.position;
        tr.from = from.eulerAngles;
        tr.to = activeobj.transform.eulerAngles;
        GetComponent<UIWidget>().width = activeobj.GetComponent<UIWidget>().width;
        GetComponent<UIWidget>().height = activeobj.GetComponent<UIWidget>().height;
        activeObj = activeobj;
        gameObject.SetActive(true);

        cSingleton<SoundManager>.instance.DistributePlay();
    }

    void ActionFinished()
    {
        // Unity's bool check skips a target destroyed mid-flight. Clearing the reference stops it
        // from being shown twice.
        if (activeObj)
        {
            activeObj.SetActive(true);
            activeObj = null;
        }

        // Zeroing position, rotation and both tweens before deactivating gives the next flight a
        // clean start.
        transform.localPosition = Vector3.zero;
        tp.from = Vector3.zero;
        tp.to = Vector3.zero;
        tp.ResetToBeginning();
        tp.PlayForward();

        transform.localEulerAngles = Vector3.zero;
        tr.from = Vector3.zero;
        tr.to = Vector3.zero;
        tr.ResetToBeginning();
        tr.PlayForward();
        gameObject.SetActive(false);
    }
}
