/*
 * Builds the static Godori ranking table and scores a multi-card hand against it. Init fills
 * listGenealogy once in rank order and gives each entry a sound key. GetValueGenealogy works on a
 * sorted copy of the hand, checking four- and five-card combinations first, then three-card sets,
 * then pairs, and removes the cards each claimed combination uses, so later checks see only what
 * is left. Every score it returns is read from the table by entry name, so Init must run before
 * scoring and the names must match the table exactly.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public static class Genealogy_Godori
{
    /// <summary>
    /// Ranking table, highest first; GenealogyView reads it for display and for lookup by score.
    /// </summary>
    public static List<GenealogyData> listGenealogy = new List<GenealogyData>();
    #region Init
    public static void Init()
    {
        // The table is filled only once; later calls return early so entries are not duplicated.
        if (listGenealogy.Count != 0)
        {
            return;
        }
        // gn is passed and then decremented, so the 80 entries receive 92 down to 13 in list
        // order, independent of the key strings.
        int gn = 92;
        listGenealogy.Add(new GenealogyData(gn--, "오광", "score_92"));
        listGenealogy.Add(new GenealogyData(gn--, "사광", "score_91"));
        listGenealogy.Add(new GenealogyData(gn--, "장쌍땡", "score_90"));
        listGenealogy.Add(new GenealogyData(gn--, "9쌍땡", "score_89"));
        listGenealogy.Add(new GenealogyData(gn--, "8쌍땡", "score_88"));
        listGenealogy.Add(new GenealogyData(gn--, "7쌍땡", "score_87"));
        listGenealogy.Add(new GenealogyData(gn--, "6쌍땡", "score_86"));
        listGenealogy.Add(new GenealogyData(gn--, "5쌍땡", "score_85"));
        listGenealogy.Add(new GenealogyData(gn--, "4쌍땡", "score_84"));
        listGenealogy.Add(new GenealogyData(gn--, "3쌍땡", "score_83"));
        listGenealogy.Add(new GenealogyData(gn--, "2쌍땡", "score_82"));
        listGenealogy.Add(new GenealogyData(gn--, "1쌍땡", "score_81"));
        listGenealogy.Add(new GenealogyData(gn--, "광집", "score_80"));
        listGenealogy.Add(new GenealogyData(gn--, "고도리집", "score_79"));
        listGenealogy.Add(new GenealogyData(gn--, "청단집", "score_78"));
        listGenealogy.Add(new GenealogyData(gn--, "초단집", "score_77"));
        listGenealogy.Add(new GenealogyData(gn--, "홍단집", "score_76"));
        listGenealogy.Add(new GenealogyData(gn--, "장집", "score_75"));
        listGenealogy.Add(new GenealogyData(gn--, "9집", "score_74"));
        listGenealogy.Add(new GenealogyData(gn--, "8집", "score_73"));
        listGenealogy.Add(new GenealogyData(gn--, "7집", "score_72"));
        listGenealogy.Add(new GenealogyData(gn--, "6집", "score_71"));
        listGenealogy.Add(new GenealogyData(gn--, "5집", "score_70"));
        listGenealogy.Add(new GenealogyData(gn--, "4집", "score_69"));
        listGenealogy.Add(new GenealogyData(gn--, "3집", "score_68"));
        listGenealogy.Add(new GenealogyData(gn--, "2집", "score_67"));
        listGenealogy.Add(new GenealogyData(gn--, "1집", "score_66"));
        listGenealogy.Add(new GenealogyData(gn--, "광봉", "score_65"));
        listGenealogy.Add(new GenealogyData(gn--, "고도리봉", "score_64"));
        listGenealogy.Add(new GenealogyData(gn--, "청단봉", "score_63"));
        listGenealogy.Add(new GenealogyData(gn--, "초단봉", "score_62"));
        listGenealogy.Add(new GenealogyData(gn--, "홍단봉", "score_61"));
        listGenealogy.Add(new GenealogyData(gn--, "장봉", "score_60"));
        listGenealogy.Add(new GenealogyData(gn--, "9봉", "score_59"));
        listGenealogy.Add(new GenealogyData(gn--, "8봉", "score_58"));
        listGenealogy.Add(new GenealogyData(gn--, "7봉", "score_57"));
        listGenealogy.Add(new GenealogyData(gn--, "6봉", "score_56"));
        listGenealogy.Add(new GenealogyData(gn--, "5봉", "score_55"));
        listGenealogy.Add(new GenealogyData(gn--, "4봉", "score_54"));
        listGenealogy.Add(new GenealogyData(gn--, "3봉", "score_53"));
        listGenealogy.Add(new GenealogyData(gn--, "2봉", "score_52"));
        listGenealogy.Add(new GenealogyData(gn--, "1봉", "score_51"));
        listGenealogy.Add(new GenealogyData(gn--, "광땡땡", "score_50"));
        listGenealogy.Add(new GenealogyData(gn--, "장땡땡", "score_49"));
        listGenealogy.Add(new GenealogyData(gn--, "9땡땡", "score_48"));
        listGenealogy.Add(new GenealogyData(gn--, "8땡땡", "score_47"));
        listGenealogy.Add(new GenealogyData(gn--, "7땡땡", "score_46"));
        listGenealogy.Add(new GenealogyData(gn--, "6땡땡", "score_45"));
        listGenealogy.Add(new GenealogyData(gn--, "5땡땡", "score_44"));
        listGenealogy.Add(new GenealogyData(gn--, "4땡땡", "score_43"));
        listGenealogy.Add(new GenealogyData(gn--, "3땡땡", "score_42"));
        listGenealogy.Add(new GenealogyData(gn--, "2땡땡", "score_41"));

        listGenealogy.Add(new GenealogyData(gn--, "3·8광땡", "score_29"));
        listGenealogy.Add(new GenealogyData(gn--, "1·8광땡", "score_28"));
        listGenealogy.Add(new GenealogyData(gn--, "1·3광땡", "score_27"));
        listGenealogy.Add(new GenealogyData(gn--, "장땡", "score_26"));
        listGenealogy.Add(new GenealogyData(gn--, "9땡", "score_24"));
        listGenealogy.Add(new GenealogyData(gn--, "8땡", "score_23"));
        listGenealogy.Add(new GenealogyData(gn--, "7땡", "score_22"));
        listGenealogy.Add(new GenealogyData(gn--, "6땡", "score_21"));
        listGenealogy.Add(new GenealogyData(gn--, "5땡", "score_20"));
        listGenealogy.Add(new GenealogyData(gn--, "4땡", "score_19"));
        listGenealogy.Add(new GenealogyData(gn--, "3땡", "score_18"));
        listGenealogy.Add(new GenealogyData( gn--,"2땡", "score_17"));
        listGenealogy.Add(new GenealogyData(gn--, "1땡", "score_16"));

        listGenealogy.Add(new GenealogyData(gn--, "알리", "score_15"));
        listGenealogy.Add(new GenealogyData(gn--, "독사", "score_14"));
        listGenealogy.Add(new GenealogyData(gn--, "구삥", "score_13"));
        listGenealogy.Add(new GenealogyData(gn--, "장삥", "score_12"));
        listGenealogy.Add(new GenealogyData(gn--, "세륙", "score_11"));
        listGenealogy.Add(new GenealogyData(gn--, "갑오", "score_10"));
        listGenealogy.Add(new GenealogyData(gn--, "8끗", "score_9"));
        listGenealogy.Add(new GenealogyData(gn--, "7끗", "score_8"));
        listGenealogy.Add(new GenealogyData(gn--, "6끗", "score_7"));
        listGenealogy.Add(new GenealogyData(gn--, "5끗", "score_6"));
        listGenealogy.Add(new GenealogyData(gn--, "4끗", "score_5"));
        listGenealogy.Add(new GenealogyData(gn--, "3끗", "score_4"));
        listGenealogy.Add(new GenealogyData(gn--, "2끗", "score_3"));
        listGenealogy.Add(new GenealogyData(gn--, "1끗", "score_2"));
        listGenealogy.Add(new GenealogyData(gn--, "망통", "score_1"));
        // Sound keys are numbered from the bottom of the table upward: index 79 gets 0 and each
        // earlier entry one more, with an extra step of 1 at index 57 and 7 at index 53. So index
        // 58 gets 21, index 57 gets 23, index 53 gets 34 and index 0 gets 87.
        int voiceNum = 0;
        for (int i = listGenealogy.Count - 1; i >= 0; i--)
        {
            if (i == 57)
            {
                voiceNum = voiceNum + 1;
            }
            if (i == 53)
            {
                voiceNum = voiceNum + 7;
            }
            listGenealogy[i].soundKey = voiceNum;
            voiceNum = voiceNum + 1;
        }
    }
    private static int GetNameToScore(string name)
    {
        // Find returns null when no entry has this exact name, and reading score would then throw;
        // names must match the table, and Init must have run.
        return listGenealogy.Find(x => x.name == name).score;
    }
    #endregion
    private static bool FindCardToBool(List<SutdaCard> list, int month, int pattern = 0)
    {
        bool b = false;
        // Pattern 0 means any card of the month; otherwise both month and pattern must match.
        if (pattern == 0)
        {
            if (list.Find(x => x.month == month) != null)
            {
                b = true;
            }
        }
        else
        {
            if (list.Find(x => x.month == month && x.pattern == pattern) != null)
            {
                b = true;
            }
        }
        return b;
    }
    private static void RemoveCard(List<SutdaCard> list, int month, int pattern)
    {
        // Removes only the first matching card and does nothing when none is present.
        SutdaCard scard = list.Find(x => x.month == month && x.pattern == pattern);
        if (scard != null)
        {
            list.Remove(scard);
        }
    }
    public static int GetVoiceNum(int num)
    {
        // Returns -1 when no table entry has this score.
        if (listGenealogy.Find(x => x.score == num) == null)
        {
            return -1;
        }

        return listGenealogy.Find(x => x.score == num).soundKey;
    }
    private static int MonthEqualCount(List<SutdaCard> list, int month)
    {
        // Counts which of patterns 1 to 4 are present for the month, so two cards with the same
        // month and pattern count once.
        int count = 0;
        for (int i = 1; i <= 4; i++)//각패턴에서 월이 일치하는지 확인.
        {
            if (list.Find(x => x.month == month && x.pattern == i) != null)
            {
                count++;
            }
        }
        return count;
    }

    public static int GetValueGenealogy(List<SutdaCard> cardlist)//7장 일때 쓸 점수계산
    {
        // Works on a new list so the removals below leave the caller's list untouched.
        List<SutdaCard> cards = new List<SutdaCard>(cardlist);
        Genealogy.SortSutdaCardList(cards);
        //GD 4광 5광
        if (FindCardToBool(cards, 1, 1) && FindCardToBool(cards, 3, 1) && FindCardToBool(cards, 8, 1) && FindCardToBool(cards, 11, 1))
        {
            // The pattern-1 cards of months 1, 3, 8 and 11 are required; the pattern-1 card of
            // month 12 as well makes the higher 오광.
            if (FindCardToBool(cards, 12, 1))
            {
                return GetNameToScore("오광");
            }
            else
            {
                return GetNameToScore("사광");
            }
        }
        //GD 쌍땡
        for (int i = 10; i >= 0; i--)
        {
            // Months are tried from 10 down so the highest four-of-a-month wins; month 10 maps to
            // 장쌍땡 and the others to the month number followed by 쌍땡.
            if (FindCardToBool(cards, i, 1) && FindCardToBool(cards, i, 2) && FindCardToBool(cards, i, 3) && FindCardToBool(cards, i, 4))
            {
                if (i == 10)
                {
                    return GetNameToScore("장쌍땡");
                }
                else
                {
                    return GetNameToScore(i.ToString() + "쌍땡");
                }
            }
        }
        // When several three-card sets are present, each claims its cards and the highest ranked
        // counts.
        int setScore = 0;
        //GD 광봉
        if (FindCardToBool(cards, 1, 1) && FindCardToBool(cards, 3, 1) && FindCardToBool(cards, 8, 1))
        {
            setScore = GetNameToScore("광봉");
            // After removal, a card used here is unavailable to later sets and pairs; for example,
            // the pattern-1 card of month 8 is then absent from the 광땡 pair checks.
            RemoveCard(cards, 1, 1);
            RemoveCard(cards, 3, 1);
            RemoveCard(cards, 8, 1);
        }
        //GD 고도리 고도리
        if (FindCardToBool(cards, 2, 1) && FindCardToBool(cards,4,1) && FindCardToBool(cards,8,2))
        {
            setScore = Math.Max(setScore, GetNameToScore("고도리봉"));
            RemoveCard(cards, 2, 1);
            RemoveCard(cards, 4, 1);
            RemoveCard(cards, 8, 2);
        }
        //GD 청단 청단
        if (FindCardToBool(cards, 6, 2) && FindCardToBool(cards, 9, 2) && FindCardToBool(cards, 10, 2))
        {
            setScore = Math.Max(setScore, GetNameToScore("청단봉"));
            RemoveCard(cards, 6, 2);
            RemoveCard(cards, 9, 2);
            RemoveCard(cards, 10, 2);
        }
        //GD 초단 초단
        if (FindCardToBool(cards, 4, 2) && FindCardToBool(cards, 5, 2) && FindCardToBool(cards, 7, 2))
        {
            setScore = Math.Max(setScore, GetNameToScore("초단봉"));
            RemoveCard(cards, 4, 2);
            RemoveCard(cards, 5, 2);
            RemoveCard(cards, 7, 2);
        }
        //GD 홍단 홍단
        if (FindCardToBool(cards, 1, 2) && FindCardToBool(cards, 2, 2) && FindCardToBool(cards, 3, 2))
        {
            setScore = Math.Max(setScore, GetNameToScore("홍단봉"));
            RemoveCard(cards, 1, 2);
            RemoveCard(cards, 2, 2);
            RemoveCard(cards, 3, 2);
        }
        //GD 장 9 8 7 6 5 4 3 2 1 같은 월 3장
        if (setScore == 0)
        {
            // Same-month triples count only when no named set matched; months run from 10 down so
            // the highest triple wins.
            for (int i = 10; i > 0; i--)
            {
                if (MonthEqualCount(cards, i) == 3)
                {
                    if (i == 10)
                    {
                        setScore = GetNameToScore("장봉");
                    }
                    else
                    {
                        setScore = GetNameToScore(i + "봉");
                    }
                    // All four patterns are tried so every card of that month is removed.
                    for (int j = 1; j <= 4; j++)
                    {
                        RemoveCard(cards, i, j);
                    }
                    break;
                }
            }
        }
        int pairScore = 0;
        //GD 3·8광땡 1·8광땡 1·3광땡
        if (FindCardToBool(cards, 3, 1) && FindCardToBool(cards, 8, 1))
        {
            // The special 광 pairs use the pattern-1 cards of months 3, 8 and 1 and are checked in
            // this order, so 3 and 8 outranks 1 and 8, which outranks 1 and 3.
            pairScore = GetNameToScore("3·8광땡");
            RemoveCard(cards, 3, 1);
            RemoveCard(cards, 8, 1);
        }
        else if (FindCardToBool(cards, 1, 1) && FindCardToBool(cards, 8, 1))
        {
            pairScore = GetNameToScore("1·8광땡");
            RemoveCard(cards, 1, 1);
            RemoveCard(cards, 8, 1);
        }
        else if (FindCardToBool(cards, 1, 1) && FindCardToBool(cards, 3, 1))
        {
            pairScore = GetNameToScore("1·3광땡");
            RemoveCard(cards, 1, 1);
            RemoveCard(cards, 3, 1);
        }
        // tntChk records the month of an ordinary pair; it stays 0 for a 광 pair and when no pair
        // is found.
        int tntChk = 0;
        if (pairScore == 0)
        {
            for (int i = 10; i > 0; i--)
            {
                // Needs exactly two cards of the month; a month still holding three or four cards
                // is skipped.
                if (MonthEqualCount(cards, i) == 2)
                {
                    if (i == 10)
                    {
                        pairScore = GetNameToScore("장땡");
                    }
                    else
                    {
                        pairScore = GetNameToScore(i + "땡");
                    }
                    for (int j = 1; j <= 4; j++)
                    {
                        RemoveCard(cards, i, j);
                    }
                    tntChk = i;
                    break;
                }
            }
        }
        // The table lists each 집 entry fifteen places and fifteen gn values above its 봉 entry (광봉
        // 65, 광집 80), so adding 15 to a set score names the 집 rank when a pair is also present.
        if (setScore != 0 && pairScore != 0)
        {
            return setScore + 15;
        }
        else if (setScore != 0)
        {
            return setScore;
        }
        int twoPairScore = 0;
        if (pairScore != 0)
        {
            // A 광 pair is treated as month 11, so any second pair counts as 광땡땡; otherwise only a
            // second pair of a lower month is searched, since the pair loop already took the
            // highest.
            if (tntChk == 0)
            {
                tntChk = 11;
            }
            for (int i = 1; i < tntChk; i++)
            {
                // Example: with two 9s and two 4s, the pair loop takes 9 first and tntChk is 9;
                // this loop then finds 4 and the hand scores 9땡땡.
                if (MonthEqualCount(cards, i) == 2)
                {
                    if (tntChk == 11)
                    {
                        twoPairScore = GetNameToScore("광땡땡");
                    }
                    else if (tntChk == 10)
                    {
                        twoPairScore = GetNameToScore("장땡땡");
                    }
                    else
                    {
                        twoPairScore = GetNameToScore(tntChk + "땡땡");
                    }
                    break;
                }
            }
        }
        if (twoPairScore != 0)
        {
            return twoPairScore;
        }
        // A single pair with no second pair returns its own rank, ahead of every named two-card
        // combination below.
        if (pairScore != 0)
        {
            return pairScore;
        }
        //GD 알리 
        if (FindCardToBool(cards, 1, 0) && FindCardToBool(cards, 2, 0))
        {
            // These named two-card combinations accept any pattern and are tried in rank order;
            // the first match returns.
            return GetNameToScore("알리");
        }
        //GD 독사 
        if (FindCardToBool(cards, 1, 0) && FindCardToBool(cards, 4, 0))
        {
            return GetNameToScore("독사");
        }
        //GD 구삥 
        if (FindCardToBool(cards, 1, 0) && FindCardToBool(cards, 9, 0))
        {
            return GetNameToScore("구삥");
        }
        //GD 장삥 
        if (FindCardToBool(cards, 1, 0) && FindCardToBool(cards, 10, 0))
        {
            return GetNameToScore("장삥");
        }
        //GD 세륙 
        if (FindCardToBool(cards, 4, 0) && FindCardToBool(cards, 6, 0))
        {
            return GetNameToScore("세륙");
        }

        // Fewer than two remaining cards cannot form a point pair, so the score is 0.
        if (cards.Count < 2)
        {
            return 0;
        }
        int k = 0;
        // Keeps the best ones digit over all pairs of remaining months: months 3 and 5 give 8,
        // months 2 and 8 give 0, and the highest value found is kept.
        for (int i = 0; i < cards.Count - 1; i++)
        {
            for (int j = i + 1; j < cards.Count; j++)
            {
                int n = (cards[i].month + cards[j].month) % 10;
                if (k < n)
                {
                    k = n;
                }
            }
        }
        // 9 maps to 갑오, and 0 maps to 망통; 0 is reached only when every pair sums to a multiple of
        // 10.
        if (k == 9)
        {
            return GetNameToScore("갑오");
        }
        else if (k == 0)
        {
            return GetNameToScore("망통");
        }
        return GetNameToScore(k + "끗");
    }
}
