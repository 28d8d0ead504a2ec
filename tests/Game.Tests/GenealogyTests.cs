/*
 * Checks the three-card rank table in Genealogy. Pair scores from GetValueGenealogy must order the
 * families strictly. GetValueThreeGenealogy must rank three-card sets, and GetHighScoreGenealogy
 * must fall back to the best pair. Genealogy_Godori must reuse the badge sprite and voice of every
 * rank it shares by name. Init(false) builds the normal table and Init(true) the JANGSA event's,
 * so tests call Init before scoring, and Name maps a score back to its rank through listGenealogy.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class GenealogyTests
    {
        static SutdaCard C(int month, int pattern)
        {
            return new SutdaCard() { month = month, pattern = pattern };
        }

        static int Pair(int m1, int p1, int m2, int p2)
        {
            // Init(false) on every call undoes any JANGSA table an earlier test switched on, so
            // each pair is scored under the normal rules.
            Genealogy.Init(false);
            return Genealogy.GetValueGenealogy(C(m1, p1), C(m2, p2));
        }

        static string Name(int score)
        {
            // Find gives null for a score with no entry, and reading .name then throws, so an
            // unknown score fails the test.
            return Genealogy.listGenealogy.Find(x => x.score == score).name;
        }

        [Fact]
        public void RankFamiliesRunFromBrightPairsDownToMangtong()
        {
            Genealogy.Init(false);
            int count = Genealogy.listGenealogy.Count;
            // A second Init must not add the ranks again.
            Genealogy.Init(false);
            Assert.Equal(count, Genealogy.listGenealogy.Count);

            // Strongest first: 광땡, 땡, 알리 .. 세륙, 끗, 망통; order of the cards does not matter.
            int[] descending =
            {
                Pair(8, 1, 3, 1), Pair(1, 1, 8, 1), Pair(3, 1, 1, 1), Pair(10, 1, 10, 2), Pair(9, 1, 9, 2),
                Pair(1, 1, 1, 2), Pair(2, 1, 1, 2), Pair(1, 1, 4, 2), Pair(9, 2, 1, 2), Pair(1, 2, 10, 1),
                Pair(4, 2, 6, 1), Pair(4, 2, 5, 1), Pair(2, 1, 6, 1), Pair(5, 1, 6, 2), Pair(3, 2, 7, 2),
            };
            for (int i = 1; i < descending.Length; i++)
            {
                // Each hand must outscore the next one; the message names both ranks when the
                // order breaks.
                Assert.True(descending[i - 1] > descending[i], Name(descending[i - 1]) + " > " + Name(descending[i]));
            }
            Assert.Equal("망통", Name(descending[descending.Length - 1]));

            // A 광땡 needs both 광; 1·3 with a 띠 is only 4끗, and so is 4·10 but under the JANGSA event.
            Assert.Equal("4끗", Name(Pair(1, 2, 3, 1)));
            Assert.Equal("4끗", Name(Pair(4, 1, 10, 2)));
            // With Init(true), 4·10 gets the rank 장사. The next line checks that 장사 sits one score
            // below 장삥 and one above 세륙.
            Genealogy.Init(true);
            int jangsa = Genealogy.GetValueGenealogy(C(10, 2), C(4, 1));
            Assert.Equal("장사", Name(jangsa));
            Assert.Equal(new[] { "장삥", "세륙" }, new[] { Name(jangsa + 1), Name(jangsa - 1) });
        }

        [Fact]
        public void AmhaengeosaCatchesTheLowerBrightPairsButNotThreeEight()
        {
            int amhaengeosa = Pair(7, 1, 4, 1);
            Assert.Equal("암행어사", Name(amhaengeosa));
            Assert.True(amhaengeosa > Pair(1, 1, 8, 1));
            Assert.True(amhaengeosa > Pair(1, 1, 3, 1));
            Assert.True(amhaengeosa < Pair(3, 1, 8, 1));
            // Without both 열끗 it is a plain 1끗.
            Assert.Equal("1끗", Name(Pair(4, 2, 7, 1)));
        }

        [Fact]
        public void ThreeCardsMakeASetAboveTheirBestPairElseRankAsTheirBestPair()
        {
            Genealogy.Init(false);
            // 광 of 1, 3 and 8: the set beats its own best pair, 3·8광땡.
            List<SutdaCard> set = new List<SutdaCard>() { C(8, 1), C(1, 1), C(3, 1) };
            Assert.Equal("광봉", Name(Genealogy.GetValueThreeGenealogy(set)));
            Assert.True(Genealogy.GetValueThreeGenealogy(set) > Genealogy.GetHighScoreGenealogy(set));
            Assert.Equal("홍단봉", Name(Genealogy.GetValueThreeGenealogy(new List<SutdaCard>() { C(3, 2), C(2, 2), C(1, 2) })));

            // These three cards form no set, so the set score is 0. Their best score is that of
            // their best pair, 1_1 with 3_1.
            List<SutdaCard> three = new List<SutdaCard>() { C(5, 2), C(3, 1), C(1, 1) };
            Assert.Equal(0, Genealogy.GetValueThreeGenealogy(three));
            Assert.Equal(Pair(1, 1, 3, 1), Genealogy.GetHighScoreGenealogy(three));

            // A single card makes no pair and scores 0, and score 0 has no voice, giving -1.
            Assert.Equal(0, Genealogy.GetHighScoreGenealogy(new List<SutdaCard>() { C(5, 2) }));
            Assert.Equal(-1, Genealogy.GetVoiceNum(0));
        }

        [Fact]
        public void GodoriSharesTheBadgeAndVoiceOfTheThreeCardRanks()
        {
            Genealogy.Init(false);
            // Genealogy is built first because the loop below looks up each Godori rank by name in
            // its list.
            Genealogy_Godori.Init();
            List<SutdaCard> hand = new List<SutdaCard>() { C(10, 1), C(2, 2), C(10, 2), C(5, 1), C(6, 2) };
            int score = Genealogy_Godori.GetValueGenealogy(hand);
            GenealogyData godori = Genealogy_Godori.listGenealogy.Find(x => x.score == score);
            Assert.Equal("장땡", godori.name);

            foreach (GenealogyData gd in Genealogy_Godori.listGenealogy)
            {
                GenealogyData same = Genealogy.listGenealogy.Find(x => x.name == gd.name);
                // Ranks found only in the Godori table are skipped.
                if (same != null)
                {
                    Assert.Equal(same.spriteName, gd.spriteName);
                    Assert.Equal(same.soundKey, Genealogy_Godori.GetVoiceNum(gd.score));
                }
            }
        }
    }
}
