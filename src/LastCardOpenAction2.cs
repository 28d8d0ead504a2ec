/*
 * Runs a drag-to-reveal animation for the player's last card, and Init must run first. StartAction
 * places the effect over the real card, gives both sprites the card's face and starts CoPosCheck.
 * Each frame, CoPosCheck keeps the drag handle on a vertical track and picks one of three hand
 * images by how far the handle has been pulled down. Reaching the lowest range locks the drag and
 * plays the hand-back and card-scale tweens. When the scale tween finishes, the effect hides,
 * resets and runs EndAction.
 */
using UnityEngine;
using System.Collections;

public class LastCardOpenAction2 : MonoBehaviour {
    public TweenPosition tpHandBack;

    public GameObject objHandBack;
    public GameObject objDrag;

    public UIDragDropItem dragDropItem;

    public HandDragItem handDragItem;

    public Transform transRangePos_1;
    public Transform transRangePos_2;

    public TweenScale tsActionCard;
    public UISprite spActionCard;

    GameObject parameterCard;

    public GameObject objFocus;

    InGameManager inGameManager;

    /// <summary>
    /// Handle of the CoPosCheck loop, kept so that EndHandAction can stop it.
    /// </summary>
    Coroutine CoFunction;

    public void Init(InGameManager inGameM)
    {
        inGameManager = inGameM;

        handDragItem.Init();

        objHandBack.SetActive(false);
        objDrag.SetActive(false);

        handDragItem.objHand_1.SetActive(false);
        handDragItem.objHand_2.SetActive(false);
        handDragItem.objHand_3.SetActive(false);

        spActionCard.gameObject.SetActive(false);

        tpHandBack.enabled = false;
        tsActionCard.enabled = false;
        dragDropItem.enabled = true;

        // EndCardScale is registered only here and not in StartAction, so it fires once per scale
        // tween. A second Init call would add it again.
        EventDelegate.Add(tsActionCard.onFinished, EndCardScale);

        objFocus.transform.position = Vector3.zero;
    }

    public void ResetAction()
    {
        objHandBack.SetActive(false);
        objDrag.SetActive(false);

        handDragItem.objHand_1.SetActive(false);
        handDragItem.objHand_2.SetActive(false);
        handDragItem.objHand_3.SetActive(false);

        tpHandBack.enabled = false;
        tsActionCard.enabled = false;
        dragDropItem.enabled = true;
        spActionCard.gameObject.SetActive(false);
        objFocus.SetActive(true);
    }

    public void StartAction(SutdaCard sutdacard,GameObject objcard)
    {
        parameterCard = objcard;

        transform.position = parameterCard.transform.position;
        // The real card gets its face sprite now, so when EndAction activates it, the card already
        // shows the revealed face.
        parameterCard.GetComponent<UISprite>().spriteName = Utility.GetCardKey(sutdacard);
        spActionCard.spriteName = Utility.GetCardKey(sutdacard);
        gameObject.SetActive(true);

        objHandBack.SetActive(true);
        objDrag.SetActive(true);

        handDragItem.objHand_1.SetActive(true);

        CoFunction = StartCoroutine(CoPosCheck());
    }

    IEnumerator CoPosCheck()
    {
        objHandBack.SetActive(true);
        objDrag.SetActive(true);

        handDragItem.objHand_1.SetActive(true);

        spActionCard.gameObject.SetActive(true);

        while (true)
        {
            // A local y above the origin means the handle was pushed upward, so it snaps back and
            // cannot rise past its start.
            if (objDrag.transform.localPosition.y > handDragItem.vecOriginLocalPos.y)
            {
                objDrag.transform.localPosition = handDragItem.vecOriginLocalPos;
            }

            Vector3 pos = objDrag.transform.localPosition;
            pos.z = 0;
            pos.x = 0;
            objDrag.transform.localPosition = pos;

            // posY adds half the widget's height, converted to world units by the y scale, to the
            // handle's world y. For example, height 200 at scale 0.002 adds 0.2.
            float posY = (objDrag.transform.position.y + (objDrag.GetComponent<UIWidget>().height / 2f) * objDrag.transform.localToWorldMatrix.lossyScale.y);
            // Above marker 1 shows hand 1, and between the markers shows hand 2. Anything else
            // shows hand 3 and completes the reveal, including a posY exactly equal to marker 1.
            if(posY > transRangePos_1.position.y)
            {
                handDragItem.objHand_1.SetActive(true);
                handDragItem.objHand_2.SetActive(false);
                handDragItem.objHand_3.SetActive(false);
            }
            else if(posY > transRangePos_2.position.y && posY < transRangePos_1.position.y)
            {
                handDragItem.objHand_2.SetActive(true);
                handDragItem.objHand_1.SetActive(false);
                handDragItem.objHand_3.SetActive(false);
            }
            else
            {
                handDragItem.objHand_3.SetActive(true);
                handDragItem.objHand_1.SetActive(false);
                handDragItem.objHand_2.SetActive(false);

                // Dragging is disabled so the handle cannot move during the finish, and the handle
                // is placed so posY lands exactly on marker 2.
                dragDropItem.enabled = false;
                objFocus.SetActive(false);
                
                objDrag.transform.position = new Vector3(handDragItem.vecOriginWorldPos.x, transRangePos_2.position.y - (objDrag.GetComponent<UIWidget>().height / 2f) * objDrag.transform.localToWorldMatrix.lossyScale.y, 0);
                // The half-second pause keeps hand 3 visible before the hand-back tween and card
                // scale start.
                yield return new WaitForSeconds(0.5f);
                tpHandBack.ResetToBeginning();
                tpHandBack.PlayForward();
                EndHandAction();
            }

            yield return null;
        }
    }

    public void EndHandAction()
    {
        if(CoFunction != null)
        {
            StopCoroutine(CoFunction);
        }
        StartCardScale();
    }

    public void StartCardScale()
    {
        tsActionCard.ResetToBeginning();
        tsActionCard.PlayForward();
        tsActionCard.enabled = true;
    }

    public void EndCardScale()
    {
        gameObject.SetActive(false);
        ResetAction();
        EndAction();
    }
    
    /// <summary>
    /// Clears the global last-card flag even for a dead player. Only a living player gets the card
    /// shown and the genealogy refreshed, and passing false skips the refresh.
    /// </summary>
    public void EndAction(bool genealogyAutoUpdate = true)
    {
        cSingleton<GlobalManager>.instance.isLastCardOpenAction = false;
        if (!cSingleton<GlobalManager>.instance.playersDic[cSingleton<GlobalManager>.instance.myPlayerPos].isDead)
        {
            if (parameterCard != null)
            {
                parameterCard.SetActive(true);
            }

            if (genealogyAutoUpdate)
            {
                inGameManager.effectManager.StartGenealogy(cSingleton<GlobalManager>.instance.myPlayerPos, null);
                inGameManager.genealogyView.MyGenealogy();
            }
        }
    } 
}
