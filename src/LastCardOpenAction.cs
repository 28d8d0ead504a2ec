/*
 * Runs the reveal of the last card, a cover sprite placed over a card slot that the player drags
 * downward. Init fetches the cover's button and tweens and registers OnCorverClick,
 * CardOpenActionFinished and CardScaleFinished as callbacks, so it comes before StartAction.
 * StartAction moves the object onto the slot and starts two coroutines. One keeps the cover on its
 * starting x and at or below its starting y, and calls CardOpenAction once the cover is dragged
 * past a threshold; the other calls it after five seconds. When the cover's position tween
 * finishes, the card plays a scale tween, and the end of that tween calls EndAction to restore
 * everything.
 */
using UnityEngine;
using System.Collections;

public class LastCardOpenAction : MonoBehaviour
{
    public Coroutine coroutineDrag;
    public Coroutine coroutineTimer;
    public bool isOpen = false;

    public GameObject objCorver;
    public UIButton btnCorver;
    public TweenPosition tpCorver;
    public Transform tweenPsEndPos;

    public GameObject objCard;
    public TweenScale tsCard;
    public Vector3 initPos = Vector3.zero;
    public Vector3 prevPos = Vector3.zero;
    /// <summary>
    /// Drag distance in the object's local units; CoCardMove scales it by lossyScale.y, so with
    /// range 10 and scale 0.002 the cover must drop 0.02 world units below initPos.
    /// </summary>
    public float axisYRange = 10.0f;
    public GameObject parameterCard;
    public InGameManager inGameManager;

    public void Init()
    {
        if (objCorver)
        {
            btnCorver = objCorver.GetComponent<UIButton>();
            tpCorver = objCorver.GetComponent<TweenPosition>();
            tpCorver.enabled = false;
            tpCorver.worldSpace = true;
            initPos = objCorver.transform.position;
            prevPos = objCorver.transform.position;
            objCorver.SetActive(false);

            EventDelegate.Add(btnCorver.onClick, OnCorverClick);
            EventDelegate.Add(tpCorver.onFinished, CardOpenActionFinished);
        }

        if (objCard)
        {
            tsCard = objCard.GetComponent<TweenScale>();
            tsCard.enabled = false;
            objCard.SetActive(false);

            EventDelegate.Add(tsCard.onFinished, CardScaleFinished);
        }

        gameObject.SetActive(false);
    }

    public void StartAction(SutdaCard card, GameObject cardPos)
    {
        parameterCard = cardPos;
        transform.position = cardPos.transform.position;
        // The start positions are read after the object moves onto the slot, since the cover moves
        // with it.
        initPos = objCorver.transform.position;
        prevPos = objCorver.transform.position;

        gameObject.SetActive(true);

        objCorver.SetActive(true);

        objCard.GetComponent<UISprite>().spriteName = Utility.GetCardKey(card);
        cardPos.GetComponent<UISprite>().spriteName = Utility.GetCardKey(card);

        coroutineDrag = StartCoroutine(CoCardMove());
        coroutineTimer = StartCoroutine(CoTimer());
    }

    IEnumerator CoTimer()
    {
        bool isLoop = true;

        while (isLoop)
        {
            yield return new WaitForSeconds(5.0f);
            // After one five-second wait the card is opened, unless isOpen is already set.
            if (!isOpen)
            {
                Debug.Log("timer -> Card Open");
                CardOpenAction();
            }
            isLoop = false;
        }
        yield return null;
    }

    IEnumerator CoCardMove()
    {
        
        objCard.SetActive(true);

        while (true)
        {
            Vector3 pos = objCorver.transform.position;
            // prevPos is not changed in this loop, so the cover stays on its starting x and cannot
            // rise above its starting y.
            pos.x = prevPos.x;
            if(pos.y > prevPos.y)
            {
                pos.y = prevPos.y;
            }

            objCorver.transform.position = pos;
            
            // Once isOpen is set, the threshold is no longer checked.
            if (!isOpen)
            {
                if(initPos.y - axisYRange * this.transform.localToWorldMatrix.lossyScale.y > pos.y)
                {
                    Debug.Log("Drag -> Card Open");
                    CardOpenAction();
                }
            }

            yield return null;
        }
    }

    void CoroutineStop()
    {
        if (coroutineTimer != null)
        {
            StopCoroutine(coroutineTimer);
            // Handles are cleared, so a second call does nothing.
            coroutineTimer = null;
        }

        if (coroutineDrag != null)
        {
            StopCoroutine(coroutineDrag);
            coroutineDrag = null;
        }
    }

    public void CardOpenAction()
    {
    }

    void CardOpenActionFinished()
    {
        objCorver.SetActive(false);
        prevPos = initPos;
        CardScaleAction();
    }

    void CardScaleAction()
    {
        CoroutineStop();
        // Setting isOpen keeps the timer and the drag loop from calling CardOpenAction again.
        isOpen = true;
        tsCard.from = new Vector3(1.08f, 1.08f,0);
        tsCard.to = Vector3.one;
        tsCard.ResetToBeginning();
        tsCard.PlayForward();
        tsCard.enabled = true;
    }

    void CardScaleFinished()
    {
        EndAction();
    }

    public void EndAction(bool genealogyAutoUpdate = true)
    {
        CoroutineStop();
        cSingleton<GlobalManager>.instance.isLastCardOpenAction = false;

        objCorver.SetActive(false);
        tpCorver.enabled = false;
        objCorver.transform.position = initPos;
        prevPos = initPos;
        objCard.SetActive(false);
        tsCard.enabled = false;

        isOpen = false;
        objCard.GetComponent<UISprite>().spriteName = Utility.GetCardKey(null);

        // The indexer requires an entry for the local position in playersDic; the slot card and
        // genealogy are shown only while that player is alive.
        if (!(cSingleton<GlobalManager>.instance.playersDic[cSingleton<GlobalManager>.instance.myPlayerPos].isDead))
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

        gameObject.SetActive(false);
    }

    void OnCorverClick()
    {
        Debug.Log("Click -> Card Open");
        CardOpenAction();
    }
}
