/*
 * Lets the player choose which of their three cards form the hand. OnSelectGenealogy reads the
 * cards from GlobalManager. When Genealogy.GetValueThreeGenealogy returns 0, it fills the pair
 * choices sorted by score; otherwise it shows one three-card choice. It then starts a countdown
 * fill on spTimer. The select buttons send the chosen cards through
 * InGameManager.RequestSelectGenealogy. OffSelectGenealogy stops the timer, hides the panel and
 * destroys the created effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectGenealogy : MonoBehaviour {

    [Serializable]
    public class GenealogyTwoCardsSprite
    {
        public GameObject select;
        public UISprite card1;
        public UISprite card2;
    }

    [Serializable]
    public class GenealogyTreeCardsSprite
    {
        public GameObject select;
        public UISprite card1;
        public UISprite card2;
        public UISprite card3;
    }

    public GenealogyTwoCardsSprite[] genealogyTwoCards;
    public GenealogyTreeCardsSprite genealogyTreeCard;

    public InGameManager inGameManager;
    public EffectGenealogy effectGenealogy;

    public UISprite spTimer;

    /// <summary>
    /// One candidate pair with its Genealogy.GetValueGenealogy score, used to order the choices.
    /// </summary>
    public class GenealogyCards
    {
        public SutdaCard card1;
        public SutdaCard card2;
        public int score;
    }

    public Coroutine coroutineTimer;

    public List<GenealogyCards> genealogyList = new List<GenealogyCards>();
    /// <summary>
    /// Effect clones created by OnSelectGenealogy, which ObjectClear destroys.
    /// </summary>
    public List<GameObject> objList = new List<GameObject>();

    public void Init()
    {
        for (int i = 0; i < genealogyTwoCards.Length; i++)
        {
            // Copying i into j gives each handler its own index. Capturing the shared loop
            // variable i with three buttons would make every click read index 3.
            int j = i;
            UIButton btnSelect = genealogyTwoCards[i].select.GetComponent<UIButton>();
            EventDelegate.Add(btnSelect.onClick, () =>
            {
                // Clicks are ignored unless OnSelectGenealogy has built the three pairs.
                if(genealogyList.Count != 3)
                {
                    return;
                }
                List<Card> cardList = new List<Card>();
                // Copies month, pattern and open state of the chosen pair into Card objects for
                // the request.
                cardList.Add(new Card() { month = genealogyList[j].card1.month, pattern = genealogyList[j].card1.pattern, isOpened = genealogyList[j].card1.isOpened });
                cardList.Add(new Card() { month = genealogyList[j].card2.month, pattern = genealogyList[j].card2.pattern, isOpened = genealogyList[j].card2.isOpened });

                inGameManager.RequestSelectGenealogy(cardList);
            });
        }

        UIButton btnThreeGenealogySelect = genealogyTreeCard.select.GetComponent<UIButton>();
        EventDelegate.Add(btnThreeGenealogySelect.onClick, () =>
        {
            // Reads the cards live from GlobalManager rather than from genealogyList, and does
            // nothing unless this player has exactly three cards.
            if (cSingleton<GlobalManager>.instance.playersCardsDic.ContainsKey(cSingleton<GlobalManager>.instance.myPlayerPos))
            {
                List<SutdaCard> cards = cSingleton<GlobalManager>.instance.playersCardsDic[cSingleton<GlobalManager>.instance.myPlayerPos];

                if (cards.Count != 3)
                {
                    return;
                }

                List<Card> cardList = new List<Card>();
                for (int i = 0; i < cards.Count; i++)
                {
                    cardList.Add(new Card() { month = cards[i].month, pattern = cards[i].pattern, isOpened = cards[i].isOpened });
                }

                inGameManager.RequestSelectGenealogy(cardList);
            }
        });

        gameObject.SetActive(false);
    }

    public void OnSelectGenealogy(float timer)
    {
        genealogyTreeCard.select.SetActive(false);
        for(int i = 0; i < genealogyTwoCards.Length; i++)
        {
            genealogyTwoCards[i].select.SetActive(false);
        }

        List<SutdaCard> cards = cSingleton<GlobalManager>.instance.playersCardsDic[cSingleton<GlobalManager>.instance.myPlayerPos];

        // A result of 0 offers pair choices. Any other value shows the three cards as one hand.
        int result = Genealogy.GetValueThreeGenealogy(cards);
        if (result == 0)
        {
            // Cleared before refilling, so the list holds exactly the pairs 0-1, 1-2 and 0-2.
            genealogyList.Clear();

            genealogyList.Add(new GenealogyCards()
            {
                card1 = cards[0],
                card2 = cards[1],
                score = Genealogy.GetValueGenealogy(cards[0], cards[1])
            });
            genealogyList.Add(new GenealogyCards()
            {
                card1 = cards[1],
                card2 = cards[2],
                score = Genealogy.GetValueGenealogy(cards[1], cards[2])
            });
            genealogyList.Add(new GenealogyCards()
            {
                card1 = cards[0],
                card2 = cards[2],
                score = Genealogy.GetValueGenealogy(cards[0], cards[2])
            });

            // Sorts ascending by score, so scores 5, 12 and 3 display as 3, 5 and 12 in widget
            // order.
            genealogyList.Sort((GenealogyCards x, GenealogyCards y) =>
            {
                return x.score.CompareTo(y.score);
            });

            // genealogyTwoCards must not have more entries than the three pairs. Each entry gets
            // its sprites, an optional effect clone and an enabled select button.
            for (int i = 0; i < genealogyTwoCards.Length; i++)
            {
                genealogyTwoCards[i].card1.spriteName = Utility.GetCardKey(genealogyList[i].card1);
                genealogyTwoCards[i].card2.spriteName = Utility.GetCardKey(genealogyList[i].card2);

                if (effectGenealogy)
                {
                    // The clone is parented under the card's parent and tracked in objList until
                    // ObjectClear.
                    GameObject objEffectGenealogy = GameObject.Instantiate(effectGenealogy.gameObject, genealogyTwoCards[i].card1.gameObject.transform.parent);

                    List<SutdaCard> cardsParameter = new List<SutdaCard>();
                    cardsParameter.Add(genealogyList[i].card1);
                    cardsParameter.Add(genealogyList[i].card2);

                    objEffectGenealogy.GetComponent<EffectGenealogy>().Go(cardsParameter, genealogyTwoCards[i].card2.depth);

                    objList.Add(objEffectGenealogy);
                }

                genealogyTwoCards[i].select.gameObject.SetActive(true);
            }
        }
        else
        {
            genealogyTreeCard.card1.spriteName = Utility.GetCardKey(cards[0]);
            genealogyTreeCard.card2.spriteName = Utility.GetCardKey(cards[1]);
            genealogyTreeCard.card3.spriteName = Utility.GetCardKey(cards[2]);
            genealogyTreeCard.select.SetActive(true);


            if (effectGenealogy)
            {
                GameObject objEffectGenealogy = GameObject.Instantiate(effectGenealogy.gameObject, genealogyTreeCard.card1.gameObject.transform.parent);

                objEffectGenealogy.GetComponent<EffectGenealogy>().Go(cards, genealogyTreeCard.card3.depth);

                objList.Add(objEffectGenealogy);
            }
        }

        gameObject.SetActive(true);

        // Stopping any previous timer keeps a single countdown driving spTimer.
        if (coroutineTimer != null)
        {
            StopCoroutine(coroutineTimer);
            coroutineTimer = null;
        }

        coroutineTimer = StartCoroutine(CoTimer(timer));
    }
    
    /// <summary>
    /// Drains the fill from 1 by frame time. With timer 10, after 2.5 seconds the fill is 7.5 / 10
    /// = 0.75. The loop runs until something stops it.
    /// </summary>
    IEnumerator CoTimer(float timer)
    {
        spTimer.fillAmount = 1;
        float startTimer = timer;

        while(true)
        {
            timer -= Time.deltaTime;
            spTimer.fillAmount = timer / startTimer;

            yield return null;
        }
    }

    /// <summary>
    /// Must be called to end the selection, since the timer loop never finishes by itself and the
    /// effect clones stay until ObjectClear.
    /// </summary>
    public void OffSelectGenealogy()
    {
        if (coroutineTimer != null)
        {
            StopCoroutine(coroutineTimer);
            coroutineTimer = null;
        }
        gameObject.SetActive(false);
        ObjectClear();
    }

    void ObjectClear()
    {
        for(int i = 0; i < objList.Count; i++)
        {
            Destroy(objList[i]);
        }
        objList.Clear();
    }
}
