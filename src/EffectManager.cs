/*
 * Plays table effects: flying money for bets, per-slot hand-ranking badges and a large final
 * ranking effect. MoneyGo turns an amount into coin or bill pieces drawn from a pool of inactive
 * Money children and remembers each piece sent out. Victory later flies all remembered pieces to
 * the winner's slot and forgets them. StartGenealogy and OffGenealogy show and hide one client
 * slot's badge, while GenealogyEffect picks the best score among all hands and GenealogyEffectGo
 * shows it for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    /// <summary>
    /// Inside this class the name EffectGenealogy means this serializable widget group, not the
    /// EffectGenealogy MonoBehaviour; effectGenealogys is indexed by client slot.
    /// </summary>
    [System.Serializable]
    public class EffectGenealogy
    {
        public UISprite sprite;
        public UILabel label;
        public TweenScale ts;
        public UISprite bg;
    }

    /// <summary>
    /// MONEY1 to MONEY5 pick the sprite and sound in MoneyGo; NONE and END have no case there.
    /// </summary>
    private enum MoneyType
    {
        NONE,
        MONEY1,
        MONEY2,
        MONEY3,
        MONEY4,
        MONEY5,

        END,
    }

    public Money[] moneys;
    public GameObject endPos;
    public int moneyCount = 8;
    /// <summary>
    /// Rebuilt by each MoneyGo call through SetMoneyType.
    /// </summary>
    private List<MoneyType> listMoneyType = new List<MoneyType>();
    /// <summary>
    /// Pieces sent out and not yet collected; Victory empties it.
    /// </summary>
    private List<Money> listMoney = new List<Money>();

    public InGameManager inGameManager;
    public EffectGenealogy[] effectGenealogys;

    public GameObject lastGenealogyEffect; //마지막 족보 이펙트
    public GameObject lastGenealogyEffectBack;
    public GameObject[] lastGenealogyEffectCards;

    private void Awake()
    {
        listMoneyType.Clear();
        // Every Money child is set up and parked inactive, so an inactive piece counts as free in
        // MoneyGo.
        moneys = GetComponentsInChildren<Money>();

        foreach (Money money in moneys)
        {
            money.Setting();
            money.gameObject.SetActive(false);
        }

        // Only the badge sprites are hidden here; labels and backgrounds keep their scene state
        // until OffGenealogy or StartGenealogy touches them.
        foreach (EffectGenealogy genealogy in effectGenealogys)
        {
            genealogy.sprite.gameObject.SetActive(false);
        }
    }

    public void MoneyGo(long parammoney, Vector3 startpos)
    {
        listMoneyType.Clear();

        SetMoneyType(parammoney);
        // Each type takes the first free piece; when none is free that type is skipped, so fewer
        // pieces may appear than types listed.
        foreach(MoneyType moneyType in listMoneyType)
        {
            foreach (Money money in moneys)
            {
                //아직 이펙트 표현중인것은 제외
                if (money.gameObject.activeSelf == true)
                    continue;

                // The target is a random point around endPos: the integer range spans -109 to 108
                // horizontally and -59 to 58 vertically, scaled to world space by this transform's
                // lossy scale.
                Vector3 pos = endPos.transform.position;
                int randomrangex = 218; //(ipon)pixel
                int randomrangey = 118;

                //범위 내에서 랜덤 배치
                pos.x += Random.RandomRange(-(randomrangex / 2), (randomrangex / 2)) * this.transform.localToWorldMatrix.lossyScale.x;
                pos.y += Random.RandomRange(-(randomrangey / 2), (randomrangey / 2)) * this.transform.localToWorldMatrix.lossyScale.y;

                Vector3 dirPos = (pos - startpos).normalized;
                int flipdir = 0; //돈 뒤집는 방향 
                // The sign of dx times dy picks the bill variant: up-right or down-left paths, or
                // a zero component, give 1; up-left or down-right give 2.
                if (dirPos.x * dirPos.y >= 0)
                    flipdir = 1; //flip right sp
                else
                    flipdir = 2; //flip left

                switch (moneyType)
                {
                    case MoneyType.MONEY1:
                        money.moneySprite.spriteName = "coin";
                        SoundManager.instance.Moneyeffectpaly();
                        break;
                    case MoneyType.MONEY2:
                        SoundManager.instance.Billeffectpaly();
                        money.moneySprite.spriteName = "10000_won_" + flipdir;
                        break;
                    case MoneyType.MONEY3:
                        SoundManager.instance.Billeffectpaly();
                        money.moneySprite.spriteName = "50000_won_" + flipdir;
                        break;
                    case MoneyType.MONEY4:
                        SoundManager.instance.Billeffectpaly();
                        money.moneySprite.spriteName = "100000_won_" + flipdir;
                        break;
                    case MoneyType.MONEY5:
                        SoundManager.instance.homeeffectpaly();
                        money.moneySprite.spriteName = "max_won_" + flipdir;
                        break;
                    default:
                        break;
                }
                // Sprite resize and scale reset happen before Go, so each piece starts at full
                // size.
                money.moneySprite.MakePixelPerfect();
                money.transform.localScale = Vector3.one;
                money.Go(startpos, pos);

                listMoney.Add(money);
                // After one piece the loop moves on to the next type.
                break;
            }
        }        
    }

    /// <summary>
    /// Amounts below 1,000,000 count in 100,000s as MONEY1, then 1,000,000s as MONEY2, 10,000,000s
    /// as MONEY3; 100,000,000 up to below 1,000,000,000 adds one MONEY4, then 1,000,000,000s as
    /// MONEY4 and 10,000,000,000s as MONEY5. Counts are clamped to 1..8.
    /// </summary>
    private void SetMoneyType(long parammoney)
    {
        // Zero or negative amounts leave the list empty, so MoneyGo shows nothing.
        if (parammoney <= 0)
        {
            listMoneyType.Clear();
            return;
        }
        else if (parammoney < 1000000)
        {
            // 350,000 gives 3 coins; 50,000 divides to 0 and is raised to 1; 950,000 gives 9,
            // capped at 8.
            parammoney /= 100000;
            if (parammoney > 8)
                parammoney = 8;
            if (parammoney == 0)
                parammoney = 1;


            for (int i = 0; i < parammoney; i++)
                listMoneyType.Add(MoneyType.MONEY1);
        }
        else if (parammoney < 10000000) // 1000만 이하
        {
            parammoney /= 1000000;
            if (parammoney > 8)
                parammoney = 8;
            if (parammoney == 0)
                parammoney = 1;


            for (int i = 0; i < parammoney; i++)
                listMoneyType.Add(MoneyType.MONEY2);
        }
        else if (parammoney < 100000000) //1억 이하
        {

            parammoney /= 10000000;
            if (parammoney > 8)
                parammoney = 8;
            if (parammoney == 0)
                parammoney = 1;

            for (int i = 0; i < parammoney; i++)
                listMoneyType.Add(MoneyType.MONEY3);
        }
        else if (parammoney < 1000000000) // 10억 이하
        {
            // This band adds exactly one MONEY4 whatever the amount.
            listMoneyType.Add(MoneyType.MONEY4);
        }
        else if (parammoney < 10000000000) //100억
        {
            parammoney /= 1000000000;
            if (parammoney > 8)
                parammoney = 8;
            if (parammoney == 0)
                parammoney = 1;

            for (int i = 0; i < parammoney; i++)
                listMoneyType.Add(MoneyType.MONEY4);
        }
        else //100억 이상
        {
            // 50,000,000,000 gives five MONEY5 pieces.
            parammoney /= 10000000000;
            if (parammoney > 8)
                parammoney = 8;
            if (parammoney == 0)
                parammoney = 1;

            for (int i = 0; i < parammoney; i++)
                listMoneyType.Add(MoneyType.MONEY5);
        }
    }

    public void Victory(EndSutdaGameResponse response, PlayerPosition pos)
    {
        // The local winner hears the victory sound; otherwise the lose sound plays only if slot 0,
        // the local player's slot, is still playing.
        if (GlobalManager.instance.myPlayerPos == pos)
        {
            SoundManager.instance.Victoryeffectpaly();
        }
        else
        {
            if (inGameManager.inGameUserSlots[0].inGamePlayer.isPlaying)
                SoundManager.instance.Loseeffectpaly();
        }
        // The winning slot comes from response.firstPos; pos only chooses the sound.
        int index = inGameManager.GetClientSlot(response.firstPos);
        inGameManager.inGameUserSlots[index].Victory();

        // Each remembered piece flies from where it now sits to the winner's moneyStartPos, and
        // the list is cleared so the next round starts empty.
        foreach (Money mn in listMoney)
        {
            int winnerIndex = inGameManager.GetClientSlot(response.firstPos);
            Vector3 winnerMoneyPos = inGameManager.inGameUserSlots[winnerIndex].moneyStartPos.transform.position;
            mn.VictoryUserGo(mn.transform.position, winnerMoneyPos);
        }
        SoundManager.instance.MoneyTakePlay();
        listMoney.Clear();
    }

    public void StartGenealogy(PlayerPosition pos, Dictionary<PlayerPosition, List<SutdaCard>> playerGenealogyDic = null)
    {
        // Godori uses its own ranking table and a single value score; the other mode takes the
        // larger of the three-card value and high score, as EffectGenealogy.Go does.
        int index = inGameManager.GetClientSlot(pos);
        List<GenealogyData> listGenealogyData = null;
        if (GlobalManager.instance.gameMode == GameMode.GODORI)
        {
            listGenealogyData = Genealogy_Godori.listGenealogy;
        }
        else
        {
            listGenealogyData = Genealogy.listGenealogy;
        }

        // The guard checks the dealt-cards dictionary, but a passed playerGenealogyDic is indexed
        // directly and must also hold pos.
        if (GlobalManager.instance.playersCardsDic.ContainsKey(pos))
        {
            int valueScore = 0;
            int resultScore = 0;
            if (GlobalManager.instance.gameMode == GameMode.GODORI)
            {
                if (playerGenealogyDic == null)
                {
                    resultScore = Genealogy_Godori.GetValueGenealogy(GlobalManager.instance.playersCardsDic[pos]);
                }
                else
                {
                    resultScore = Genealogy_Godori.GetValueGenealogy(playerGenealogyDic[pos]);
                }
            }
            else
            {
                if (playerGenealogyDic == null)
                {
                    valueScore = Genealogy.GetValueThreeGenealogy(GlobalManager.instance.playersCardsDic[pos]);
                    resultScore = Genealogy.GetHighScoreGenealogy(GlobalManager.instance.playersCardsDic[pos]);
                }
                else
                {
                    valueScore = Genealogy.GetValueThreeGenealogy(playerGenealogyDic[pos]);
                    resultScore = Genealogy.GetHighScoreGenealogy(playerGenealogyDic[pos]);
                }

                if (resultScore < valueScore)
                    resultScore = valueScore;
            }
            Debug.Log("StartGenealogy score : " + resultScore);

            // A zero score logs and returns before any widget changes, leaving the previous badge
            // as it was.
            if (resultScore == 0)
            {
                Debug.Log("resultScore error : " + resultScore);
                return;
            }

            this.effectGenealogys[index].sprite.gameObject.SetActive(false);
            this.effectGenealogys[index].label.gameObject.SetActive(false);
            this.effectGenealogys[index].bg.gameObject.SetActive(false);

            //장땡
            if (resultScore >= listGenealogyData.Find(x => x.name == "장땡").score)
            {
                this.effectGenealogys[index].sprite.spriteName = listGenealogyData.Find(x => x.score == resultScore).spriteName;
                this.effectGenealogys[index].sprite.MakePixelPerfect();
                this.effectGenealogys[index].sprite.gameObject.SetActive(true);
            }
            //세륙
            else if (resultScore >= listGenealogyData.Find(x => x.name == "세륙").score)
            {
                this.effectGenealogys[index].sprite.spriteName = listGenealogyData.Find(x => x.score == resultScore).spriteName;
                this.effectGenealogys[index].sprite.MakePixelPerfect();
                this.effectGenealogys[index].sprite.gameObject.SetActive(true);

                this.effectGenealogys[index].bg.gameObject.SetActive(true);
            }
            //anything
            else
            {
                if (resultScore == listGenealogyData.Find(x => x.name == "망통").score)
                    this.effectGenealogys[index].label.text = "망통";
                else
                    this.effectGenealogys[index].label.text = listGenealogyData.Find(x => x.score == resultScore).name;

                this.effectGenealogys[index].label.gameObject.SetActive(true);

                this.effectGenealogys[index].bg.gameObject.SetActive(true);
            }

            // Resetting before PlayForward restarts the tween from its first frame on each call.
            TweenScale ts = this.effectGenealogys[index].ts;
            ts.ResetToBeginning();
            ts.PlayForward();

            ts.gameObject.SetActive(true);
        }        
    }

    public void OffGenealogy(PlayerPosition pos = PlayerPosition.NONE)
    {
        // NONE, the default, hides every slot's badge.
        if (pos == PlayerPosition.NONE)
        {
            foreach (EffectGenealogy genealogy in effectGenealogys)
            {
                genealogy.sprite.gameObject.SetActive(false);
                genealogy.label.gameObject.SetActive(false);
                genealogy.bg.gameObject.SetActive(false);
            }
        }
        else
        {
            int index = inGameManager.GetClientSlot(pos);

            //clientSlot(4) > count(3) 체크
            if (index < effectGenealogys.Length)
            {
                this.effectGenealogys[index].sprite.gameObject.SetActive(false);
                this.effectGenealogys[index].label.gameObject.SetActive(false);
                this.effectGenealogys[index].bg.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 마지막 족보 이펙트 처리(강제 오픈 하지 않은 사람들끼리 비교)
    /// (광땡: 1-3, 장땡-10족보, 장쌍땡)
    /// </summary>
    public void GenealogyEffect()
    {
        // With an empty dictionary highScore stays 0. Only hands in playerGenealogyDict compete,
        // and outside Godori each counts at its better score.
        int highScore = 0;

        foreach(KeyValuePair<PlayerPosition, List<SutdaCard>> posAndCards in GlobalManager.instance.playerGenealogyDict)
        {
            if (GlobalManager.instance.gameMode == GameMode.GODORI)
            {
                int value = Genealogy_Godori.GetValueGenealogy(posAndCards.Value);
                if (highScore < value)
                    highScore = value;
            }
            else
            {
                int value = Genealogy.GetValueThreeGenealogy(posAndCards.Value);
                int high = Genealogy.GetHighScoreGenealogy(posAndCards.Value);
                if (highScore < value)
                    highScore = value;
                if (highScore < high)
                    highScore = high;
            }
        }
        //광땡
        if (GlobalManager.instance.gameMode == GameMode.GODORI)
        {
            if (highScore >= Genealogy_Godori.listGenealogy.Find(x => x.name == "장쌍땡").score)
            {
                GenealogyData gd = Genealogy_Godori.listGenealogy.Find(x => x.score == highScore);
                GenealogyEffectGo(gd);
            }
            else
            {
                // Scores from the 1쌍땡 entry up to below 장쌍땡 use the back variant; the month is the
                // score's distance above the 1쌍땡 score plus one, so that score itself gives month
                // 1 and two above it gives month 3.
                if (highScore >= Genealogy_Godori.listGenealogy.Find(x => x.name == "1쌍땡").score)
                {
                    GenealogyData gd = Genealogy_Godori.listGenealogy.Find(x => x.score == highScore);
                    GenealogyEffectGo(gd, true, 
                        highScore - (Genealogy_Godori.listGenealogy.Find(x => x.name == "1쌍땡").score - 1));
                }
            }
        }
        else
        {
            // Below the 1·3광땡 entry no final effect plays.
            if (highScore >= Genealogy.listGenealogy.Find(x => x.name == "1·3광땡").score)
            {
                GenealogyData gd = Genealogy.listGenealogy.Find(x => x.score == highScore);
                GenealogyEffectGo(gd);
            }
        }
    }

    private void GenealogyEffectGo(GenealogyData genData, bool isBack = false, int _month = 0)
    {
        // The back variant shows four cards of the given month with patterns 1 to 4 and switches
        // to the score_81 sprite; it indexes four entries of lastGenealogyEffectCards, so a
        // non-empty array needs at least four.
        if(isBack)
        {
            if(lastGenealogyEffectBack)
            {
                lastGenealogyEffectBack.SetActive(true);
            }
            if (lastGenealogyEffectCards.Length > 0)
            {
                for(int i = 0; i < 4; ++i)
                {
                    SutdaCard sCard = new SutdaCard();
                    sCard.month = _month;
                    sCard.pattern = i + 1;
                    sCard.isOpened = true;
                    lastGenealogyEffectCards[i].GetComponent<UISprite>().spriteName = Utility.GetCardKey(sCard);
                }
            }
            genData.spriteName = "score_81"; //뒤집기
        }
        else
        {
            if (lastGenealogyEffectBack)
            {
                lastGenealogyEffectBack.SetActive(false);
            }
            lastGenealogyEffect.transform.localScale = Vector3.one;
            lastGenealogyEffect.GetComponent<UISprite>().MakePixelPerfect();
        }
        // Both variants load the ranking's sprite name with an _effect suffix, so score_81 becomes
        // score_81_effect.
        string spname = string.Format("{0}_effect", genData.spriteName);
        lastGenealogyEffect.GetComponent<UISprite>().spriteName = spname; //스프라이트 변경
        lastGenealogyEffect.GetComponent<UISprite>().MakePixelPerfect();

        if(isBack)
        {
            lastGenealogyEffect.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        lastGenealogyEffect.GetComponent<TweenScale>().PlayForward(); //트윈스케일시킴(원래크기)
        lastGenealogyEffect.GetComponent<TweenScale>().ResetToBeginning();
        lastGenealogyEffect.SetActive(true);

        // A newer effect restarts the two-second timer.
        StopCoroutine("LastGenealogyEffect");
        // Starting by string name is what lets the StopCoroutine call above find and cancel a
        // running timer.
        StartCoroutine("LastGenealogyEffect"); //재생 2초 후 꺼짐
    }

    /// <summary>
    /// 무승부시 동점 or 구사무승부 처리
    /// </summary>
    public void GenealogyEffectTieWin(RematchState rematch)
    {
        // TIE shows score_0 and FOUR_NINE the 구사 entry's sprite; both go through GenealogyEffectGo
        // as a new score-0 GenealogyData, so they use the front variant and the same two-second
        // timer.
        string spname = string.Empty;
        if (rematch == RematchState.TIE)
            spname = "score_0";
        else if (rematch == RematchState.FOUR_NINE)
            spname = Genealogy.listGenealogy.Find(x => x.name == "구사").spriteName;

        GenealogyData gd = new GenealogyData(0, string.Empty, spname);
        GenealogyEffectGo(gd);
    }
    
    //마지막 족보 이펙트
    private IEnumerator LastGenealogyEffect()
    {
        // The loop runs once, so the effect hides two seconds after the latest start.
        bool isWait = true;
        while (isWait)
        {
            yield return new WaitForSeconds(2f);
            isWait = false;
        }
        lastGenealogyEffect.SetActive(false);
        yield return null;
    }
}
