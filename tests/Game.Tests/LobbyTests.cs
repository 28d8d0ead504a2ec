/*
 * xUnit tests drive the lobby's wallet, free gold, mode and stage buttons, shop and purchases,
 * attendance board, event popups and banners, profile and back key through the Player's text
 * commands. Each test starts a fresh world with Play.Start, puts an account with preset state on
 * the server, signs it in and reads the `show` listing, waiting over frames with Play.Until or
 * Play.Shown. Results are checked on both sides: labels and objects on the client, and the
 * server's Account fields. Refusals are pushed straight to the client with Play.Push.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lobby's jobs.
    /// </summary>
    public class LobbyTests
    {
        /// <summary>
        /// Checks the lobby's labels for a low-gold account, the free charge that this account
        /// triggers, and that a refused charge is not asked for again.
        /// </summary>
        [Fact]
        public void TheLobbyShowsTheWalletAndRecordAndChargesFreeGoldWhenLow()
        {
            Commands game = Play.Start();
            Account account = Play.Account(a =>
            {
                // 5,000 gold is low enough to trigger the free charge, unlike Play.Account's
                // default of 1,000,000.
                a.Gold = 5000;
                a.DoubleTalismanCnt = 2;
                a.WinCnt = 3;
                a.DefeatCnt = 2;
            });
            Play.SignIn(game, account);

            string shown = Play.Shown(game, "lbText: 골드가 무료로 지급되었습니다.\\n남은 지급 횟수 : 2회\n");
            Assert.Contains("label LobbyManager/gold: 100만 5000 골드\n", shown);
            Assert.Contains("label LobbyManager/cash: 30\n", shown);
            Assert.Contains("label LobbyManager/talisman: x 2\n", shown);
            Assert.Contains("label LobbyManager/name: " + account.Nickname + "\n", shown);
            // 3 wins plus 2 defeats make 5 games, of which 3 were won.
            Assert.Contains("label LobbyManager/entirely: 5전 3승\n", shown);
            Assert.Contains("BGMLobby", Engine.PlayedClips);
            // 5,000 plus the 1,000,000 charge gives 1,005,000 on the server.
            Assert.Equal(1005000, account.Gold);

            // A refused charge is not asked for again.
            using (GameLog log = new GameLog())
            {
                // The refusal is pushed while the GameLog is open, so that its log line can be
                // awaited.
                Play.Push(account, OperationCode.FreeCharge, FreeChargeResponseParameters.GetParameters(new FreeChargeResponse { result = OperationResult.FAIL, message = ErrorMessage.LIMIT_IS_EXCEEDED }));
                Play.Until(game, () => log.Text.Contains("골드 무료 지급 실패"));
            }
            // A further second of frames gives any repeated request time to change the gold, and
            // the gold must stay the same.
            game.Run("wait 1");
            Assert.Equal(1005000, account.Gold);
        }

        /// <summary>
        /// Checks that the mode buttons swap the stage grids and sprites, that 150,000,000 gold
        /// unlocks rooms 1 to 3 only, and that the list is placed on the best open room.
        /// </summary>
        [Fact]
        public void TheModeButtonsSwitchGridsWhoseStagesLockBeyondTheGoldAndScrollToTheBest()
        {
            Commands game = Play.Start();
            Play.SignIn(game, Play.Account(a => a.Gold = 150000000));
            LobbyManager lobby = Play.Lobby;

            using (GameLog log = new GameLog())
            {
                // The log is open only around this click, so the reply it awaits belongs to this
                // click.
                game.Run("click btnModeThree");
                // DorrilioManager asks the rooms' populations, which nothing shows: the reply is logged.
                Play.Until(game, () => log.Text.Contains("<RoomPlayerCountResponse>"));
            }
            string shown = game.Run("show");
            // The _1 suffix marks the selected mode's sprite and _2 marks the other one.
            Assert.Contains("sprite LobbyManager/btnModeThree: 3_1\n", shown);
            Assert.Contains("sprite LobbyManager/btnModeGodori: godori_2\n", shown);
            Assert.Contains("button LobbyManager/stageRoomGrid/Stage1\n", shown);
            Assert.DoesNotContain("stageRoomGrid_Godori", shown);
            // 150,000,000 gold opens rooms 1 to 3, and the list centres on room 3.
            Assert.Equal(new[] { false, false, false, true, true, true }, Array.ConvertAll(lobby.btnsStageRoom, s => s.spLock.activeSelf));
            // The panel is shifted by minus room 3's local x, which brings room 3 to the panel's
            // origin.
            Assert.Equal(-lobby.btnsStageRoom[2].transform.localPosition.x, lobby.panelStage.transform.localPosition.x);

            game.Run("click btnModeGodori");
            shown = game.Run("show");
            Assert.Contains("sprite LobbyManager/btnModeGodori: godori_1\n", shown);
            Assert.Contains("button LobbyManager/stageRoomGrid_Godori/Stage1\n", shown);
            // The Godori button also records its mode in GlobalManager.
            Assert.Equal(GameMode.GODORI, cSingleton<GlobalManager>.instance.gameMode);
        }

        /// <summary>
        /// Checks that a locked stage is refused with a popup, that an open stage joins a ROOM3
        /// room on the server, and that a failed room entry falls back to the lobby.
        /// </summary>
        [Fact]
        public void AnAffordableStageJoinsItsRoomALockedOneIsRefusedAndAFailedRoomReturnsHere()
        {
            Commands game = Play.Start();
            Play.SignIn(game, Play.Account(a => a.Gold = 150000000));
            game.Run("click btnModeThree");

            // With 150,000,000 gold, room 4 is still locked.
            game.Run("click Stage4");
            Play.Shown(game, "lbTitle: 골드 부족\n");
            game.Run("click CommonPopup(Clone)/btnOk");
            game.Run("click Stage3");
            Play.Until(game, () => Play.Scene == "InGame");
            // Rooms is read under server.Gate, the same lock Play takes around the server's
            // accounts and sessions.
            lock (Play.Server.Gate)
            {
                Room room = Play.Server.Rooms[cSingleton<GlobalManager>.instance.user.roomId];
                Assert.Equal((RoomKind.ROOM3, GameMode.NONE), (room.Kind, room.Mode));
            }

            // A room that is gone: its RoomInfo fails and the player is back in the lobby.
            cSingleton<GlobalManager>.instance.user.roomId = 0;
            SceneManager.LoadScene("InGame");
            Play.Shown(game, "lbTitle: 입장 실패\n");
            // The scene is checked as soon as the failure popup shows, and it must already be
            // Lobby by then.
            Assert.Equal("Lobby", Play.Scene);
        }

        /// <summary>
        /// Checks that each shop button opens its tab and that each tab lists exactly the items of
        /// its kinds.
        /// </summary>
        [Fact]
        public void TheShopOpensOnTheTabOfEachButtonWithTheRepliesItemsOfItsKinds()
        {
            Commands game = Play.Start();
            Play.SignIn(game, Play.Account());
            Shop shop = Play.Lobby.shop;

            game.Run("click btnShop");
            // The expected counts come from GlobalManager's store items, so the test holds
            // whatever the server offers. DIA alone fills the diamond tab, and the ticket and
            // talisman kinds together fill the item tab.
            int dia = Items(ItemKind.DIA), items = Items(ItemKind.NICKNAME_CHANGE, ItemKind.SCORE_RESET, ItemKind.DOUBLE_TALISMAN);
            Assert.Equal(dia, shop.shopItemList.Count);
            Assert.Contains("ShopItem(Clone)/lbName: 다이아 뭉치\n", game.Run("show"));
            game.Run("click btnGold");
            Assert.Equal(Items(ItemKind.GOLD), shop.shopItemList.Count);
            Assert.Contains("ShopItem(Clone)/lbName: 50억 골드\n", game.Run("show"));
            game.Run("click btnCharm");
            Assert.Equal(items, shop.shopItemList.Count);
            Assert.Contains("ShopItem(Clone)/lbName: 일확천금 부적 500회\n", game.Run("show"));
            game.Run("click btnCash");
            // btnCash opens the same diamond list as the shop's first tab, with its toggle on.
            Assert.True(shop.toggleCash.isActive);
            Assert.Equal(dia, shop.shopItemList.Count);
            game.Run("click toggleItem");
            Assert.Equal(items, shop.shopItemList.Count);
            game.Run("click shop/btnExit");
            Assert.False(shop.gameObject.activeSelf);
        }

        // How many items of those kinds the StoreInfo reply gave.
        static int Items(params ItemKind[] kinds)
        {
            // Array.IndexOf returns -1 for a kind not given, so only items of the given kinds
            // count, and with no kinds the count is 0.
            return cSingleton<GlobalManager>.instance.shopItemListDic.Values.Count(item => Array.IndexOf(kinds, item.kind) >= 0);
        }

        /// <summary>
        /// Checks that diamonds pay for a gold pack and two item-tab goods, that the server credits
        /// each one, and that a purchase with too few diamonds stops before its confirmation.
        /// </summary>
        [Fact]
        public void DiamondsBuyGoldTicketsAndTalismansWhileTheyLast()
        {
            Commands game = Play.Start();
            Account account = Play.Account();
            Play.SignIn(game, account);

            // A gold pack, then on the item tab a record-reset ticket and ten talismans: 10 each.
            game.Run("click btnGold");
            Buy(game, 1);
            // The default 1,000,000 gold plus the 5,000,000,000 pack.
            Assert.Contains("label LobbyManager/gold: 50억 100만 골드\n", game.Run("show"));
            game.Run("click toggleItem");
            Buy(game, 1);
            Buy(game, 3);
            string shown = game.Run("show");
            // Three purchases of 10 diamonds each spend the 30 that a default account shows, which
            // leaves 0.
            Assert.Contains("label LobbyManager/cash: 0\n", shown);
            Assert.Contains("label LobbyManager/talisman: x 10\n", shown);
            // The client's own user record has the ticket as well as the server's account.
            Assert.Equal(1, cSingleton<GlobalManager>.instance.user.scoreResetCnt);
            Assert.Equal((0, 5001000000, 1, 10), (account.Dia, account.Gold, account.ScoreResetCnt, account.DoubleTalismanCnt));

            game.Run("click ShopItem(Clone)#2");
            // With 0 diamonds the refusal comes at once and no buy popup opens.
            Assert.Contains("lbText: 보유한 다이아가 부족합니다\n", game.Run("show"));
            Assert.DoesNotContain("ShopItemBuyPopup", game.Run("show"));
        }

        // Buys the shop's n-th item of the tab: the confirm popup's OK, then the reply's popup.
        static void Buy(Commands game, int n)
        {
            game.Run("click ShopItem(Clone)#" + n);
            game.Run("click ShopItemBuyPopup(Clone)/btnOk");
            // Each purchase waits for the completion popup and closes it, so the next click
            // reaches the shop again.
            Play.Shown(game, "lbTitle: 구매 완료\n");
            game.Run("click CommonPopup(Clone)/btnOk");
        }

        /// <summary>
        /// Checks that an ID account cannot pay for a cash item. It also checks that an account
        /// with IdType GOOGLE is sent to an identity page, and that the page's success reply marks
        /// it authenticated on the server.
        /// </summary>
        [Fact]
        public void ACashItemRefusesAnIdAccountAndHasAGoogleAccountIdentifyItself()
        {
            Commands game = Play.Start();
            Play.SignIn(game, Play.Account());
            game.Run("click btnCash");
            game.Run("click ShopItem(Clone)#1");
            Assert.Contains("lbTitle: 결제 오류\n", game.Run("show"));

            // A second start drops the first world. Play.Start also clears SIGNIN_ACCOUNT, which
            // is why that variable is set afterwards.
            game = Play.Start();
            string name = Play.NewName("google");
            Account account = Play.Account(a =>
            {
                a.IdType = IdType.GOOGLE;
                // The login id joins this prefix to the same name that SIGNIN_ACCOUNT carries
                // below.
                a.LoginId = "gpg-auth-" + name;
            });
            Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", name);
            Play.UntilConnected(game);
            game.Run("click btnGoogleLogin");
            // This is the same wait that Play.SignIn uses, because this sign-in goes through
            // btnGoogleLogin instead of the ID field.
            Play.Until(game, () => Play.Scene == "Lobby" && !Play.Lobby.objLoading.activeSelf);
            game.Run("click btnCash");
            game.Run("click ShopItem(Clone)#1");
            Play.Until(game, () => GameObject.Find("WebViewObject") != null);
            WebViewObject page = GameObject.Find("WebViewObject").GetComponent<WebViewObject>();
            Assert.True(page.visible);
            Assert.StartsWith("https://", page.url);
            // The page's JSON reply with res 0 reports success, after which the client hides the
            // page.
            game.Run("page {\"res\":0,\"msg\":\"ok\"}");
            Play.Shown(game, "lbText: 본인인증에 성공하였습니다\\n결제를 다시 진행해 주세요.\n");
            Assert.False(page.visible);
            Assert.True(account.IsAuthenticated);
        }

        /// <summary>
        /// Checks the attendance board's labels, that checking in stamps today's day, and that the
        /// board stays closed when the lobby is entered again.
        /// </summary>
        [Fact]
        public void TheAttendanceBoardStampsTheDayOnceADay()
        {
            Commands game = Play.Start();
            // A check-in yesterday, with the default AttendDay of 1, makes today day 2.
            Account account = Play.Account(a => a.AttendTime = DateTime.Now.AddDays(-1));
            Play.SignIn(game, account);

            string shown = game.Run("show");
            Assert.Contains("label LobbyManager/attendance/Day2/lbDay: 2\n", shown);
            Assert.Contains("label LobbyManager/attendance/Day28/lbKindInfo: 다이아 20\n", shown);
            Assert.Contains("label LobbyManager/attendance/lbLastKindText: 다이아 50\\n골드 100억\n", shown);
            game.Run("click btnAttendance");
            // attendanceDayAry is zero-based, so index 1 is Day2.
            Assert.True(Play.Lobby.attendance.attendanceDayAry[1].spComplete.gameObject.activeSelf);
            Assert.Contains("lbText: 골드 200만\n", game.Run("show"));
            game.Run("click CommonPopup(Clone)/btnOk");
            Assert.False(Play.Lobby.attendance.gameObject.activeSelf);
            Play.Until(game, () => account.AttendDay == 2);

            Play.Reenter(game);
            // The player has already checked in today, so the reloaded lobby keeps the board
            // closed.
            Assert.False(Play.Lobby.attendance.gameObject.activeSelf);
        }

        /// <summary>
        /// Checks how many event popups open, that a popup hidden for today stays away after the
        /// next sign-in, and the banners' order, timing and clicks.
        /// </summary>
        [Fact]
        public void EventsPopUpUnlessHiddenTodayAndBannersRotate()
        {
            Commands game = Play.Start();
            Account account = Play.Account(a => a.AttendTime = DateTime.Now.AddDays(-1));
            Play.SignIn(game, account);
            // OPEN, JACKPOT2 and JANGSA are running; the 100th-day and closing notices always show.
            Assert.Equal(5, Count(game.Run("show"), "EventPopup(Clone)/btnExit\n"));
            Assert.Contains("EventPopup(Clone)/lbPeriod: * 기간 : 1/1 ~ 12/31\n", game.Run("show"));
            // Today's check-in is what clears yesterday's hiding.
            game.Run("click btnAttendance");
            game.Run("click CommonPopup(Clone)/btnOk");
            // This is the first popup's hide-for-today button.
            game.Run("click EventPopup(Clone)/btnToDayCencel#1");

            // The OPEN banner first, each shown 3 s; the event banner opens its popup, the two
            // store banners their pages.
            BannerController banners = Play.Lobby.bannerController;
            Assert.Equal(5, banners.bannerList.Count);
            // No period text remains, so the hidden popup was the only one that showed it.
            Assert.DoesNotContain("기간", game.Run("show"));
            game.Run("click topTrans/Banner(Clone)");
            Assert.Contains("EventPopup(Clone)/lbPeriod: * 기간 : 1/1 ~ 12/31\n", game.Run("show"));
            Play.Until(game, () => banners.currnetIndex == 1);
            // Time.time is game time. Two steps of 3 s each take 6 s, with 0.1 s allowed either
            // way for frame steps.
            float start = Time.time;
            Play.Until(game, () => banners.currnetIndex == 3);
            Assert.InRange(Time.time - start, 5.9f, 6.1f);
            game.Run("click topTrans/Banner(Clone)");
            // Three more seconds move the rotation to the next banner, the second store banner.
            game.Run("wait 3");
            game.Run("click topTrans/Banner(Clone)");
            Assert.Equal(2, Engine.OpenedUrls.FindAll(url => url.Contains("/store/apps/details?id=")).Count);

            SceneManager.LoadScene("Login");
            Play.SignIn(game, account);
            string shown = game.Run("show");
            // There is one popup fewer than the five at first: the one hidden for today.
            Assert.Equal(4, Count(shown, "EventPopup(Clone)/btnExit\n"));
            Assert.DoesNotContain("기간", shown);
        }

        static int Count(string text, string part)
        {
            // Regex.Escape makes part literal, so the parentheses in a name such as
            // EventPopup(Clone) are not read as a group. Matches counts occurrences that do not
            // overlap.
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        /// <summary>
        /// Checks the profile's record labels and the refusals given without tickets. It also
        /// checks that portrait, voice and card changes reach the server, and that one ticket of
        /// each allows a rename after two rejected names and a record reset.
        /// </summary>
        [Fact]
        public void TheProfileChangesPortraitVoiceCardsAndWithTicketsNicknameAndRecord()
        {
            Commands game = Play.Start();
            // This account is made only for its nickname, which the rename below must find taken.
            string taken = Play.Account().Nickname;
            Account account = Play.Account(a =>
            {
                a.WinCnt = 3;
                a.DefeatCnt = 2;
                a.BestOwnGold = 7000000;
                a.BestWinGold = 300000;
            });
            Play.SignIn(game, account);

            game.Run("click btnProfile");
            string shown = game.Run("show");
            // Best gold values are shown with thousands separators.
            Assert.Contains("profileSetting/lbMaxOwnGold: 7,000,000\n", shown);
            Assert.Contains("profileSetting/lbMaxWinGold: 300,000\n", shown);
            game.Run("click btnRecordChange");
            Assert.Contains("lbText: 전적 초기화 아이템이 없습니다.\n", game.Run("show"));
            game.Run("click CommonPopup(Clone)/btnOk");
            game.Run("click btnProfileChange");
            game.Run("click btnNicknameChange");
            Assert.Contains("lbText: 닉네임 변경권이 부족합니다.\n", game.Run("show"));
            game.Run("click CommonPopup(Clone)/btnOk");

            game.Run("click Portrait2");
            game.Run("click Voice3");
            game.Run("click btnCardChange");
            game.Run("click CardSet2");
            // The card set is the last change made, so the wait is on it before the other three
            // values are read from the server.
            Play.Until(game, () => account.CardNum == 2);
            Assert.Equal((PortraitType.ILLUST, 2, 3), (account.PoType, account.IllustNum, account.VoiceNum));
            shown = game.Run("show");
            Assert.Contains("sprite LobbyManager/spPicture: ingame_profile_women\n", shown);
            Assert.Contains("label LobbyManager/profileSetting/lbCardInfo: 카드팩 (캐주얼)\n", shown);

            // With a ticket of each, bought or given.
            account.NickChangeCnt = 1;
            account.ScoreResetCnt = 1;
            Play.Reenter(game);
            game.Run("click btnProfile");
            game.Run("click btnProfileChange");
            string name = Play.NewName("renamed");
            // The two rejected names must leave the single ticket unspent, since the third attempt
            // succeeds with it.
            foreach (string[] attempt in new[] { new[] { "a b", "잘못된 형식" }, new[] { taken, "중복된 닉네임" }, new[] { name, "닉네임이 변경되었습니다." } })
            {
                game.Run("click btnNicknameChange");
                game.Run("type lbInput " + attempt[0]);
                game.Run("click InputPopup(Clone)/btnOk");
                Play.Shown(game, attempt[1]);
                game.Run("click CommonPopup(Clone)/btnOk");
            }
            Assert.Contains("label LobbyManager/name: " + name + "\n", game.Run("show"));
            // The settings panel's IDstring follows the rename as well.
            Assert.Equal(name, Play.Lobby.dorrilioManager.SettingPanel.IDstring.text);

            game.Run("click btnRecordChange");
            game.Run("click CommonPopup(Clone)/btnOk");
            shown = Play.Shown(game, "lbText: 전적 기록이 초기화 되었습니다.\n");
            Assert.Contains("label LobbyManager/entirely: 0전 0승\n", shown);
            // The reset clears both counts and spends the one ticket.
            Assert.Equal((0, 0, 0), (account.WinCnt, account.DefeatCnt, account.ScoreResetCnt));
        }

        /// <summary>
        /// Checks that the back key does nothing while event popups are open and opens the leave
        /// popup once they are all closed.
        /// </summary>
        [Fact]
        public void TheBackKeyAsksToLeaveOnlyWhenNoWindowIsOpen()
        {
            Commands game = Play.Start();
            Play.SignIn(game, Play.Account());
            // The event popups are still open right after sign-in, so back must not ask to leave.
            game.Run("back");
            Assert.DoesNotContain("EscapePopup", game.Run("show"));

            // Each click closes the first popup that remains, and five clicks clear the screen.
            for (int i = 0; i < 5; i++)
            {
                game.Run("click EventPopup(Clone)/btnExit#1");
            }
            game.Run("back");
            Assert.Contains("button LobbyManager/cameraTrans/EscapePopup(Clone)/btnOk\n", game.Run("show"));
        }
    }
}
