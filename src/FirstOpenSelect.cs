using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// After the deal, lets the player pick which of the dealt cards to show to the table. When the
/// timer runs out the first card is shown.
/// </summary>
public class FirstOpenSelect : MonoBehaviour
{
    public UISprite[] cards;
    public UISprite spTimer;
    public InGameManager inGameManager;

    private Coroutine coroutineTimer;
    private bool isSelected = false;

    public void Init()
    {
        for (int i = 0; i < cards.Length; i++)
        {
            // Copied per iteration so each button's closure keeps its own index.
            int j = i;
            EventDelegate.Add(cards[i].GetComponent<UIButton>().onClick, () =>
            {
                Select(j);
            });
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows my dealt cards; a seat that was not dealt into this hand has nothing to show.
    /// </summary>
    public void SetCard(float timer)
    {
        if (!cSingleton<GlobalManager>.instance.playersCardsDic.ContainsKey(cSingleton<GlobalManager>.instance.myPlayerPos))
        {
            return;
        }

        List<SutdaCard> list = cSingleton<GlobalManager>.instance.playersCardsDic[cSingleton<GlobalManager>.instance.myPlayerPos];

        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].gameObject.SetActive(i < list.Count);
            if (i < list.Count)
            {
                cards[i].spriteName = Utility.GetCardKey(list[i]);
            }
        }

        isSelected = false;
        gameObject.SetActive(true);

        if (coroutineTimer != null)
        {
            StopCoroutine(coroutineTimer);
        }
        coroutineTimer = StartCoroutine(CoTimer(timer));
    }

    /// <summary>
    /// Sends one choice per deal; the panel closes when the server confirms it (Off).
    /// </summary>
    void Select(int index)
    {
        if (isSelected)
        {
            return;
        }
        isSelected = true;

        cSingleton<SoundManager>.instance.Buttoneffectpaly();
        inGameManager.RequestOpenCard(cSingleton<GlobalManager>.instance.playersCardsDic[cSingleton<GlobalManager>.instance.myPlayerPos][index]);
    }

    IEnumerator CoTimer(float timer)
    {
        spTimer.fillAmount = 1;
        float startTimer = timer;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            spTimer.fillAmount = timer / startTimer;

            yield return null;
        }

        coroutineTimer = null;
        Select(0);
    }

    public void Off()
    {
        if (coroutineTimer != null)
        {
            StopCoroutine(coroutineTimer);
            coroutineTimer = null;
        }
        gameObject.SetActive(false);
    }
}
