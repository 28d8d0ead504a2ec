using System.Collections.Generic;
using System.Linq;
using GameServer;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A room of the Godori mode: its jobs where they differ from the 3-card room, then
    /// Genealogy_Godori's rules they rest on. I sit at POS1, the bot (철수) at POS2.
    /// </summary>
    public class GodoriTests
    {
        const string Seat0 = "InGameManager/slots/Slot0/";
        const string Seat1 = "InGameManager/slots/Slot1/";

        [Fact]
        public void ThreeCardsAreDealtAndTheOneIShowGoesToTheThirdPlace()
        {
            Commands game = Table.Seat(GameMode.GODORI, deck: "1_1 2_1 3_1 4_1 5_1 6_1");

            // The selection panel offers my three cards in dealt order, so its card2 is 5_1, while
            // my seat's card3 stays face down.
            string shown = Play.Shown(game, "button InGameManager/firstOpenSelect/card2\n");
            Assert.Contains("sprite InGameManager/firstOpenSelect/card2: 5_1\n", shown);
            Assert.Contains("sprite " + Seat0 + "cards/card3: card_back\n", shown);
            Assert.Contains("label InGameManager/lbAllBettingMoney: 1만 골드\n", shown);
            // The rank panel lists every Godori rank, numbered from the strongest, which is 오광.
            UILabel[] ranks = Table.Manager.genealogyView.arrGenealogy;
            Assert.Equal(Genealogy_Godori.listGenealogy.Count, ranks.Length);
            Assert.Equal("1. 오광", ranks[0].text);

            // Choosing 3_1 moves it to card3, leaving 1_1 and 5_1 on card1 and card2, while the
            // bot shows 2_1 on its card3.
            game.Run("click firstOpenSelect/card1");
            shown = Play.Shown(game, "sprite " + Seat1 + "cards/card3: 2_1\n");
            Assert.Contains("sprite " + Seat0 + "cards/card1: 1_1\n", shown);
            Assert.Contains("sprite " + Seat0 + "cards/card2: 5_1\n", shown);
            Assert.Contains("sprite " + Seat0 + "cards/card3: 3_1\n", shown);
            Assert.Contains("sprite " + Seat1 + "cards/card1: card_back\n", shown);
            Assert.Contains("sprite InGameManager/effectManager/Rank0/sprite: score_27\n", shown);
        }

        [Fact]
        public void TheFourthAndFifthCardsShowToAllTheSixthIsDraggedOpenAndEachHasItsBettingRound()
        {
            Commands game = Table.Seat(GameMode.GODORI, deck: "1_1 2_1 3_1 4_1 5_1 6_1 7_1 8_1 9_1 10_1 11_1 12_1");
            Table.Tap(game, "firstOpenSelect/card0");
            Table.Tap(game, "Betting/CHECK");

            // After the first check, my fourth card 7_1 and the bot's 8_1 come face up, and the
            // fifth pair follows the next check.
            string shown = Play.Shown(game, "sprite " + Seat1 + "cards/card4: 8_1\n");
            Assert.Contains("sprite " + Seat0 + "cards/card4: 7_1\n", shown);
            Table.Tap(game, "Betting/CHECK");
            Play.Shown(game, "sprite " + Seat1 + "cards/card5: 10_1\n");
            Table.Tap(game, "Betting/CHECK");

            // My sixth card 11_1 shows in the drag-to-open animation while the bot's stays face
            // down. The drag turns it over, and Play.Until waits for isLastCardOpenAction to clear
            // before show lists it on card6.
            shown = Play.Shown(game, "sprite InGameManager/cardManager/lastCardOpenAction3/objActionCard: 11_1\n");
            Play.Shown(game, "sprite " + Seat1 + "cards/card6: card_back\n");
            game.Run("drag handDragDropItem");
            Play.Until(game, () => !Table.Global.isLastCardOpenAction);
            Assert.Contains("sprite " + Seat0 + "cards/card6: 11_1\n", game.Run("show"));
            Table.Tap(game, "Betting/CHECK");
            Play.Shown(game, "label InGameManager/gameResult/lbWinner: ");
            // After the last check the result appears, and the genealogy selection panel stays
            // hidden.
            Assert.False(Table.Manager.selectGenealogy.gameObject.activeSelf);
        }

        [Fact]
        public void TheShowdownRanksTheSixCardsWithTheGodoriTable()
        {
            // Four 1s are 1쌍땡; the bot's 2_1 4_1 8_2 and two 10s are 고도리집.
            Commands game = Table.Seat(GameMode.GODORI, deck: "1_1 2_1 1_2 4_1 1_3 8_2 1_4 10_1 5_1 10_2 6_2 3_3");
            Table.Tap(game, "firstOpenSelect/card0");
            // Four betting rounds, each answered with a check.
            for (int round = 0; round < 4; round++)
            {
                Table.Tap(game, "Betting/CHECK");
            }

            // The best hand's effect: four cards of its month.
            string shown = Play.Shown(game, "sprite InGameManager/effectManager/lastGenealogyEffect: score_81_effect\n");
            // The four back cards show 1_1 to 1_4 in order on card0 to card3.
            for (int pattern = 1; pattern <= 4; pattern++)
            {
                Assert.Contains("sprite InGameManager/effectManager/lastGenealogyEffectBack/card" + (pattern - 1) + ": 1_" + pattern + "\n", shown);
            }
            shown = Play.Shown(game, "label InGameManager/gameResult/lbWinner: " + Table.Me.Nickname + " 승리\n");
            Assert.Contains("sprite " + Seat1 + "cards/card6: 3_3\n", shown);
            Assert.Contains("sprite InGameManager/effectManager/Rank1/sprite: score_79\n", shown);
            Assert.Contains("label InGameManager/gameResult/lbResult0: " + Table.Me.Nickname + "  1쌍땡  +5,000 골드\n", shown);
            Assert.Contains("label InGameManager/gameResult/lbResult1: 철수  고도리집  -5,000 골드\n", shown);
            Assert.Contains("label " + Seat0 + "inGamePlayer/money: 100만 5000\n", shown);
            // Each player's full six-card hand must have had its rank voice played. The clip is
            // named NormalGirl plus Genealogy_Godori's voice number for that hand's score.
            foreach (string hand in new[] { "1_1 1_2 1_3 1_4 5_1 6_2", "2_1 4_1 8_2 10_1 10_2 3_3" })
            {
                Assert.Contains("NormalGirl" + Genealogy_Godori.GetVoiceNum(Score(hand)), Engine.PlayedClips);
            }
        }

        [Fact]
        public void EachFamilyRanksAboveTheNextAndWithinItByItsCards()
        {
            // Hands of two to five cards, strongest first. The list runs through four- and
            // five-card ranks, a set with a pair (집), sets of three (봉), two pairs, two-card 땡 and
            // special pairs, then 끗 down to 망통; within a family the cards decide.
            string[] descending =
            {
                "1_1 3_1 8_1 11_1 12_1", "1_1 3_1 8_1 11_1", "10_1 10_2 10_3 10_4", "1_1 1_2 1_3 1_4",
                "1_1 3_1 8_1 5_1 5_2", "2_1 4_1 8_2 5_1 5_2", "1_2 2_2 3_2 5_1 5_2", "10_1 10_2 10_3 5_1 5_2", "1_1 1_2 1_3 5_1 5_2",
                "1_1 3_1 8_1", "6_2 9_2 10_2", "4_2 5_2 7_2", "1_2 2_2 3_2", "10_1 10_2 10_3", "1_1 1_2 1_3",
                "1_1 3_1 5_1 5_2", "10_1 10_2 5_1 5_2", "2_1 2_2 1_2 1_3",
                "3_1 8_1", "1_1 8_1", "1_1 3_1", "10_1 10_2", "9_1 9_2", "1_2 1_3",
                "1_2 2_2", "1_2 4_2", "1_2 9_2", "1_2 10_2", "4_2 6_2", "4_2 5_2", "3_2 5_2", "5_2 6_3", "3_2 7_2",
            };
            int[] scores = descending.Select(Score).ToArray();
            for (int i = 1; i < scores.Length; i++)
            {
                // The order is strict, so no two listed hands may tie.
                Assert.True(scores[i - 1] > scores[i], Name(scores[i - 1]) + " > " + Name(scores[i]));
            }
            Assert.Equal(new[] { "오광", "사광", "장쌍땡", "1쌍땡", "광집" }, scores.Take(5).Select(Name));
            // Entries 20 to 24 are the two-card hands from 1_1 3_1 through 1_2 2_2.
            Assert.Equal(new[] { "1·3광땡", "장땡", "9땡", "1땡", "알리" }, scores.Skip(20).Take(5).Select(Name));
            Assert.Equal("망통", Name(scores[scores.Length - 1]));
        }

        [Fact]
        public void ASetWithAPairIsItsHouseFifteenAboveTheSetAndTwoSetsOrTwoPairsAreNamedByTheHigher()
        {
            // When a hand holds two sets, the higher set names it.
            Assert.Equal("광봉", Name(Score("1_1 3_1 8_1 1_2 2_2 3_2")));
            Assert.Equal("고도리봉", Name(Score("2_1 4_1 8_2 6_2 9_2 10_2")));
            foreach (string[] setAndPair in new[] { new[] { "1_1 3_1 8_1", "광봉", "광집" }, new[] { "2_1 4_1 8_2", "고도리봉", "고도리집" }, new[] { "7_1 7_2 7_3", "7봉", "7집" } })
            {
                // A set with one stray card keeps the set's name, and a set with a pair and a
                // stray card is the house. The pair alone lifts the set's score by exactly 15.
                Assert.Equal(setAndPair[1], Name(Score(setAndPair[0] + " 12_4")));
                Assert.Equal(setAndPair[2], Name(Score(setAndPair[0] + " 9_3 9_4 12_4")));
                Assert.Equal(Score(setAndPair[0]) + 15, Score(setAndPair[0] + " 9_3 9_4"));
            }
            // Two pairs take the name of the higher pair, 6 over 2 here. A bright pair with a
            // plain pair makes 광땡땡, while one bright pair with two unmatched cards stays 1·8광땡.
            Assert.Equal("6땡땡", Name(Score("2_1 6_1 2_2 6_2 9_3")));
            Assert.Equal("광땡땡", Name(Score("8_1 3_1 4_2 4_3")));
            Assert.Equal("1·8광땡", Name(Score("1_1 8_1 4_2 5_3")));
        }

        [Fact]
        public void WithoutRanksLeftTheBestSumOfTwoCardsModuloTenCounts()
        {
            // With no rank, the best two-card sum modulo ten decides. For 2, 5, 11: 2+5=7 beats
            // 2+11=13 (3) and 5+11=16 (6), giving 7끗. Likewise 12+11=23 gives 3끗, 9+10=19 gives 9
            // (갑오), and 3+7=10 gives 0 (망통).
            Assert.Equal("7끗", Name(Score("2_1 5_3 11_2")));
            Assert.Equal("3끗", Name(Score("12_1 11_4")));
            Assert.Equal("갑오", Name(Score("9_2 10_3 3_4 6_1")));
            Assert.Equal("망통", Name(Score("3_2 7_3")));
            // A single card has no rank, no badge and no voice.
            Assert.Equal(0, Score("5_1"));
            Assert.Equal(-1, Genealogy_Godori.GetVoiceNum(0));
        }

        static int Score(string hand)
        {
            // Init runs on every call, so each hand is scored against the Godori table whatever an
            // earlier test left.
            Genealogy_Godori.Init();
            return Genealogy_Godori.GetValueGenealogy(hand.Split(' ').Select(Table.Card).ToList());
        }

        static string Name(int score)
        {
            // A score with no entry makes Find return null, and the .name read then throws,
            // failing the test.
            return Genealogy_Godori.listGenealogy.Find(x => x.score == score).name;
        }
    }
}
