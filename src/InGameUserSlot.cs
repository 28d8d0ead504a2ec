/*
 * Controls one seat at the table: its player panel, up to six card slots, badges, turn timer, win
 * sprite and the Animator that moves the cards. Init records each slot's starting local position
 * and then calls ResetSlot, which writes those positions back, so Init has to run before any
 * reset. SetPlayer, SetCards and the open and die methods are driven by GlobalManager state. Its
 * gameMode picks between three-card and Godori animation names, and its rematch value (TIE or
 * FOUR_NINE) switches to the re-game variants. The timer coroutine drains a progress bar to zero
 * and, for the local player only, plays a spoken five-to-one countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameUserSlot : MonoBehaviour
{
    public InGamePlayerInfo inGamePlayer;
    public GameObject bgObj;
    public CardAnimation cardAni;

    public GameObject card1Pos;
    public GameObject card2Pos;
    public GameObject card3Pos;
    public GameObject card4Pos;
    public GameObject card5Pos;
    public GameObject card6Pos;

    public GameObject moneyStartPos;
    public Animator animator;

    public UISprite progressbar;
    /// <summary>
    /// Handles of the running timer and countdown coroutines, kept so SetTimer and StopTimer can
    /// stop them before a new turn.
    /// </summary>
    Coroutine coFunction;
    Coroutine coOneSecondSound;

    /// <summary>
    /// Captured by Init from the card slots and written back by ResetSlot; each stays zero when its
    /// slot is null.
    /// </summary>
    public Vector3 startPos1 = Vector3.zero;
    public Vector3 startPos2 = Vector3.zero;
    public Vector3 startPos3 = Vector3.zero;
    public Vector3 startPos4 = Vector3.zero;
    public Vector3 startPos5 = Vector3.zero;
    public Vector3 startPos6 = Vector3.zero;

    public SkillAction skillAction;
    public GameObject firstObj;
    public GameObject currentSlot;
    public GameObject sideBetting;
    public GameObject limitBatting;
    public GameObject allIn;
    public UISprite spWin;
    public TweenScale tsWin;
    public InGameManager inGameManager;
    public UILabel lossMoney;

    public void Init()
    {
        // Positions are captured before ResetSlot runs below, because ResetSlot copies these
        // values back onto the slots.
        if (card1Pos != null)
            startPos1 = card1Pos.transform.localPosition;

        if (card2Pos != null)
            startPos2 = card2Pos.transform.localPosition;

        if (card3Pos != null)
            startPos3 = card3Pos.transform.localPosition;

        if (card4Pos != null)
            startPos4 = card4Pos.transform.localPosition;

        if (card5Pos != null)
            startPos5 = card5Pos.transform.localPosition;

        if (card6Pos != null)
            startPos6 = card6Pos.transform.localPosition;

        skillAction.Init();
        firstObj.SetActive(false);
        progressbar.gameObject.SetActive(false);
        sideBetting.SetActive(false);
        limitBatting.SetActive(false);
        allIn.SetActive(false);
        // The seat stays hidden until SetPlayer activates it.
        gameObject.SetActive(false);
        cardAni.Init();
        ResetSlot();

        spWin.gameObject.SetActive(false);
        lossMoney.text = string.Empty;
    }

    public void SetPlayer(SutdaPlayer player, PlayerPosition pos)
    {
        gameObject.SetActive(true);
        if (inGamePlayer)
        {
            inGamePlayer.SetPlayerInfo(player, pos);
        }

        // The all-in badge is only switched on here; ResetSlot, Die and LeavePlayer turn it off.
        if (player.isAllIn == true)
            allIn.SetActive(true);
    }

    public void SetLossMoney(long money)
    {
        // A zero loss clears the label instead of showing a formatted zero.
        if (money == 0)
            lossMoney.text = string.Empty;
        else
            lossMoney.text = Utility.GetLongToString(money);
    }

    public void SetCards(List<SutdaCard> cardlist)
    {
        if (cardlist.Count > 0)
        {
            // The comparison puts unopened cards ahead of opened ones; List.Sort is unstable, so
            // the order inside each group is not preserved.
            cardlist.Sort(delegate (SutdaCard x, SutdaCard y)
            {
                if (x.isOpened && !y.isOpened) return 1;
                else if (!x.isOpened && y.isOpened) return -1;
                else return 0;
            });

            // With six cards the third card is moved to the end, so a,b,c,d,e,f becomes
            // a,b,d,e,f,c.
            if (cardlist.Count == 6)
            {
                SutdaCard sup = cardlist[2];
                cardlist.Remove(sup);
                cardlist.Add(sup);
            }
        }

        // Card i goes to slot i+1; GetCardObjByIndex returns null past six, so any further cards
        // are skipped.
        for (int i = 0; i < cardlist.Count; i++)
        {
            GameObject go = GetCardObjByIndex(i + 1);
            if (go != null)
            {
                go.SetActive(true);
                // Faces are drawn only for opened cards and only outside the OPEN_CARD state;
                // unopened cards keep the sprite ResetSlot left on the slot.
                if (cardlist[i].isOpened
                    && cSingleton<GlobalManager>.instance.gameState != GameState.OPEN_CARD)
                {
                    // In GameMode.NONE the face of every opened card is drawn on card2Pos, while
                    // slot i+1 is still activated above.
                    if(cSingleton<GlobalManager>.instance.gameMode == GameMode.NONE)
                    {
                        go = card2Pos;
                    }


                    go.GetComponent<UISprite>().spriteName = Utility.GetCardKey(cardlist[i]);
                }
            }
        }
    }

    public void LeavePlayer()
    {
        if (inGamePlayer)
        {
            inGamePlayer.RemovePlayerInfo();
        }
        allIn.SetActive(false);
        currentSlot.SetActive(false);
        spWin.gameObject.SetActive(false);

        gameObject.SetActive(false);
    }

    public void StartAnimation(string anikey, float p_speed = 1.0f)
    {   
        Debug.Log("Aniamtion : " + anikey);

        if (animator)
        {
            animator.speed = p_speed;
            // Layer -1 plays the first state with this name, and normalized time 0 restarts it
            // from the beginning even if it is already playing.
            animator.Play(anikey, -1, 0);

            // The four open-all animations clear the player's card-open flag.
            if (anikey == "AniOpenAll" 
                || anikey == "AniReGameOpenAll"
                || anikey == "AniOpenAll_Godori"
                || anikey == "AniReGameOpenAll_Godori")
            {
                inGamePlayer.isCardOpen = false;
            }
        }
    }

    public void GoldUpdate(long value)
    {
        // Zero or negative gold shows the all-in badge; a positive value does not hide it.
        if (value <= 0)
        {
            allIn.SetActive(true);
        }

        inGamePlayer.GoldUpdate(value);
    }

    public void SetTimer(float time)
    {
        // Unity cannot start coroutines on an inactive object, so an inactive seat gets no timer
        // at all.
        if (!this.gameObject.active)
            return;

        progressbar.fillAmount = 1.0f;

        // A running timer is stopped first, which also hides the bar and stops the local timer
        // sound before both are restarted below.
        if (coFunction != null || coOneSecondSound != null)
        {
            StopTimer();
        }

        if (inGamePlayer.playerPosition == cSingleton<GlobalManager>.instance.myPlayerPos)
        {
            cSingleton<SoundManager>.instance.OnTimerEffect();
        }

        coFunction = StartCoroutine(CoTime(time));
        progressbar.gameObject.SetActive(true);
    }

    public void Revival()
    {
        inGamePlayer.Revival();
    }

    IEnumerator CoTime(float time)
    {
        bool isFiveSecondsVoice = false;
        float beginTime = time;

        // With a non-positive time the loop never runs, so the division below never uses a zero
        // beginTime and the bar hides at once.
        while (time > 0)
        {
            time -= Time.deltaTime;
            // The bar shows the remaining fraction: with 15 seconds, after 10 seconds it is 5 / 15
            // ≈ 0.33 and the countdown begins.
            progressbar.fillAmount = time / beginTime;

            // The countdown starts once, at five seconds left, and only on the local player's
            // seat.
            if(inGamePlayer.playerPosition == cSingleton<GlobalManager>.instance.myPlayerPos && !isFiveSecondsVoice && time <= 5)
            {
                isFiveSecondsVoice = true;

                coOneSecondSound = StartCoroutine(OneSecondSound());
            }

            yield return null;
        }

        OffTimer();
    }

    public void StopTimer()
    {
        // Stopping both coroutines keeps the spoken countdown from outliving the bar it belongs
        // to.
        if (coFunction != null)
        {
            StopCoroutine(coFunction);
        }

        if (coOneSecondSound != null)
        {
            StopCoroutine(coOneSecondSound);
        }

        OffTimer();

        if (inGamePlayer.playerPosition == cSingleton<GlobalManager>.instance.myPlayerPos)
        {
            cSingleton<SoundManager>.instance.StopTimerEffect();
        }
    }

    IEnumerator OneSecondSound()
    {
        // The break makes the loop body run a single time, saying five down to one a second apart,
        // which matches the seconds left when it starts at five.
        while (true)
        {
            cSingleton<SoundManager>.instance.OnTimerNumber(5);
            yield return new WaitForSeconds(1f);

            cSingleton<SoundManager>.instance.OnTimerNumber(4);
            yield return new WaitForSeconds(1f);

            cSingleton<SoundManager>.instance.OnTimerNumber(3);
            yield return new WaitForSeconds(1f);

            cSingleton<SoundManager>.instance.OnTimerNumber(2);
            yield return new WaitForSeconds(1f);

            cSingleton<SoundManager>.instance.OnTimerNumber(1);
            break;
        }

        yield return null;
    }

    void OffTimer()
    {
        progressbar.gameObject.SetActive(false);
    }

    public GameObject GetCardObjByIndex(int index)
    {
        // Indexes are 1-based; anything outside 1..6 returns null.
        if (1 <= index && index <= 6)
        {
            switch (index)
            {
                case 1: return card1Pos;
                case 2: return card2Pos;
                case 3: return card3Pos;
                case 4: return card4Pos;
                case 5: return card5Pos;
                case 6: return card6Pos;

                default:break;
            }
        }

        return null;
    }

    public void ResetSlot()
    {
        // The first three slots are cleared in every mode, while slots four to six are cleared
        // only in Godori mode.
        card1Pos.GetComponent<UISprite>().spriteName = Utility.GetCardKey(null);
        card2Pos.GetComponent<UISprite>().spriteName = Utility.GetCardKey(null);
        card3Pos.GetComponent<UISprite>().spriteName = Utility.GetCardKey(null);

        card1Pos.GetComponent<UISprite>().color = Color.white;
        card2Pos.GetComponent<UISprite>().color = Color.white;
        card3Pos.GetComponent<UISprite>().color = Color.white;

        card1Pos.SetActive(false);
        card2Pos.SetActive(false);
        card3Pos.SetActive(false);
        if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
        {
            card4Pos.GetComponent<UISprite>().spriteName = Utility.GetCardKey(null);
            card5Pos.GetComponent<UISprite>().spriteName = Utility.GetCardKey(null);
            card6Pos.GetComponent<UISprite>().spriteName = Utility.GetCardKey(null);

            card4Pos.GetComponent<UISprite>().color = Color.white;
            card5Pos.GetComponent<UISprite>().color = Color.white;
            card6Pos.GetComponent<UISprite>().color = Color.white;

            card4Pos.SetActive(false);
            card5Pos.SetActive(false);
            card6Pos.SetActive(false);
        }

        // Positions are restored for all six slots in every mode, from the values Init captured.
        if (card1Pos != null)
            card1Pos.transform.localPosition = startPos1;

        if (card2Pos != null)
            card2Pos.transform.localPosition = startPos2;

        if (card3Pos != null)
            card3Pos.transform.localPosition = startPos3;

        if (card4Pos != null)
            card4Pos.transform.localPosition = startPos4;

        if (card5Pos != null)
            card5Pos.transform.localPosition = startPos5;

        if (card6Pos != null)
            card6Pos.transform.localPosition = startPos6;

        AllInActive(false);
        SideBettingActive(false);
        LimitbattingActive(false);
        spWin.gameObject.SetActive(false);
        skillAction.SkillReset();
        lossMoney.text = string.Empty;

        // The origin-pose animation name depends on the mode, and every non-Godori mode uses the
        // three-card one.
        if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
        {
            StartAnimation("AniGodoriOriginPos");
        }
        else
        {
            StartAnimation("AniTreeOriginPos");
        }
    }

    public void CurrentSlot(bool active)
    {
        if (currentSlot)
        {
            currentSlot.SetActive(active);
        }
    }

    public void AllInActive(bool active)
    {
        if (allIn)
        {
            allIn.SetActive(active);
        }
    }

    public void SideBettingActive(bool active)
    {
        if (sideBetting)
        {
            sideBetting.SetActive(active);
        }
    }

    public void LimitbattingActive(bool active)
    {
        if (limitBatting)
        {
            limitBatting.SetActive(active);
        }
    }

    public void Die(PlayerPosition pos)
    {
        // Nothing happens without a player panel, and a card animation is chosen only when
        // playersCardsDic has an entry for pos.
        if (inGamePlayer)
        {
            inGamePlayer.Die();
            SideBettingActive(false);
            LimitbattingActive(false);
            AllInActive(false);
            if (inGameManager)
            {
                inGameManager.effectManager.OffGenealogy(pos);
            }
            if (cSingleton<GlobalManager>.instance.playersCardsDic.ContainsKey(pos))
            {
                // On the local seat a rematch plays the re-game die animation and any other round
                // the close-all one, each with a Godori variant, and then the genealogy view is
                // reset.
                if (cSingleton<GlobalManager>.instance.myPlayerPos == pos)
                {
                    if (cSingleton<GlobalManager>.instance.rematch == RematchState.TIE
                        || cSingleton<GlobalManager>.instance.rematch == RematchState.FOUR_NINE)
                    {
                        if(cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
                        {
                            StartAnimation("AniReGameDie_Godori");
                        }
                        else
                        {
                            StartAnimation("AniReGameDie");
                        }
                    }
                    else
                    {
                        if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
                        {
                            StartAnimation("AniCloseAll_Godori");
                        }
                        else
                        {
                            StartAnimation("AniCloseAll");
                        }
                    }

                    inGameManager.genealogyView.GenealogyViewReset();
                }
                else
                {
                    // Other seats in Godori mode choose by rematch; in other modes they choose by
                    // card count, and a count other than two or three plays no animation.
                    if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
                    {
                        if (cSingleton<GlobalManager>.instance.rematch == RematchState.TIE
                             || cSingleton<GlobalManager>.instance.rematch == RematchState.FOUR_NINE)
                        {
                            StartAnimation("AniReGameDie_Godori");
                        }
                        else
                        {
                            StartAnimation("AniCloseAll_Godori");
                        }
                    }
                    else
                    {
                        if (cSingleton<GlobalManager>.instance.playersCardsDic[pos].Count == 2)
                        {
                            StartAnimation("AniCloseAll2Card");
                        }
                        else if (cSingleton<GlobalManager>.instance.playersCardsDic[pos].Count == 3)
                        {
                            StartAnimation("AniCloseAll3Card");
                        }
                    }
                }
            }
        }
    }

   

    public void Victory()
    {
        // Both the tween and the sprite must be set, or no win display is shown.
        if (tsWin && spWin)
        {
            tsWin.PlayForward();
            tsWin.ResetToBeginning();
            spWin.gameObject.SetActive(true);
            // CoVictory hides the win sprite again after five seconds.
            StartCoroutine(CoVictory());
        }
    }

    IEnumerator CoVictory()
    {
        bool isEnd = false;
        while (!isEnd)
        {
            // The loop body runs once, so this is a single five-second delay.
            yield return new WaitForSeconds(5.0f);
            isEnd = true;
        }

        spWin.gameObject.SetActive(false);

        yield return null;
    }

    public void OpenCardAll()
    {
        Debug.Log("open : " + inGamePlayer.playerPosition);

        // A rematch means the TIE or FOUR_NINE state.
        bool isThereaRematch = (cSingleton<GlobalManager>.instance.rematch == RematchState.TIE
                         || cSingleton<GlobalManager>.instance.rematch == RematchState.FOUR_NINE) ? true : false;

        bool isMyPlayerPos = (cSingleton<GlobalManager>.instance.myPlayerPos == inGamePlayer.playerPosition) ? true : false;

        // On the local seat in a rematch the last-card action is ended with false, so it neither
        // starts the genealogy effect nor updates the genealogy view.
        if (isMyPlayerPos && isThereaRematch) {
            inGameManager.cardManager.lastCardOpenAction3.EndLastCardAction(false);
        }
        
        // In GameMode.NONE the only different animation is AniReGameOpenAll for the local seat in
        // a rematch; every other case plays AniOpenAll, and each case plays the result voice.
        if (cSingleton<GlobalManager>.instance.gameMode == GameMode.NONE)
        {
            if (isThereaRematch)
            {
                if (isMyPlayerPos)
                {
                    StartAnimation("AniReGameOpenAll");

                    int val = 0;
                    List<SutdaCard> list = new List<SutdaCard>();
                    // TryGetValue replaces the new list with its out value, which is null when the
                    // position has no genealogy entry.
                    cSingleton<GlobalManager>.instance.playerGenealogyDict.TryGetValue(inGamePlayer.playerPosition, out list);
                    val = Genealogy.GetValueThreeGenealogy(list);

                    // The voice uses the larger of the three-card value and the high-score value,
                    // so values 3 and 7 give 7, which GetVoiceNum then maps to a sound number.
                    if (val < Genealogy.GetHighScoreGenealogy(list))
                        val = Genealogy.GetHighScoreGenealogy(list);

                    val = Genealogy.GetVoiceNum(val);
                    cSingleton<SoundManager>.instance.ResultVoiceSound(val);
                }
                else
                {
                    StartAnimation("AniOpenAll");

                    int val = 0;
                    List<SutdaCard> list = new List<SutdaCard>();
                    cSingleton<GlobalManager>.instance.playerGenealogyDict.TryGetValue(inGamePlayer.playerPosition, out list);
                    val = Genealogy.GetValueThreeGenealogy(list);

                    if (val < Genealogy.GetHighScoreGenealogy(list))
                        val = Genealogy.GetHighScoreGenealogy(list);

                    val = Genealogy.GetVoiceNum(val);
                    cSingleton<SoundManager>.instance.ResultVoiceSound(val);
                }
            }
            else
            {
                if (isMyPlayerPos)
                {
                    StartAnimation("AniOpenAll");

                    int val = 0;
                    List<SutdaCard> list = new List<SutdaCard>();
                    cSingleton<GlobalManager>.instance.playerGenealogyDict.TryGetValue(inGamePlayer.playerPosition, out list);
                    val = Genealogy.GetValueThreeGenealogy(list);

                    if (val < Genealogy.GetHighScoreGenealogy(list))
                        val = Genealogy.GetHighScoreGenealogy(list);

                    val = Genealogy.GetVoiceNum(val);
                    cSingleton<SoundManager>.instance.ResultVoiceSound(val);
                }
                else
                {
                    StartAnimation("AniOpenAll");

                    int val = 0;
                    List<SutdaCard> list = new List<SutdaCard>();
                    cSingleton<GlobalManager>.instance.playerGenealogyDict.TryGetValue(inGamePlayer.playerPosition, out list);
                    val = Genealogy.GetValueThreeGenealogy(list);

                    if (val < Genealogy.GetHighScoreGenealogy(list))
                        val = Genealogy.GetHighScoreGenealogy(list);

                    val = Genealogy.GetVoiceNum(val);
                    cSingleton<SoundManager>.instance.ResultVoiceSound(val);
                }
            }
        }
        else if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
        {
            // In Godori mode a rematch plays AniReGameOpenAll on the local seat and
            // AniReGameOpenAll_Godori elsewhere, while other rounds play AniOpenAll_Godori on
            // every seat.
            if (isThereaRematch)
            {
                if (isMyPlayerPos)
                {
                    StartAnimation("AniReGameOpenAll");
                }
                else
                {
                    StartAnimation("AniReGameOpenAll_Godori");
                }


                int val = 0;
                List<SutdaCard> list = new List<SutdaCard>();
                cSingleton<GlobalManager>.instance.playerGenealogyDict.TryGetValue(inGamePlayer.playerPosition, out list);
                val = Genealogy_Godori.GetValueGenealogy(list);

                val = Genealogy_Godori.GetVoiceNum(val);
                // A voice number of -1 plays no sound.
                if (val != -1)
                    cSingleton<SoundManager>.instance.ResultVoiceSound(val);
            }
            else
            {
                if (isMyPlayerPos)
                {
                    StartAnimation("AniOpenAll_Godori");

                    int val = 0;
                    List<SutdaCard> list = new List<SutdaCard>();
                    cSingleton<GlobalManager>.instance.playerGenealogyDict.TryGetValue(inGamePlayer.playerPosition, out list);
                    val = Genealogy_Godori.GetValueGenealogy(list);

                    val = Genealogy_Godori.GetVoiceNum(val);
                    if (val != -1)
                        cSingleton<SoundManager>.instance.ResultVoiceSound(val);
                }
                else
                {
                    StartAnimation("AniOpenAll_Godori");

                    int val = 0;
                    List<SutdaCard> list = new List<SutdaCard>();
                    cSingleton<GlobalManager>.instance.playerGenealogyDict.TryGetValue(inGamePlayer.playerPosition, out list);
                    val = Genealogy_Godori.GetValueGenealogy(list);

                    val = Genealogy_Godori.GetVoiceNum(val);
                    if (val != -1)
                        cSingleton<SoundManager>.instance.ResultVoiceSound(val);
                }
            }
        }
    }
}
