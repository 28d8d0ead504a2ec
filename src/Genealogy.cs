using System.Collections.Generic;

/// <summary>
/// Static scoring tables for the 3-card mode; Init must run before any lookup, since every scoring
/// helper searches listGenealogy by name or score. A hand is ranked by two of its cards, or by all
/// three when they make one of the three-card sets that Genealogy_Godori names (봉); pattern 1 is the
/// 광 of months 1, 3, 8 and the 열끗 of months 2, 4, 5, 6, 7, 9, 10, pattern 2 the 띠 (and 8's 열끗).
/// </summary>
public static class Genealogy
{
    public static List<GenealogyData> listGenealogy = new List<GenealogyData>();
    #region Init
    /// <summary>
    /// Builds the table for the events in force (GlobalManager.inGameEventDict); calling it again
    /// rebuilds it.
    /// </summary>
    public static void Init()
    {
        Init(cSingleton<GlobalManager>.instance.inGameEventDict.ContainsKey(GameEventKind.JANGSA));
    }
    /// <summary>
    /// Builds the table afresh; under the JANGSA event it holds 장사 (4·10) between 장삥 and 세륙.
    /// The new table replaces the old one whole, so a reader never sees it half built.
    /// </summary>
    public static void Init(bool jangsa)
    {
        List<GenealogyData> list = new List<GenealogyData>();
        // Scores count down from 37 (38 with 장사) in list order, so index 0 is the strongest rank and 망통 scores
        // 1. The three-card sets rank above every pair, as 봉 does in Genealogy_Godori. A special hand sits just above the strongest hand it beats (암행어사 above 1·8광땡,
        // 땡잡이 above 9땡); 구사 and 멍텅구리구사 sit just above the strongest hand against which
        // they still call a rematch (알리, 9땡).
        // The ranks shared with Genealogy_Godori keep that table's sprite keys and voice numbers,
        // since both modes index the same art and voice clips; the special hands and 장사 take keys
        // and voice numbers (22, 27-30) that Genealogy_Godori leaves unused.
        int gn = jangsa ? 38 : 37;
        list.Add(new GenealogyData(gn--, "광봉", "score_65") { soundKey = 60 });
        list.Add(new GenealogyData(gn--, "고도리봉", "score_64") { soundKey = 59 });
        list.Add(new GenealogyData(gn--, "청단봉", "score_63") { soundKey = 58 });
        list.Add(new GenealogyData(gn--, "초단봉", "score_62") { soundKey = 57 });
        list.Add(new GenealogyData(gn--, "홍단봉", "score_61") { soundKey = 56 });
        list.Add(new GenealogyData(gn--, "3·8광땡", "score_29") { soundKey = 35 });
        list.Add(new GenealogyData(gn--, "암행어사", "score_30") { soundKey = 27 });
        list.Add(new GenealogyData(gn--, "1·8광땡", "score_28") { soundKey = 34 });
        list.Add(new GenealogyData(gn--, "1·3광땡", "score_27") { soundKey = 26 });
        list.Add(new GenealogyData(gn--, "장땡", "score_26") { soundKey = 25 });
        list.Add(new GenealogyData(gn--, "멍텅구리구사", "score_31") { soundKey = 28 });
        list.Add(new GenealogyData(gn--, "땡잡이", "score_25") { soundKey = 22 });
        list.Add(new GenealogyData(gn--, "9땡", "score_24") { soundKey = 24 });
        list.Add(new GenealogyData(gn--, "8땡", "score_23") { soundKey = 23 });
        list.Add(new GenealogyData(gn--, "7땡", "score_22") { soundKey = 21 });
        list.Add(new GenealogyData(gn--, "6땡", "score_21") { soundKey = 20 });
        list.Add(new GenealogyData(gn--, "5땡", "score_20") { soundKey = 19 });
        list.Add(new GenealogyData(gn--, "4땡", "score_19") { soundKey = 18 });
        list.Add(new GenealogyData(gn--, "3땡", "score_18") { soundKey = 17 });
        list.Add(new GenealogyData(gn--, "2땡", "score_17") { soundKey = 16 });
        list.Add(new GenealogyData(gn--, "1땡", "score_16") { soundKey = 15 });
        list.Add(new GenealogyData(gn--, "구사", "score_32") { soundKey = 29 });
        list.Add(new GenealogyData(gn--, "알리", "score_15") { soundKey = 14 });
        list.Add(new GenealogyData(gn--, "독사", "score_14") { soundKey = 13 });
        list.Add(new GenealogyData(gn--, "구삥", "score_13") { soundKey = 12 });
        list.Add(new GenealogyData(gn--, "장삥", "score_12") { soundKey = 11 });
        if (jangsa)
        {
            list.Add(new GenealogyData(gn--, "장사", "score_33") { soundKey = 30 });
        }
        list.Add(new GenealogyData(gn--, "세륙", "score_11") { soundKey = 10 });
        list.Add(new GenealogyData(gn--, "갑오", "score_10") { soundKey = 9 });
        list.Add(new GenealogyData(gn--, "8끗", "score_9") { soundKey = 8 });
        list.Add(new GenealogyData(gn--, "7끗", "score_8") { soundKey = 7 });
        list.Add(new GenealogyData(gn--, "6끗", "score_7") { soundKey = 6 });
        list.Add(new GenealogyData(gn--, "5끗", "score_6") { soundKey = 5 });
        list.Add(new GenealogyData(gn--, "4끗", "score_5") { soundKey = 4 });
        list.Add(new GenealogyData(gn--, "3끗", "score_4") { soundKey = 3 });
        list.Add(new GenealogyData(gn--, "2끗", "score_3") { soundKey = 2 });
        list.Add(new GenealogyData(gn--, "1끗", "score_2") { soundKey = 1 });
        list.Add(new GenealogyData(gn--, "망통", "score_1") { soundKey = 0 });
        listGenealogy = list;
    }
    private static int GetNameToScore(string name)
    {
        return listGenealogy.Find(x => x.name == name).score;
    }
    #endregion
    /// <summary>
    /// Sorts in place by month, then pattern, lowest first.
    /// </summary>
    public static void SortSutdaCardList(List<SutdaCard> cards)
    {
        cards.Sort((SutdaCard x, SutdaCard y) =>
        {
            return x.month != y.month ? x.month.CompareTo(y.month) : x.pattern.CompareTo(y.pattern);
        });
    }
    /// <summary>
    /// Returns -1 for a score with no table entry, including the 0 of an empty hand.
    /// </summary>
    public static int GetVoiceNum(int num)
    {
        GenealogyData gd = listGenealogy.Find(x => x.score == num);
        if (gd == null)
        {
            return -1;
        }
        return gd.soundKey;
    }
    /// <summary>
    /// The score of a two-card hand; every pair of cards has one, 망통 at the lowest.
    /// </summary>
    public static int GetValueGenealogy(SutdaCard card1, SutdaCard card2)
    {
        // a is the lower month, so each rank below is tested in one order only.
        SutdaCard a = card1.month <= card2.month ? card1 : card2;
        SutdaCard b = a == card1 ? card2 : card1;
        bool bothFirst = a.pattern == 1 && b.pattern == 1;
        // 광땡
        if (bothFirst && a.month == 3 && b.month == 8)
        {
            return GetNameToScore("3·8광땡");
        }
        if (bothFirst && a.month == 1 && b.month == 8)
        {
            return GetNameToScore("1·8광땡");
        }
        if (bothFirst && a.month == 1 && b.month == 3)
        {
            return GetNameToScore("1·3광땡");
        }
        // 땡
        if (a.month == b.month)
        {
            return GetNameToScore(a.month == 10 ? "장땡" : a.month + "땡");
        }
        // 특수패: 열끗 4·7, 광 3·열끗 7, 열끗 4·9, any other 4·9
        if (bothFirst && a.month == 4 && b.month == 7)
        {
            return GetNameToScore("암행어사");
        }
        if (bothFirst && a.month == 3 && b.month == 7)
        {
            return GetNameToScore("땡잡이");
        }
        if (a.month == 4 && b.month == 9)
        {
            return GetNameToScore(bothFirst ? "멍텅구리구사" : "구사");
        }
        if (a.month == 1 && b.month == 2)
        {
            return GetNameToScore("알리");
        }
        if (a.month == 1 && b.month == 4)
        {
            return GetNameToScore("독사");
        }
        if (a.month == 1 && b.month == 9)
        {
            return GetNameToScore("구삥");
        }
        if (a.month == 1 && b.month == 10)
        {
            return GetNameToScore("장삥");
        }
        if (a.month == 4 && b.month == 10 && listGenealogy.Exists(x => x.name == "장사"))
        {
            return GetNameToScore("장사");
        }
        if (a.month == 4 && b.month == 6)
        {
            return GetNameToScore("세륙");
        }
        // 끗: the months' sum mod 10, so 9 is 갑오 and 0 is 망통.
        int k = (a.month + b.month) % 10;
        if (k == 9)
        {
            return GetNameToScore("갑오");
        }
        if (k == 0)
        {
            return GetNameToScore("망통");
        }
        return GetNameToScore(k + "끗");
    }
    /// <summary>
    /// The score of three cards that make a set (광, 고도리, 청단, 초단, 홍단), else 0; SelectGenealogy
    /// then offers the three pairs.
    /// </summary>
    public static int GetValueThreeGenealogy(List<SutdaCard> cardlist)
    {
        if (cardlist.Count != 3)
        {
            return 0;
        }
        if (HasCards(cardlist, 1, 1, 3, 1, 8, 1))
        {
            return GetNameToScore("광봉");
        }
        if (HasCards(cardlist, 2, 1, 4, 1, 8, 2))
        {
            return GetNameToScore("고도리봉");
        }
        if (HasCards(cardlist, 6, 2, 9, 2, 10, 2))
        {
            return GetNameToScore("청단봉");
        }
        if (HasCards(cardlist, 4, 2, 5, 2, 7, 2))
        {
            return GetNameToScore("초단봉");
        }
        if (HasCards(cardlist, 1, 2, 2, 2, 3, 2))
        {
            return GetNameToScore("홍단봉");
        }
        return 0;
    }
    /// <summary>
    /// True when the list holds each (month, pattern) pair given.
    /// </summary>
    private static bool HasCards(List<SutdaCard> list, params int[] monthAndPattern)
    {
        for (int i = 0; i < monthAndPattern.Length; i += 2)
        {
            if (list.Find(x => x.month == monthAndPattern[i] && x.pattern == monthAndPattern[i + 1]) == null)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// The best score of any two of the cards; 0 for fewer than two cards.
    /// </summary>
    public static int GetHighScoreGenealogy(List<SutdaCard> cardlist)
    {
        int max = 0;
        for (int i = 0; i < cardlist.Count - 1; i++)
        {
            for (int j = i + 1; j < cardlist.Count; j++)
            {
                int n = GetValueGenealogy(cardlist[i], cardlist[j]);
                if (max < n)
                {
                    max = n;
                }
            }
        }
        return max;
    }
}

/// <summary>
/// One rank of a table (Genealogy or Genealogy_Godori): a higher score is a stronger hand,
/// spriteName is the badge art, soundKey the voice number.
/// </summary>
public class GenealogyData
{
    public int score;
    public string name;
    public string spriteName;
    public int soundKey;

    public GenealogyData(int score, string name, string spriteName)
    {
        this.score = score;
        this.name = name;
        this.spriteName = spriteName;
    }

    // 족보표(GenealogyView)의 한 줄에 쓰는 이름
    public string Value
    {
        get { return name; }
    }
}
