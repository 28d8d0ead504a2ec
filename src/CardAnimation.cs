/*
 * Drives the card sprites of one player slot during the open and close steps, reading cards from
 * GlobalManager.instance dictionaries keyed by player position. Init must run first so spCards is
 * filled. The public methods act as step callbacks: they swap sprite names, tint cards and start
 * follow-up slot animations. On the final reveal they hand off to InGameManager and its
 * EffectManager.
 */
using System.Collections.Generic;
using UnityEngine;


public class CardAnimation : MonoBehaviour
{
    public InGameUserSlot inGameUserSlot;
    public InGameManager inGameManager;
    public UISprite[] spCards;

    public void Init()
    {
        // Only an empty array is replaced; the true argument also collects sprites on inactive
        // children.
        if (spCards.Length == 0)
        {
            spCards = gameObject.GetComponentsInChildren<UISprite>(true);
        }
    }

    void AniOpenPos2()
    {
    }

 
    void AniOpenAll()
    {
        // Positions with no dealt cards leave the sprites untouched. The genealogy dictionary is
        // indexed without a check, so it must hold every position that has cards.
        if (GlobalManager.instance.playersCardsDic.ContainsKey(inGameUserSlot.inGamePlayer.playerPosition))
        {
            List<SutdaCard> list = GlobalManager.instance.playersCardsDic[inGameUserSlot.inGamePlayer.playerPosition];
            List<SutdaCard> listGe = GlobalManager.instance.playerGenealogyDict[inGameUserSlot.inGamePlayer.playerPosition];
            // Cards missing from the genealogy list are drawn first in gray, then the genealogy
            // cards at full white; hand A,B,C with genealogy B,C gives A gray, B white, C white.
            List<SutdaCard> listClone = new List<SutdaCard>();
            foreach (SutdaCard card in list)
            {
                if (listGe.Find(x => x.Equals(card)) == null)
                {
                    listClone.Add(card);
                }
            }
            int sum = 0;
            for (int i = 0; i < listClone.Count; ++i)
            {
                // Cards beyond the number of sprites are dropped.
                if (i >= spCards.Length)
                    break;

                spCards[i].spriteName = Utility.GetCardKey(listClone[i]);
                spCards[i].color = new Color(0.3f, 0.3f, 0.3f);
                sum++;
            }
            foreach (SutdaCard genealogyCard in listGe)
            {
                listClone.Add(genealogyCard);
            }
            // sum marks where the gray cards ended, so only the appended genealogy cards are drawn
            // here.
            for (int i = sum; i < listClone.Count; i++)
            {
                if (i >= spCards.Length)
                    break;

                spCards[i].spriteName = Utility.GetCardKey(listClone[i]);
                spCards[i].color = Color.white;
            }
            listClone.Clear();
        }
    }

    public void AniOpenAllFinished()
    {   
        Debug.Log("other : " + inGameUserSlot.inGamePlayer.playerPosition + ", my" + GlobalManager.instance.myPlayerPos);
        // Only other players get a per-slot genealogy badge from this step.
        if (inGameUserSlot.inGamePlayer.playerPosition != GlobalManager.instance.myPlayerPos)
        {
            inGameManager.effectManager.StartGenealogy(inGameUserSlot.inGamePlayer.playerPosition, GlobalManager.instance.playerGenealogyDict);
        }
        // The next reveal starts before the check; the large final effect plays only when this
        // slot's position equals lastOpenCardAllUserPos.
        inGameManager.NextFinalOpenAnimation();
        if (inGameManager.lastOpenCardAllUserPos == inGameUserSlot.inGamePlayer.playerPosition)
        {
            inGameManager.effectManager.GenealogyEffect();
        }
    }

    public void AniAllCloseCard()
    {
        for (int i = 0; i < spCards.Length; ++i)
        {
            if (spCards[i].gameObject.active == true)
            {
                spCards[i].spriteName = Utility.GetCardKey(null);
                spCards[i].color = new Color(0.3f, 0.3f, 0.3f);
            }
        }
    }

    public void AniOpenPos1FinishedCall()
    {
        // Always shows the local player's first listed card, whatever slot this is; after
        // MyFirstCardSelected reorders that list, index 0 is the first unselected card.
        inGameUserSlot.card1Pos.GetComponent<UISprite>().spriteName =
                         Utility.GetCardKey(GlobalManager.instance.playersCardsDic[GlobalManager.instance.myPlayerPos][0]);
    }

    public void AniMoveRightFinished()
    {
        if (inGameUserSlot.inGamePlayer.playerPosition != GlobalManager.instance.myPlayerPos)
        {
            inGameUserSlot.StartAnimation("AniOpenPos2", 1f);
        }
    }

    public void AniOpenPos2Call()
    {
        // Takes the first card flagged opened; with none, Find returns null and null goes to
        // GetCardKey.
        SutdaCard card = GlobalManager.instance.playersCardsDic[inGameUserSlot.inGamePlayer.playerPosition].Find(x => x.isOpened == true);

        inGameUserSlot.card2Pos.GetComponent<UISprite>().spriteName = Utility.GetCardKey(card);
    }

    public void AniOpenPos3Call_Godori()
    {
        SutdaCard card = GlobalManager.instance.playersCardsDic[inGameUserSlot.inGamePlayer.playerPosition].Find(x => x.isOpened == true);

        inGameUserSlot.card3Pos.GetComponent<UISprite>().spriteName = Utility.GetCardKey(card);
    }
}
