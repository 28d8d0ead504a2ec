using System.Collections.Generic;
using System.Linq;
using GameServer;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A room of the 3-card mode, from entering to leaving, with hands played against the server
    /// stand-in: its jobs, then the rules they rest on. I sit at POS1 and the bot (철수) at
    /// POS2 unless a test seats someone first.
    /// </summary>
    public class RoomTests
    {
        /// <summary>
        /// Slot0 is always my own seat, and the slots that follow go round the table from mine.
        /// </summary>
        const string Seat0 = "InGameManager/slots/Slot0/";
        const string Seat1 = "InGameManager/slots/Slot1/";

        [Fact]
        public void EnteringDrawsTheTableWithMySeatFirstAndAPlayerWhoSitsDownLaterInHisPlace()
        {
            // A start time of 600 keeps the first hand from starting, so the table stays as it was
            // seated.
            Commands game = Table.Seat(GameMode.NONE, times: t => t.Start = 600);

            string shown = game.Run("show");
            Assert.Contains("label " + Seat0 + "inGamePlayer/name: " + Table.Me.Nickname + "\n", shown);
            // 100만 is the starting 1,000,000 gold; 1만 골드 방 is a room of 10,000.
            Assert.Contains("label " + Seat0 + "inGamePlayer/money: 100만\n", shown);
            Assert.Contains("label " + Seat1 + "inGamePlayer/name: 철수\n", shown);
            Assert.Contains("label InGameManager/lbRoomKind: 1만 골드 방\n", shown);
            // ReadyForGame reaches the server.
            Play.Until(game, () => Table.SeatOf(Table.Me, s => s.Ready));

            Guest guest = new Guest(GameMode.NONE);
            // The guest takes POS3, two places after my POS1, so he is drawn in Slot2.
            Play.Shown(game, "label InGameManager/slots/Slot2/inGamePlayer/name: " + guest.Account.Nickname + "\n");
            Assert.True(Table.Manager.inGameUserSlots[2].inGamePlayer.wait.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AHandTakesTheAnteFromEachPlayingSeatDealsTwoCardsAndShowsTheEvents()
        {
            // A player who watches sits first (POS1, Slot3), the bot next (POS2, Slot4).
            Commands game = Table.Start();
            new Guest(GameMode.NONE);
            Table.Sit(game, GameMode.NONE);

            string shown = Play.Shown(game, "sprite " + Seat0 + "cards/card2: card_back\n");
            Assert.Contains("sprite InGameManager/slots/Slot4/cards/card2: card_back\n", shown);
            Assert.DoesNotContain("Slot3/cards", shown);
            // Two playing seats each put in the 1만 ante: the pot is 2만, and each falls from 100만
            // to 99만.
            Assert.Contains("label InGameManager/lbAllBettingMoney: 2만 골드\n", shown);
            Assert.Contains("label " + Seat0 + "inGamePlayer/money: 99만\n", shown);
            Assert.Contains("label InGameManager/slots/Slot4/inGamePlayer/money: 99만\n", shown);
            // The watching seat pays no ante and is dealt no cards.
            Assert.Contains("label InGameManager/slots/Slot3/inGamePlayer/money: 100만\n", shown);
            Assert.Contains("sprite InGameManager/effectManager/Money0: coin\n", shown);
            Assert.Contains("Distribute", Engine.PlayedClips);
            // The server's events OPEN, JACKPOT2 and JANGSA: a banner each, the second jackpot's
            // lights, the 장사 background.
            InGameManager manager = Table.Manager;
            Assert.Equal(3, manager.bannerController.bannerList.Count);
            Assert.True(manager.jackpot2Effect.objFront.activeSelf);
            Assert.True(manager.objBackgroundEvent.activeSelf);

            // A result sets the gold of each seat still held by the player it names.
            Dictionary<PlayerPosition, ScoreInfo> scores = new Dictionary<PlayerPosition, ScoreInfo>
            {
                { PlayerPosition.POS3, new ScoreInfo { nickname = Table.Me.Nickname, jokboStr = "알리", sum = 10000, afterGold = 1010000 } },
                { PlayerPosition.POS2, new ScoreInfo { nickname = "떠난사람", jokboStr = "망통", sum = -10000, afterGold = 1 } },
            };
            Play.Push(Table.Me, OperationCode.EndSutdaGame, EndSutdaGameResponseParameters.GetParameters(new EndSutdaGameResponse { scoreInfoDict = scores, firstPos = PlayerPosition.POS3 }));
            shown = Play.Shown(game, "label " + Seat0 + "inGamePlayer/money: 101만\n");
            Assert.Contains("label InGameManager/slots/Slot4/inGamePlayer/money: 99만\n", shown);
        }

        [Fact]
        public void TheFirstCardChooserOffersMyCardsAndShowsTheFirstWhenItsTimeRunsOut()
        {
            Commands game = Table.Seat(GameMode.NONE, deck: "3_1 4_1 5_2 6_2");

            string shown = Play.Shown(game, "button InGameManager/firstOpenSelect/card1\n");
            Assert.Contains("sprite InGameManager/firstOpenSelect/card0: 3_1\n", shown);
            Assert.Contains("sprite InGameManager/firstOpenSelect/card1: 5_2\n", shown);
            // Nobody taps: the chooser shows my first card; the bot's opened card shows at its seat.
            shown = Play.Shown(game, "sprite " + Seat1 + "cards/card2: 4_1\n");
            // An opened card is drawn in the card2 place, and the hidden one in card1.
            Assert.Contains("sprite " + Seat0 + "cards/card2: 3_1\n", shown);
            Assert.Contains("sprite " + Seat0 + "cards/card1: 5_2\n", shown);
            Assert.Contains("sprite " + Seat1 + "cards/card1: card_back\n", shown);
            Assert.DoesNotContain("firstOpenSelect", shown);
            Assert.True(Table.SeatOf(Table.Me, s => s.Cards[0].isOpened));
        }

        [Fact]
        public void OnMyTurnTheAllowedButtonsShowAndEachBetMovesTheGoldThePotAndTheCall()
        {
            // A bot delay of 1 makes the bot reply promptly once its turn comes.
            Commands game = Table.Seat(GameMode.NONE, times: t => t.Bot = 1);
            Table.Tap(game, "firstOpenSelect/card0");

            string shown = Play.Shown(game, "button InGameManager/Betting/CHECK\n");
            // On the first turn of a hand these four actions are offered, in the scene's order.
            Assert.Equal(new[] { "HALF", "PING", "DIE", "CHECK" }, Buttons(shown));
            Assert.True(Table.Manager.inGameUserSlots[0].progressbar.gameObject.activeSelf);
            game.Run("click Betting/HALF");
            // The buttons hide as soon as a bet is chosen, before the server replies.
            Assert.Empty(Buttons(game.Run("show")));

            // Half the pot; the bot's turn comes with the call it owes.
            shown = Play.Shown(game, "label InGameManager/lbCallCost: 1만 골드\n");
            // HALF adds half of the 2만 pot, 1만: the pot becomes 3만, my gold goes from 99만 to 98만,
            // and the bot owes 1만.
            Assert.Contains("label InGameManager/lbAllBettingMoney: 3만 골드\n", shown);
            Assert.Contains("label InGameManager/currentBettingMoney: + 1만\n", shown);
            Assert.Contains("label " + Seat0 + "inGamePlayer/money: 98만\n", shown);
            Assert.Contains("label " + Seat0 + "lossMoney: 10,000\n", shown);
            Assert.True(Table.Manager.inGameUserSlots[1].progressbar.gameObject.activeSelf);
            // The hand waits here once the round is over.
            lock (Play.Server.Gate)
            {
                // A step time of 600 holds the hand after the round, so the labels below stay
                // steady.
                Play.Server.Times.Step = 600;
            }
            shown = Play.Shown(game, "sprite " + Seat1 + "skillAction/back: call_1\n");
            Assert.Contains("sprite " + Seat0 + "skillAction/back: harp_1\n", shown);
            // The bot's 1만 call makes the pot 4만 and leaves nothing to call.
            Assert.Contains("label InGameManager/lbAllBettingMoney: 4만 골드\n", shown);
            Assert.Contains("label InGameManager/lbCallCost: 0 골드\n", shown);
            Assert.Contains("label " + Seat1 + "inGamePlayer/money: 98만\n", shown);
            Assert.Contains("Nw_Half", Engine.PlayedClips);
            Assert.Contains("Nw_Call", Engine.PlayedClips);

            // With all my gold in, my next turn shows no buttons and calls by itself.
            Play.Push(Table.Me, OperationCode.Betting, Bet(PlayerPosition.POS1, BettingAction.CALL, 0, PlayerPosition.POS2));
            using (GameLog log = new GameLog())
            {
                // My earlier bet left me 0 gold. With CALL as my only action, the client sends the
                // call by itself.
                Play.Push(Table.Me, OperationCode.Betting, Bet(PlayerPosition.POS2, BettingAction.HALF, 970000, PlayerPosition.POS1, BettingAction.CALL));
                Play.Until(game, () => log.Text.Contains("SendOperation() : Betting, True") && log.Text.Contains("action : CALL\n"));
            }
            Assert.Empty(Buttons(game.Run("show")));
            Assert.True(Table.Manager.inGameUserSlots[0].allIn.activeSelf);
        }

        [Fact]
        public void TheThirdCardIsRevealedByDraggingThenASecondRoundOfBetting()
        {
            Commands game = Table.Seat(GameMode.NONE, deck: "1_1 2_1 3_2 4_2 9_1 10_1");
            Table.Tap(game, "firstOpenSelect/card0");
            Table.Tap(game, "Betting/CHECK");

            string hand = "sprite InGameManager/cardManager/lastCardOpenAction3/handDragDropItem/spNewHand_1: ";
            string shown = Play.Shown(game, hand + "hand_1\n");
            Assert.Contains("sprite InGameManager/cardManager/lastCardOpenAction3/objActionCard: 9_1\n", shown);
            Assert.True(Table.Global.isLastCardOpenAction);
            Play.Shown(game, "sprite " + Seat1 + "cards/card3: card_back\n");
            // The reveal waits for the finger, however long.
            game.Run("wait 5");
            Assert.True(Table.Global.isLastCardOpenAction);
            game.Run("drag handDragDropItem");
            Play.Until(game, () => !Table.Global.isLastCardOpenAction);

            shown = Play.Shown(game, "button InGameManager/Betting/CHECK\n");
            Assert.DoesNotContain("lastCardOpenAction3", shown);
            Assert.Contains("sprite " + Seat0 + "cards/card3: 9_1\n", shown);
            game.Run("click Betting/CHECK");
            Play.Shown(game, "button InGameManager/selectGenealogy/Pair0\n");
        }

        [Fact]
        public void IChooseMyHandFromThePairsOfMyThreeCardsRankedWeakestFirst()
        {
            // I show 2_2 and keep 1_1; the third card is 8_1.
            Commands game = Table.Seat(GameMode.NONE, deck: "2_2 5_1 1_1 6_1 8_1 7_1");
            CheckToTheChoice(game);

            string shown = Play.Shown(game, "button InGameManager/selectGenealogy/Pair2\n");
            string pair = "InGameManager/selectGenealogy/Pair";
            Assert.Contains("sprite " + pair + "0/card1: 2_2\n", shown);
            // Pair0 is 2·8, 망통, the weakest of the three pairs.
            Assert.Contains("sprite " + pair + "0/card2: 8_1\n", shown);
            Assert.Contains("label " + pair + "0/EffectGenealogy(Clone)/label: 망통\n", shown);
            Assert.Contains("sprite " + pair + "1/EffectGenealogy(Clone)/sprite: score_15\n", shown);
            // Pair2 is 1·8, the strongest, and it is the one chosen below.
            Assert.Contains("sprite " + pair + "2/card1: 1_1\n", shown);
            Assert.Contains("sprite " + pair + "2/card2: 8_1\n", shown);
            Assert.Contains("sprite " + pair + "2/EffectGenealogy(Clone)/sprite: score_28\n", shown);
            Assert.DoesNotContain("selectGenealogy/Three", shown);

            game.Run("click Pair2");
            shown = Play.Shown(game, "sprite InGameManager/effectManager/Rank0/sprite: score_28\n");
            Play.Until(game, () => !Table.Manager.selectGenealogy.gameObject.activeSelf);
            // The server keeps the chosen cards in the order the chooser shows them.
            Assert.Equal(new[] { "1_1", "8_1" }, Table.SeatOf(Table.Me, s => s.Choice.Select(c => c.month + "_" + c.pattern).ToArray()));
        }

        [Fact]
        public void TheShowdownRevealsEachHandThenTheWinnerTakesThePotAndTheNextHandIsDealt()
        {
            // My 1_2 2_2 3_2 make 홍단봉, which I can only take whole; the bot has 9땡.
            Commands game = Table.Seat(GameMode.NONE, deck: "1_2 9_1 2_2 9_2 3_2 5_1");
            CheckToTheChoice(game);
            Assert.DoesNotContain("selectGenealogy/Pair", Play.Shown(game, "button InGameManager/selectGenealogy/Three\n"));
            game.Run("click Three");

            // The best hand's effect follows the last reveal.
            Play.Shown(game, "sprite InGameManager/effectManager/lastGenealogyEffect: score_61_effect\n");
            string shown = Play.Shown(game, "label InGameManager/gameResult/lbWinner: " + Table.Me.Nickname + " 승리\n");
            Assert.Contains("sprite " + Seat1 + "cards/card1: 5_1\n", shown);
            Assert.Contains("sprite " + Seat1 + "cards/card2: 9_1\n", shown);
            Assert.Contains("sprite " + Seat1 + "cards/card3: 9_2\n", shown);
            Assert.Contains("sprite InGameManager/effectManager/Rank0/sprite: score_61\n", shown);
            Assert.Contains("sprite InGameManager/effectManager/Rank1/sprite: score_24\n", shown);
            Assert.Contains("label InGameManager/gameResult/lbResult0: " + Table.Me.Nickname + "  홍단봉  +10,000 골드\n", shown);
            Assert.Contains("label InGameManager/gameResult/lbResult1: 철수  9땡  -10,000 골드\n", shown);
            Assert.Contains("label " + Seat0 + "inGamePlayer/money: 101만\n", shown);
            Assert.Contains("label " + Seat1 + "inGamePlayer/money: 99만\n", shown);
            Assert.True(Table.Manager.inGameUserSlots[0].spWin.gameObject.activeSelf);
            // The voice clip's number comes from the value of my three-card hand.
            Assert.Contains("NormalGirl" + Genealogy.GetVoiceNum(Genealogy.GetValueThreeGenealogy(new List<SutdaCard> { Table.Card("1_2"), Table.Card("2_2"), Table.Card("3_2") })), Engine.PlayedClips);
            Assert.Contains("VictoryEffect", Engine.PlayedClips);

            // The table clears, then the next hand is dealt.
            Assert.DoesNotContain("cards/card", Play.Shown(game, "label InGameManager/lbAllBettingMoney: 0 골드\n"));
            // The first hand has ended; this back-facing card belongs to the next hand.
            Play.Shown(game, "sprite " + Seat0 + "cards/card1: card_back\n");
            Assert.Contains("label InGameManager/lbAllBettingMoney: 2만 골드\n", game.Run("show"));
        }

        [Fact]
        public void AfterATieISitOutTheRematchOffersMeABuyInOfHalfThePotAndDealsItWhenIJoin()
        {
            // I fold; with their third cards the bot's 1·7 and the other's 2·6 are both 8끗. The
            // rematch deals the first two cards again: the bot's 8끗 beats my 7끗 and the other's.
            Commands game = Table.Seat(GameMode.NONE, deck: RematchDeck, times: t => t.NextHand = 600, others: Table.Other());
            // With three players, my first two cards are 3_2 and 4_2, which make 7끗.
            Table.Tap(game, "firstOpenSelect/card0");
            Table.Tap(game, "Betting/DIE");

            RematchPopup popup = Table.Manager.rematchPopup;
            Play.Until(game, () => popup.gameObject.activeSelf && popup.rematchObj.activeSelf);
            string shown = game.Run("show");
            // The buy-in is half the pot of three antes: 30,000 / 2 = 15,000.
            Assert.Contains("label InGameManager/rematchPopup/lbCost: 15,000\n", shown);
            Assert.Contains("sprite InGameManager/rematchPopup/gridObj/btnOk: button_ok\n", shown);
            Assert.Equal(RematchState.TIE, Table.Global.rematch);
            game.Run("click btnOk");

            // After my buy-in the pot is 30,000 + 15,000 = 45,000, and my gold is 1,000,000 −
            // 10,000 − 15,000 = 975,000.
            shown = Play.Shown(game, "label InGameManager/lbAllBettingMoney: 4만 5000 골드\n");
            Assert.Contains("label " + Seat0 + "inGamePlayer/money: 97만 5000\n", shown);
            Play.Shown(game, "sprite " + Seat0 + "cards/card1: 3_2\n");
            Assert.False(popup.gameObject.activeSelf);
            Assert.False(Table.Manager.inGameUserSlots[0].inGamePlayer.isDie);

            // The bot, who put in only the ante, takes the whole pot.
            Table.Tap(game, "Betting/CHECK");
            shown = Play.Shown(game, "label InGameManager/gameResult/lbWinner: 철수 승리\n");
            Assert.Contains("label InGameManager/gameResult/lbResult0: " + Table.Me.Nickname + "  7끗  -25,000 골드\n", shown);
            Assert.Contains("label InGameManager/gameResult/lbResult1: 철수  8끗  +35,000 골드\n", shown);
            Assert.Contains("  7끗  -10,000 골드\n", shown);

            // With gold no more than half the pot, the offer cannot be taken; still in the hand, I
            // only wait for the others.
            Play.Shown(game, "label InGameManager/lbAllBettingMoney: 0 골드\n");
            // The pushed deal's pot is 30,000 and my DIE leaves me 15,000. That equals half the
            // pot, which is not enough to buy in.
            Play.Push(Table.Me, OperationCode.StartSutdaGame, Deal(30000));
            Play.Push(Table.Me, OperationCode.Betting, Bet(PlayerPosition.POS1, BettingAction.DIE, 15000, PlayerPosition.NONE));
            Play.Push(Table.Me, OperationCode.EndSutdaGame, Rematch(RematchState.FOUR_NINE));
            Play.Shown(game, "sprite InGameManager/effectManager/lastGenealogyEffect: score_32_effect\n");
            Play.Until(game, () => popup.gameObject.activeSelf);
            shown = game.Run("show");
            // The _1 OK sprite is the disabled button; no clickable OK is listed.
            Assert.Contains("sprite InGameManager/rematchPopup/gridObj/btnOk: button_ok_1\n", shown);
            Assert.DoesNotContain("button InGameManager/rematchPopup/gridObj/btnOk\n", shown);
            Play.Until(game, () => !popup.gameObject.activeSelf);
            Play.Push(Table.Me, OperationCode.StartSutdaGame, Deal(30000));
            Play.Push(Table.Me, OperationCode.EndSutdaGame, Rematch(RematchState.TIE));
            Play.Until(game, () => popup.gameObject.activeSelf);
            Assert.False(popup.rematchObj.activeSelf);
            Assert.True(popup.bgBlack.activeSelf);
        }

        [Fact]
        public void ADeclinedBuyInLeavesMeOutOfTheRematchAndItsResultShows()
        {
            // Dealt to the two of them, the rematch gives the other 1·4, 독사.
            Account other = Table.Other();
            // Only the bot and the other take part in the rematch, so the cards are dealt starting
            // with the bot.
            Commands game = Table.Seat(GameMode.NONE, deck: RematchDeck, others: other);
            Table.Tap(game, "firstOpenSelect/card0");
            Table.Tap(game, "Betting/DIE");
            RematchPopup popup = Table.Manager.rematchPopup;
            Play.Until(game, () => popup.gameObject.activeSelf && popup.rematchObj.activeSelf);
            game.Run("click btnCancel");

            string shown = Play.Shown(game, "label InGameManager/gameResult/lbWinner: " + other.Nickname + " 승리\n");
            Assert.Contains(other.Nickname + "  독사  +20,000 골드\n", shown);
            // The other ends at 1,000,000 − 10,000 + 30,000 = 1,020,000: he wins the whole pot of
            // three antes.
            Assert.Contains("label InGameManager/slots/Slot2/inGamePlayer/money: 102만\n", shown);
            Assert.True(Table.Manager.inGameUserSlots[0].inGamePlayer.isDie);
            // The next hand deals me in.
            Play.Shown(game, "sprite InGameManager/firstOpenSelect/card0: 3_2\n");
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ATieWithNobodyToBuyInDealsTheRematchWithoutAPopup()
        {
            // My 2·7 and the bot's 3·6 are both 갑오, with the third cards too.
            Commands game = Table.Seat(GameMode.NONE, deck: "2_1 3_1 7_1 6_1 10_1 10_2");
            CheckToTheChoice(game);
            // Pairs are listed weakest first, so Pair2 is my strongest.
            Table.Tap(game, "selectGenealogy/Pair2");

            RematchPopup popup = Table.Manager.rematchPopup;
            bool opened = false;
            // The rematch deals the first two cards again, then its betting.
            Play.Until(game, () => (opened |= popup.gameObject.activeSelf) | Buttons(game.Run("show")).Length > 0);
            Assert.Equal(RematchState.TIE, Table.Global.rematch);
            game.Run("wait 3");
            Assert.False(opened || popup.gameObject.activeSelf);
        }

        [Fact]
        public void WhenIChooseNoHandInTimeTheServersChoiceClosesTheChooser()
        {
            // A short selection time makes the server choose the hand when no card is tapped.
            Commands game = Table.Seat(GameMode.NONE, deck: "1_1 5_1 3_2 6_1 9_1 7_1", times: t => t.SelectGenealogy = 1);
            CheckToTheChoice(game);

            Play.Shown(game, "button InGameManager/selectGenealogy/Pair0\n");
            Play.Until(game, () => !Table.Manager.selectGenealogy.gameObject.activeSelf);
            Assert.DoesNotContain("selectGenealogy", Play.Shown(game, "lbWinner"));
        }

        [Fact]
        public void UnderTheJangsaEventTheRankTableHoldsJangsaAndFourTenIsOfferedAsIt()
        {
            Commands game = Table.Seat(GameMode.NONE, deck: "4_1 5_1 10_1 6_1 2_2 7_1");
            Table.Tap(game, "firstOpenSelect/card0");
            Assert.Contains("label InGameManager/genealogyView/uiGrid/Rank(Clone): 27. 장사\n", game.Run("show"));
            // A second snapshot of the room during the hand, as after a reconnect, carries the
            // event again.
            Play.Push(Table.Me, OperationCode.RoomInfo, RoomInfoResponseParameters.GetParameters(Table.SeatOf(Table.Me, s => s.Room.Info(s))));
            Table.Tap(game, "Betting/CHECK");
            // The two CHECKs close both betting rounds, which brings up the hand chooser.
            Table.Tap(game, "Betting/CHECK");

            string shown = Play.Shown(game, "button InGameManager/selectGenealogy/Pair2\n");
            Assert.Contains("sprite InGameManager/selectGenealogy/Pair2/card1: 10_1\n", shown);
            Assert.Contains("sprite InGameManager/selectGenealogy/Pair2/card2: 4_1\n", shown);
            // With the event active, 4·10 is offered as 장사 under its own score sprite.
            Assert.Contains("sprite InGameManager/selectGenealogy/Pair2/EffectGenealogy(Clone)/sprite: score_33\n", shown);
            game.Run("click Pair2");
            Play.Shown(game, "label InGameManager/gameResult/lbResult0: " + Table.Me.Nickname + "  장사  ");
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void MyRankShowsBesideMySeatAndInTheRankTableAsMyCardsChange()
        {
            Commands game = Table.Seat(GameMode.NONE, deck: "1_1 5_1 3_2 6_1 9_1 7_1");
            Table.Tap(game, "firstOpenSelect/card0");
            GenealogyView view = Table.Manager.genealogyView;

            // The server's JANGSA event puts 장사 above 세륙 in the table.
            Play.Shown(game, "label InGameManager/effectManager/Rank0/label: 4끗\n");
            Assert.Equal("34. 4끗", view.previousGenealogy.text);
            // The colour RGB (255, 195, 0) marks my own rank in the table.
            Assert.Equal(new Color(1f, 195f / 255f, 0f), view.previousGenealogy.color);
            // The third card, ended by my bet instead of the drag: 1·9 is 구삥.
            Table.Tap(game, "Betting/CHECK");
            // The second CHECK is sent while the reveal is open, which closes the reveal without a
            // drag.
            Play.Until(game, () => Table.Global.isLastCardOpenAction);
            Table.Tap(game, "Betting/CHECK");
            Play.Shown(game, "sprite InGameManager/effectManager/Rank0/sprite: score_13\n");
            Assert.Equal("25. 구삥", view.previousGenealogy.text);
        }

        [Fact]
        public void AnEmoteShowsAtTheSendersSeatAtEveryClient()
        {
            // Nothing starts, so the emote buttons are not hidden by a hand.
            Commands game = Table.Seat(GameMode.NONE, times: t => t.Start = 600);
            Guest guest = new Guest(GameMode.NONE);

            game.Run("click EmotionOpenButton");
            game.Run("click HELLO");
            // My emote plays at Emotion0, my own seat; the guest at POS3 plays at Emotion2.
            string shown = Play.Shown(game, "sprite EmotionPanel/Emotion0: hello_");
            Assert.DoesNotContain("ChioceEmotionObj", shown);
            Assert.Contains("w_hello", Engine.PlayedClips);
            SendEmojiResponse mine = SendEmojiResponseParameters.GetResponse(guest.Next(OperationCode.SendEmoji));
            // The guest receives my emote tagged with my seat, POS1.
            Assert.Equal((PlayerPosition.POS1, (int)eEmotion.HELLO), (mine.pos, mine.emojiNo));

            guest.Send(OperationCode.SendEmoji, SendEmojiRequestParameters.GetParameters(new SendEmojiRequest { roomId = Table.Global.user.roomId, pos = guest.Room.myPlayerPos, emojiNo = (int)eEmotion.LUCKY }));
            Play.Shown(game, "sprite EmotionPanel/Emotion2: lucky_");
            Assert.Contains("w_lucky", Engine.PlayedClips);

            // An emote that arrives while the last one's final frame is held plays out in full.
            UISpriteAnimation animation = GameObject.Find("Emotion2").GetComponent<Emotion>().spriteAni;
            Play.Until(game, () => !animation.isPlaying);
            guest.Send(OperationCode.SendEmoji, SendEmojiRequestParameters.GetParameters(new SendEmojiRequest { roomId = Table.Global.user.roomId, pos = guest.Room.myPlayerPos, emojiNo = (int)eEmotion.HELLO }));
            System.Threading.Thread.Sleep(200);
            // The new emote restarts the animation that had stopped on its last frame.
            Play.Until(game, () => animation.isPlaying);
            Play.Until(game, () => !animation.isPlaying);
            // Once it has played out, the sprite stays visible on its final frame.
            Assert.True(animation.GetComponent<UISprite>().enabled);
        }

        [Fact]
        public void LeavingAndMovingAreReservedToTheHandsEndAndAReservationPressedAgainIsCancelled()
        {
            Commands game = Table.Seat(GameMode.NONE);
            Play.Until(game, () => Table.Manager.firstOpenSelect.gameObject.activeSelf);
            Table.Tap(game, "btnLeaveRoom");
            // _2 marks a reserved leave; a second press clears it back to _1.
            Assert.Contains("sprite InGameManager/btnLeaveRoom: bt_roomout_2\n", game.Run("show"));
            game.Run("click btnLeaveRoom");
            Assert.Contains("sprite InGameManager/btnLeaveRoom: bt_roomout_1\n", game.Run("show"));
            // The leave was cancelled, so folding keeps me at the table.
            Fold(game);

            // Still here: dealt into the next hand. A move now goes through Loading to a room of the
            // kind, where no hand starts.
            Play.Until(game, () => Table.Manager.firstOpenSelect.gameObject.activeSelf);
            int room = Table.Global.user.roomId;
            game.Run("click btnMoveRoom");
            Assert.Contains("sprite InGameManager/btnMoveRoom: bt_room_2\n", game.Run("show"));
            lock (Play.Server.Gate)
            {
                Play.Server.Times.Start = 600;
            }
            Fold(game);
            Play.Until(game, () => Play.Scene == "Loading");
            Play.Until(game, () => Table.Manager != null && !Table.Manager.objLoading.activeSelf);
            // The move lands in a different room of the same kind.
            Assert.NotEqual(room, Table.Global.user.roomId);
            Assert.Contains("label " + Seat0 + "inGamePlayer/name: " + Table.Me.Nickname + "\n", game.Run("show"));

            // Outside a hand the leave is at once.
            Table.Tap(game, "btnLeaveRoom");
            // With no hand in progress the leave is not reserved, and the lobby loads at once.
            Play.Until(game, () => Play.Scene == "Lobby");
        }

        [Fact]
        public void GoingToTheBackgroundIsReportedAndReservesLeavingTheRoomAfterTheHand()
        {
            Commands game = Table.Seat(GameMode.NONE);
            Play.Until(game, () => Table.Manager.firstOpenSelect.gameObject.activeSelf);

            using (GameLog log = new GameLog())
            {
                game.Run("pause");
                Play.Until(game, () => log.Text.Contains("백그라운드 응답 성공"));
                Assert.Contains("<ReportBackgroundResponse>", log.Text);
                // Going to the background reserves the leave, just as the leave button does.
                Assert.Contains("sprite InGameManager/btnLeaveRoom: bt_roomout_2\n", game.Run("show"));
                Play.Until(game, () => Table.SeatOf(Table.Me, s => s.Leaving));
                // Going again keeps the leave reserved.
                game.Run("resume");
                game.Run("pause");
                // Split gives one more part than there are matches: 4 parts means three
                // ReportBackground sends since the log started.
                Play.Until(game, () => log.Text.Split("SendOperation() : ReportBackground, True").Length == 4);
            }
            Assert.True(Table.Global.isLeaveRoom);
            Fold(game);
            Play.Until(game, () => Play.Scene == "Lobby");
        }

        [Fact]
        public void TheJackpotsANoticeAndAKickReachTheRoom()
        {
            Commands game = Table.Seat(GameMode.NONE, times: t => t.Start = 600);

            Play.Server.SetJackpots(2345678, 8765432);
            Play.Shown(game, "label InGameManager/jackpot1: 2,345,678\n");
            // Only the first jackpot has a label; the second is checked through the global value.
            Play.Until(game, () => Table.Global.jackpot2 == 8765432);
            Play.Server.Notice("점검 안내");
            Play.Shown(game, "label InGameManager/cameraTrans/Notice(Clone): 점검 안내\n");
            // Kick returns true when the named player is connected. The kick ends the session and
            // returns to Login.
            Assert.True(Play.Server.Kick(Table.Me.Nickname));
            Play.Shown(game, "lbText: 운영자에 의해 연결이 끊어졌습니다.\n");
            Assert.Equal("Login", Play.Scene);
        }

        [Fact]
        public void SeatsAreDrawnFromMineOnwards()
        {
            // The first player takes POS1 and gets the bot at POS2; I come third.
            Commands game = Table.Start(times: t => t.Start = 600);
            // The first guest takes POS1, and the bot takes POS2.
            Guest first = new Guest(GameMode.NONE);
            Table.Sit(game, GameMode.NONE);
            // Coming after me, this guest takes POS4.
            Guest later = new Guest(GameMode.NONE);

            string shown = Play.Shown(game, "label " + Seat1 + "inGamePlayer/name: " + later.Account.Nickname + "\n");
            Assert.Contains("label " + Seat0 + "inGamePlayer/name: " + Table.Me.Nickname + "\n", shown);
            Assert.Contains("label InGameManager/slots/Slot3/inGamePlayer/name: " + first.Account.Nickname + "\n", shown);
            Assert.Contains("label InGameManager/slots/Slot4/inGamePlayer/name: 철수\n", shown);
            Assert.DoesNotContain("Slot2/inGamePlayer", shown);
            PlayerPosition[] seats = { PlayerPosition.POS1, PlayerPosition.POS2, PlayerPosition.POS3, PlayerPosition.POS4, PlayerPosition.POS5 };
            // A slot is the seat's distance after mine, POS3, wrapping at 5. For example, POS1
            // gives (1 − 3 + 5) % 5 = 3, and POS5 gives Slot2, which is empty.
            Assert.Equal(new[] { 3, 4, 0, 1, 2 }, seats.Select(Table.Manager.GetClientSlot));
        }

        // Me, the bot and another: the first two cards each, then the bot's and the other's third.
        const string RematchDeck = "3_2 1_1 2_1 4_2 7_1 5_1 5_2 6_1";

        // I fold on my turn, after showing my first card.
        static void Fold(Commands game)
        {
            Table.Tap(game, "firstOpenSelect/card0");
            Table.Tap(game, "Betting/DIE");
        }

        // I show my first card and check in both rounds, up to the choice of my hand.
        static void CheckToTheChoice(Commands game)
        {
            Table.Tap(game, "firstOpenSelect/card0");
            Table.Tap(game, "Betting/CHECK");
            Table.Tap(game, "Betting/CHECK");
        }

        // The betting buttons that show, in the scene's order.
        static string[] Buttons(string shown)
        {
            // 29 is the length of "button InGameManager/Betting/": 7 + 14 + 8. Only the action
            // name is kept.
            return shown.Split('\n').Where(l => l.StartsWith("button InGameManager/Betting/")).Select(l => l.Substring(29)).ToArray();
        }

        // Two cards each to POS1 and POS2, with that pot.
        static Dictionary<byte, object> Deal(long pot)
        {
            Dictionary<PlayerPosition, List<Card>> cards = new Dictionary<PlayerPosition, List<Card>>
            {
                { PlayerPosition.POS1, new List<Card> { new Card { month = 1, pattern = 1 }, new Card { month = 2, pattern = 1 } } },
                { PlayerPosition.POS2, new List<Card> { new Card { month = 3, pattern = 1 }, new Card { month = 4, pattern = 1 } } },
            };
            // An empty event map means this deal shows no event banners or effects.
            return StartSutdaGameResponseParameters.GetParameters(new StartSutdaGameResponse { totalBet = pot, playerCardDict = cards, timelimit = 10, ingameEventDict = new Dictionary<GameEventKind, int>() });
        }

        // pos's action, leaving it afterGold; next's turn with those actions.
        static Dictionary<byte, object> Bet(PlayerPosition pos, BettingAction action, long afterGold, PlayerPosition next, params BettingAction[] actions)
        {
            // HALF is valued against a fixed pot of 30,000: a bet of 15,000, and the pot after it
            // 45,000. Other actions add nothing.
            long bet = action == BettingAction.HALF ? 15000 : 0;
            return BettingResponseParameters.GetParameters(new BettingResponse { result = OperationResult.SUCCESS, pos = pos, action = action, bet = bet, afterGold = afterGold, totalBet = 30000 + bet, callCost = bet, nextPos = next, actionList = actions.ToList(), timelimit = 10 });
        }

        static Dictionary<byte, object> Rematch(RematchState state)
        {
            // Only the bot is scored, with 갑오, and the bot is first to act in the rematch.
            Dictionary<PlayerPosition, ScoreInfo> scores = new Dictionary<PlayerPosition, ScoreInfo> { { PlayerPosition.POS2, new ScoreInfo { nickname = "철수", jokboStr = "갑오" } } };
            return EndSutdaGameResponseParameters.GetParameters(new EndSutdaGameResponse { scoreInfoDict = scores, firstPos = PlayerPosition.POS2, rematch = state, rematchTimeLimit = 5 });
        }
    }
}
