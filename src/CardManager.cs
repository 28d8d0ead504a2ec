/*
 * Deals and reorders cards in the table view. Init pools the VoidCard children and copies the slot
 * array from InGameManager, so it must run before dealing. GiveVoidCard then flies one pooled card
 * to each live player with cards and fires a callback when done. MyFirstCardSelected reorders the
 * local hand inside the shared GlobalManager dictionary and redraws slot 0, while the other
 * methods start slot animations or forward to InGameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CardManager : MonoBehaviour
{
    public InGameManager inGameManager;

    public VoidCard[] voidCards;
    public GameObject slots;
    public InGameUserSlot[] inGameUserSlots;
    public LastCardOpenAction lastCardOpenAction;
    public LastCardOpenAction2 lastCardOpenAction2;
    public LastCardOpenAction3 lastCardOpenAction3;

    public void Init()
    {
        // Without the true argument only active children are found, so cards must be active when
        // Init runs; each is then parked inactive as a free pool entry.
        voidCards = GetComponentsInChildren<VoidCard>();

        foreach (VoidCard card in voidCards)
        {
            card.Setting();
            card.gameObject.SetActive(false);
        }

        inGameUserSlots = inGameManager.inGameUserSlots;

        lastCardOpenAction3.Init(inGameManager);
    }

    /// <summary>
    ///  데이터가 있는 슬롯에게만 인덱스 대로 지급
    /// </summary>
    /// <param name="index"></param>
    /// <param name="callback"></param>
    public void GiveVoidCard(int index, EventDelegate.Callback callback = null)
    {
        StartCoroutine(CoGiveVoidCard(index, callback));
    }

    private IEnumerator CoGiveVoidCard(int index, EventDelegate.Callback callback = null)
    {
        Debug.Log("Void Card Animation Call");
        if (inGameManager)
        {
            // i counts slots, but GetFirstStandardPos maps it to a position, so players are
            // visited in that mapping's order rather than by client slot.
            for (int i = 0; i < inGameUserSlots.Length; ++i)
            {
                //기본포지션 부터 게임시작시 포지션
                PlayerPosition pos = inGameManager.GetFirstStandardPos(i);
                if (GlobalManager.instance.playersCardsDic.ContainsKey(pos))
                {
                    // Players without cards or flagged dead get no card and cost no delay.
                    if(!inGameUserSlots[inGameManager.GetClientSlot(pos)].inGamePlayer.isDie)
                    {
                        VoidCard card = GetReadyCard();
                        if(card)
                        {
                            //pos에 해당하는 슬롯 인덱스 
                            int slotIndex = inGameManager.GetClientSlot(pos);
                            GameObject cardObj = inGameUserSlots[slotIndex].GetCardObjByIndex(index);
                            if (cardObj != null)
                            {
                                card.ActionTweenPositionGo(this.transform, cardObj);
                            }
                            // The 0.1 second wait staggers the cards; when the pool is empty no
                            // card flies and no wait happens.
                            yield return new WaitForSeconds(0.1f);
                        }
                    }
                    
                }
            }
        }
        // The callback runs after the loop even when inGameManager is missing.
        if (callback != null)
        {
            callback();
        }
        yield break;
    }

    /// <summary>
    /// Returns the first inactive pooled card, or null when every card is in use.
    /// </summary>
    private VoidCard GetReadyCard()
    {
        foreach (VoidCard card in voidCards)
        {
            if (card.gameObject.activeSelf == false)
            {
                return card;
            }
        }
        return null;
    }

    public void MyFirstCardSelected(SutdaCard card)
    {
        // This is the shared GlobalManager list, so the reorder is seen by every later reader.
        List<SutdaCard> list = GlobalManager.instance.playersCardsDic[GlobalManager.instance.myPlayerPos];
        SutdaCard selectedCard = list.Find(x => x.Equals(card));
        // Moves the chosen card to the end; hand [X,Y] with X chosen becomes [Y,X].
        list.Remove(selectedCard);
        list.Add(selectedCard);
                
        for (int i = 0; i < list.Count; ++i)
        {
            // The chosen card, now last, goes to card object list.Count without a color change;
            // the others fill objects from 1 upward, dimmed to 0.6. With [Y,X], object 1 shows Y
            // dimmed and object 2 shows X.
            if (i == list.Count - 1)
            {
                inGameUserSlots[0].GetCardObjByIndex(list.Count).GetComponent<UISprite>().spriteName = Utility.GetCardKey(list[i]);
            }
            else
            {
                inGameUserSlots[0].GetCardObjByIndex(i + 1).GetComponent<UISprite>().spriteName = Utility.GetCardKey(list[i]);
                inGameUserSlots[0].GetCardObjByIndex(i + 1).GetComponent<UISprite>().color = new Color(0.6f, 0.6f, 0.6f);
            }
        }
        // The slide-left animation exists only for the 3-card mode (NONE); other modes keep cards in place.
        if (GlobalManager.instance.gameMode == GameMode.NONE)
            inGameUserSlots[0].StartAnimation("AniMoveLeft", 1f);        
    }

    public void OtherUserfirstCardSelected(PlayerPosition pos, SutdaCard card)
    {
        if (GlobalManager.instance.gameMode == GameMode.NONE)
            inGameUserSlots[inGameManager.GetClientSlot(pos)].StartAnimation("AniMoveLeft", 1f);       
    }

    public void GiveCardEndCall(float timer)
    {        
        inGameManager.firstOpenSelect.SetCard(timer);                        
    }
}
