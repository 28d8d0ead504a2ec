/*
 * Drives a hand sprite that the player drags straight down. StartHandAction resets state and
 * starts a per-frame loop that keeps the object on its vertical axis, never above its origin, and
 * swaps the sprite as the top marker passes two range transforms. When it passes the lower one,
 * the position freezes; half a second later the loop stops, a centering loop starts, the
 * tpHandBack tween plays and the callback runs. The tween's finish stops the centering loop and
 * resets everything. Init must run first, since it caches the collider, the start position and the
 * tween hook.
 */
using UnityEngine;
using System.Collections;

public class HandDragDropItem : MonoBehaviour
{
	public GameObject objHand_1;
	public GameObject objHand_2;
	public GameObject objHand_3;
    public UISprite spNewHand_1;
    public Transform transNewHandTop;
    public SpringPosition sp;
    public TweenPosition tpHandBack;
    public GameObject objHandBack;

    public delegate void VoidDelegate();
    private VoidDelegate callback;
    public Vector3 vec3StartHandBackLocalPos;
    public Vector3 vec3StartLocalPosHand_1;
    public Vector3 vec3StartWorldPosHand_1;
    public Vector3 vec3StartLocalPosHand_2;
    public Vector3 vec3StartWorldPosHand_2;
    public Vector3 vec3StartLocalPosHand_3;
    public Vector3 vec3StartWorldPosHand_3;
    private BoxCollider2D colliderBox;

    public Vector3 vec3HanddragDropItemEndLocalPos;

    public bool isHandActionEnd = false;

    public Coroutine CoFunction;

    public void Init( VoidDelegate del = null)
	{
        // A null argument keeps any callback from an earlier Init.
        if (del != null)
        {
            callback = del; 
        }
        objHand_1.SetActive(false);
		objHand_2.SetActive(false);
		objHand_3.SetActive(false);
        spNewHand_1.gameObject.SetActive(false);
        spNewHand_1.transform.localPosition = Vector3.zero;
        EventDelegate.Add(tpHandBack.onFinished, TweenPositionFinished);
        vec3StartHandBackLocalPos = objHandBack.transform.localPosition;

        colliderBox = GetComponent<BoxCollider2D>();
	}

	public void ResetHand()
	{
        colliderBox.enabled = true;
        transform.localPosition = Vector3.zero;
        spNewHand_1.transform.localPosition = Vector3.zero;
		spNewHand_1.gameObject.SetActive(false);
        isHandActionEnd = false;
        objHandBack.SetActive(false);
        objHandBack.transform.localPosition = vec3StartHandBackLocalPos;
	}

	public void StartHandAction()
	{
		ResetHand();
        spNewHand_1.gameObject.SetActive(true);
        objHandBack.SetActive(true);

        CoFunction = StartCoroutine(CoHandAction());
	}
    private IEnumerator CoHandAction()
    {
        while (true)
        {
            UIDragObject dragobject = GetComponent<UIDragObject>();
            if (dragobject != null)
            {
                // While the drag object is not pressed, the SpringPosition is switched back on.
                if(dragobject.mPressed == false)
                {
                    sp.enabled = true;
                }
            }
            // Only downward movement is allowed: a y above 0 snaps back to the origin, and x and z
            // are zeroed every frame.
            if (transform.localPosition.y > 0.0f)
            {
                transform.localPosition = Vector3.zero;
            }
            Vector3 pos = transform.localPosition;
            pos.z = 0;
            pos.x = 0;
            transform.localPosition = pos;
            // hand_1 shows above the first marker and hand_2 between the markers; the third sprite
            // is set only once, when neither range holds.
            if (transNewHandTop.position.y > transRangePos_1.position.y)// objDragDropItem 내려갔을 때
            {
                spNewHand_1.spriteName = "hand_1";
            }
            else if (transRangePos_2.position.y < transNewHandTop.position.y && transNewHandTop.position.y < transRangePos_1.position.y)
            {
                spNewHand_1.spriteName = "hand_2";
            }
            else if (isHandActionEnd == false)
            {
                spNewHand_1.spriteName = "hand_3";
                isHandActionEnd = true;
                vec3HanddragDropItemEndLocalPos = transform.localPosition;
                StartCoroutine(CoHandActionFinished());

                // Resets Unity's input axes for this frame.
                Input.ResetInputAxes();
            }
            if (isHandActionEnd == true)
            {
                // Holds the frozen position until CoHandActionFinished stops this loop.
                transform.localPosition = vec3HanddragDropItemEndLocalPos;
            }
            yield return null;
        }
    }
    private IEnumerator CoHandActionFinished()
    {
        bool isEnd = false;
        while (!isEnd)
        {
            // The loop body runs only once, after a 0.5 second wait.
            yield return new WaitForSeconds(0.5f);
            isEnd = true;
            StopCoroutine(CoFunction);
            centerFix = StartCoroutine(CoCenterFix());
            tpHandBack.ResetToBeginning();
            tpHandBack.PlayForward();
            tpHandBack.enabled = true;
            if (callback != null)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// Handle for the centering loop, stopped when tpHandBack finishes.
    /// </summary>
    private Coroutine centerFix;
    private IEnumerator CoCenterFix()
    {
        while (true)
        {

            Vector3 pos = transform.localPosition;
            pos.z = 0;
            pos.x = 0;
            transform.localPosition = pos;
            yield return null;
        }
    }
    private void TweenPositionFinished()
    {
        // This is null if the finish sequence never started; in that case only the reset runs.
        if(centerFix != null)
        {
            StopCoroutine(centerFix);
        }
        ResetHand();
    }
    public Transform transRangePos_1;
    public Transform transRangePos_2;
}
