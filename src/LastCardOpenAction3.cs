/*
 * Runs the last-card reveal with the drag handled by HandDragDropItem. StartLastCardAction shows
 * the effect over the real card with both sprites set to its face. When the drag item reports
 * completion, the action card's scale tween runs. When that tween finishes, the real card hides
 * and EndLastCardAction runs: it clears the global flag, re-shows the card for a living player,
 * restores the scale and hides the effect.
 */
using UnityEngine;

public class LastCardOpenAction3 : MonoBehaviour {

    public HandDragDropItem handDragDropItem;

    public GameObject objActionCard;
    public Vector3 vac3StartActionCardScale;
    public TweenScale tsActionCard;

    GameObject parameterCard;

    InGameManager inGameManager;

    public GameObject objFocus;

    // Use this for initialization
    public void Init(InGameManager inGameM)
    {
        inGameManager = inGameM;

        handDragDropItem.Init(() => {
            StartCardScaleAction();
        
        });
        EventDelegate.Add(tsActionCard.onFinished, ActionCardScaleActionFinished);

        // LastCardActionReset restores the scale captured here, so every run's tween starts from
        // the same size.
        vac3StartActionCardScale = objActionCard.transform.localScale;

        gameObject.SetActive(false);

        objFocus.transform.position = Vector3.zero;
    }

    public void StartLastCardAction(SutdaCard sutdacard, GameObject objcard)
    {
        gameObject.SetActive(true);
        parameterCard = objcard;
        transform.position = objcard.transform.position;
        parameterCard.GetComponent<UISprite>().spriteName = Utility.GetCardKey(sutdacard);
        objActionCard.GetComponent<UISprite>().spriteName = Utility.GetCardKey(sutdacard);
        objActionCard.SetActive(true);

        objFocus.SetActive(true);
        objFocus.transform.position = Vector3.zero;

        handDragDropItem.StartHandAction();
    }

    void StartCardScaleAction()
    {
        objFocus.SetActive(false);

        tsActionCard.ResetToBeginning();
        tsActionCard.PlayForward();
        tsActionCard.enabled = true;
    }

    void ActionCardScaleActionFinished()
    {
        // The card is hidden here and, for a living player, shown again at once by
        // EndLastCardAction. For a dead player it stays hidden.
        parameterCard.gameObject.SetActive(false);
        EndLastCardAction();
    }

    public void EndLastCardAction(bool genealogyAutoUpdate = true)
    {
        objFocus.SetActive(false);

        cSingleton<GlobalManager>.instance.isLastCardOpenAction = false;
        if (!cSingleton<GlobalManager>.instance.playersDic[cSingleton<GlobalManager>.instance.myPlayerPos].isDead)
        {
            if (parameterCard != null)
            {
                parameterCard.SetActive(true);
                // Clearing the reference makes a later EndLastCardAction call skip re-showing the
                // card.
                parameterCard = null;
            }

            if (genealogyAutoUpdate)
            {
                inGameManager.effectManager.StartGenealogy(cSingleton<GlobalManager>.instance.myPlayerPos, null);
                inGameManager.genealogyView.MyGenealogy();
            }
        }

        LastCardActionReset();
        gameObject.SetActive(false);
    }

    void LastCardActionReset()
    {
        objActionCard.gameObject.SetActive(false);
        objActionCard.transform.localScale = vac3StartActionCardScale;
        tsActionCard.enabled = false;
    }
}
