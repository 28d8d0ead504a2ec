/*
 * xUnit tests drive the lobby's mail, gift, ranking, record and settings panels through the
 * Player's text commands. Each test calls Play.Start for a fresh world, puts an account with
 * preset state on the server, signs it in, then clicks, types and waits over frames with
 * Play.Until or Play.Shown. Results are checked on both sides: the `show` listing on the client,
 * and the server's Account fields. Replies the server gives only on failure are pushed straight to
 * the client with Play.Push, so the client's handling of each can be checked.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lobby's panels that DorrilioManager drives.
    /// </summary>
    public class LobbyPanelTests
    {
        /// <summary>
        /// Reads one mail and deletes, checking that only read mails go, then does the same with
        /// the other, which leaves the box empty on both sides.
        /// </summary>
        [Fact]
        public void TheMailboxListsReadsAndDeletesReadMails()
        {
            Commands game = Play.Start();
            // The panel lists the later mail first, so the mail added first shows as Mail1 and the
            // second as Mail0.
            Account account = Play.Account(a =>
            {
                a.AddMail("환영합니다", "첫 편지");
                a.AddMail("공지", "둘째 편지");
            });
            Play.SignIn(game, account);
            DorrilioMailPanel panel = Play.Lobby.dorrilioManager.MailPanel;

            game.Run("click btnPost");
            string shown = Play.Shown(game, "MaillBoxObj/Mail1/lbTitle: 환영합니다\n");
            Assert.Contains("MaillBoxObj/Mail0/lbTitle: 공지\n", shown);
            game.Run("click Mail1");
            // The read mark is awaited over frames rather than asserted at once, because it may
            // appear only in a later frame.
            Play.Until(game, () => panel.MailBox[1].ReadLable.activeSelf);
            // AllDeleteButton removes read mails only, so the unread mail at Mail0 must survive
            // it.
            game.Run("click AllDeleteButton");
            Play.Until(game, () => !game.Run("show").Contains("환영합니다"));
            Assert.Contains("MaillBoxObj/Mail0/lbTitle: 공지\n", game.Run("show"));
            Assert.False(panel.EmptyLabel.activeSelf);

            game.Run("click Mail0");
            Play.Until(game, () => panel.MailBox[0].ReadLable.activeSelf);
            game.Run("click AllDeleteButton");
            Play.Until(game, () => panel.EmptyLabel.activeSelf);
            // account.Mails is the server's list, so both deletes reached the server.
            Assert.Empty(account.Mails);
            game.Run("click BackButton");
            Assert.False(panel.LargetMail.activeSelf);
        }

        /// <summary>
        /// Claims an attendance reward and two coupon tickets from the gift box, opens a second
        /// confirmation of the same gifts so that the server refuses the repeat, then checks the
        /// tickets in the profile.
        /// </summary>
        [Fact]
        public void TheGiftBoxClaimsTheAttendanceRewardIntoTheWalletOnce()
        {
            Commands game = Play.Start();
            Account account = Play.Account(a =>
            {
                // A check-in yesterday, with the default AttendDay of 1, makes today day 2. That
                // day's gold is listed in the gift box.
                a.AttendTime = DateTime.Now.AddDays(-1);
                a.AddGift(GiftKind.COUPON, "쿠폰 TICKETS", ItemKind.NICKNAME_CHANGE, 1);
                a.AddGift(GiftKind.COUPON, "쿠폰 TICKETS", ItemKind.SCORE_RESET, 2);
            });
            Play.SignIn(game, account);
            game.Run("click btnAttendance");
            game.Run("click CommonPopup(Clone)/btnOk");
            Play.Until(game, () => account.AttendDay == 2);

            // Two lists of the same gift: the second claim finds it gone.
            game.Run("click btnGift");
            Play.Shown(game, "lbText: 쿠폰 TICKETS : 닉네임 변경 1\\n쿠폰 TICKETS : 전적 초기화 2\\n출석 보상 2일차 : 골드 200만\\n모두 받으시겠습니까?\n");
            game.Run("click btnGift");
            // Two popups under cameraTrans mean that both confirmations are open before either is
            // answered.
            Play.Until(game, () => Play.Lobby.cameraTrans.childCount == 2);
            game.Run("click CommonPopup(Clone)/btnOk#1");
            // The default 1,000,000 gold plus the day-2 reward of 2,000,000 gives 3,000,000, shown
            // as 300만.
            Assert.Contains("label LobbyManager/gold: 300만 골드\n", Play.Shown(game, "lbText: 선물을 받았습니다.\n"));
            game.Run("click CommonPopup(Clone)/btnOk#1");
            // The server refuses the second confirmation because its gifts were just taken.
            Play.Shown(game, "lbText: 받을 수 있는 선물이 없습니다.\n");
            game.Run("click btnGift");
            // Opening the box again gives a different text, since the listing itself is now empty.
            Play.Shown(game, "lbText: 받을 선물이 없습니다.\n");
            Assert.Equal(3000000, account.Gold);
            // The tickets among them count in the profile at once.
            game.Run("click CommonPopup(Clone)/btnOk");
            game.Run("click btnProfile");
            game.Run("click btnProfileChange");
            string shown = game.Run("show");
            Assert.Contains("photoSetting/lbNicknameCount: 1 개\n", shown);
            Assert.Contains("lbScoreResetCount: 2 개\n", shown);

            // A refusal that lists no gifts is shown as one.
            const string refusal = "lbText: 받을 수 있는 선물이 없습니다.\n";
            // Split gives one more piece than there are occurrences, which counts the refusals
            // already shown as a baseline.
            int refusals = shown.Split(refusal).Length;
            // The reply is built by hand with only the result under key 0 and the message under
            // key 1, so it carries no gift list, and the client must still show the refusal.
            Play.Push(account, OperationCode.GetGift, new Dictionary<byte, object> { { 0, OperationResult.FAIL }, { 1, ErrorMessage.EMPTY } });
            Play.Until(game, () => game.Run("show").Split(refusal).Length > refusals);
        }

        [Fact]
        public void EachRankingTabShowsItsKindAndTheRanksInTheRepliesOrder()
        {
            Commands game = Play.Start();
            // A best-own-gold this large ranks the player above the other test accounts, so the
            // first reply gives it rank 1.
            Account account = Play.Account(a => a.BestOwnGold = 9000000000000000);
            Play.SignIn(game, account);
            DorrilioRankingDataGenerator cards = Play.Lobby.dorrilioManager.RankingPanel.dataGenerator;

            game.Run("click btnRanking");
            Play.Shown(game, "부자 랭킹은 보유한 금액이 많은 순으로 랭킹을 보여줍니다.[-]\\n[F9F9F9]" + account.Nickname + "[-][784B39]님의 순위는[-] [FFD149]1[-]");
            RankInfo[] ranks = { new RankInfo { nickname = "셋째", picURL = "" }, new RankInfo { nickname = "첫째", picURL = "" } };
            // The pushed reply gives rank 7 and lists two names in an order that the cards must
            // keep.
            Play.Push(account, OperationCode.Ranking, RankingResponseParameters.GetParameters(new RankingResponse { kind = RankingKind.BEST_OWN_GOLD, myRank = 7, rankArray = ranks }));
            Play.Shown(game, "[FFD149]7[-]");
            // Only active cards are compared, because the generator's pool may hold more cards
            // than the reply has ranks.
            Assert.Equal(new[] { "셋째", "첫째" }, Array.ConvertAll(Array.FindAll(cards.rankingData, card => card.gameObject.activeSelf), card => card.NickName.text));
            game.Run("toggle Ranking2");
            Play.Shown(game, "돈벼락 랭킹은");
            game.Run("toggle Ranking3");
            Play.Shown(game, "훌라 랭킹 설명");
        }

        [Fact]
        public void TheRecordListsTheHandsPlayed()
        {
            Commands game = Play.Start();
            // The hand lists the opponent first and this player second with +30000, which the row
            // shows under MyGold with a plus sign.
            Account account = Play.Account(a => a.Records.Add(new SimpleScore
            {
                gameTime = new DateTime(2025, 3, 5, 14, 5, 9),
                nsArray = new[] { new NickAndSum { nickname = "상대", sum = -30000 }, new NickAndSum { nickname = a.Nickname, sum = 30000 } },
            }));
            Play.SignIn(game, account);

            game.Run("click btnRecord");
            string shown = Play.Shown(game, "RecordData(Clone)/MyGold: + ");
            // Month, day, minute and second are written without leading zeros, and the clock part
            // sits in a colour tag.
            Assert.Contains("RecordData(Clone)/playtimeLable: 2025.3.5\\n[FCBD36FF]14시5분9초[-]\n", shown);
            Assert.Contains("RecordData(Clone)/recordPlayer0: 상대\n", shown);
            Assert.Contains("RecordData(Clone)/MyNickLabel: " + account.Nickname + "\n", shown);

            // Opened again, it lists the hand once.
            GameObject first = GameObject.Find("RecordData(Clone)");
            game.Run("click btnRecord");
            // UnityEngine.Object overloads ==, so first == null holds once reopening has destroyed
            // the old row.
            Play.Until(game, () => first == null);
            // Exactly one row remains, so reopening rebuilds the list rather than appending to it.
            Assert.Single(Engine.Objects().FindAll(o => o.name == "RecordData(Clone)"));
        }

        [Fact]
        public void TheSettingsKeepTheirSwitchesToTheNextStartAndOpenTheirPages()
        {
            Commands game = Play.Start();
            Account account = Play.Account();
            Play.SignIn(game, account);
            game.Run("click btnOption");
            Assert.Contains("IDstring: " + account.Nickname + "\n", game.Run("show"));

            game.Run("click BGM_OFF");
            // Plays are counted before the music is switched back on, so the assertion sees only
            // the play that BGM_ON starts.
            int played = Engine.PlayedClips.FindAll(clip => clip == "BGMLobby").Count;
            game.Run("click BGM_ON");
            Assert.Equal(played + 1, Engine.PlayedClips.FindAll(clip => clip == "BGMLobby").Count);
            foreach (string off in new[] { "EffectSound_OFF", "Voice_OFF", "Push_OFF" })
            {
                game.Run("click " + off);
            }
            // The next start of the game reads them back.
            SceneManager.LoadScene("Login");
            // Loading Login and waiting for the connection acts as the next start, and
            // GlobalManager must already hold the saved switches by then.
            Play.UntilConnected(game);
            GlobalManager global = cSingleton<GlobalManager>.instance;
            Assert.Equal((true, false, false, false), (global.isBGM, global.isEffectSound, global.isVoice, global.isPush));
            Play.SignIn(game, account);
            game.Run("click btnOption");
            string shown = game.Run("show");
            Assert.Contains("LargeSetting/BGM_ON: on\n", shown);
            Assert.Contains("LargeSetting/EffectSound_OFF: on\n", shown);
            Assert.Contains("LargeSetting/EffectSound_ON: off\n", shown);

            game.Run("click NoticeButton");
            game.Run("click TermButton");
            Assert.Equal(new[] { "https://community.example/notice", "https://community.example/terms" }, Engine.OpenedUrls);
            game.Run("click ExplainButton");
            Assert.True(Play.Lobby.dorrilioManager.SettingPanel.ExplainPanel.activeSelf);
            game.Run("click ServicecenterButton");
            WebViewObject page = GameObject.Find("WebViewObject").GetComponent<WebViewObject>();
            // The help page's address carries the user id and nickname as query parameters.
            Assert.Equal("http://www.qna.example/qna.php?id=" + account.UserId + "&name=" + account.Nickname, page.url);
            game.Run("page 0");
            Assert.False(page.visible);
        }

        [Fact]
        public void ACouponsRewardGoesToTheGiftBoxAndEachRefusalSaysWhy()
        {
            Commands game = Play.Start();
            Account account = Play.Account();
            Play.SignIn(game, account);
            game.Run("click btnOption");
            game.Run("click CouponButton");
            game.Run("type InputText welcome");
            game.Run("click CouponOKbutton");
            Play.Shown(game, "lbText: 쿠폰 보상이 선물함으로 지급되었습니다.\n");
            game.Run("click CommonPopup(Clone)/btnOk");
            game.Run("click btnGift");
            // The code was typed in lower case and is listed upper-cased in the gift's name.
            Play.Shown(game, "lbText: 쿠폰 WELCOME : 골드 100만\\n모두 받으시겠습니까?\n");
            game.Run("click CommonPopup(Clone)/btnOk");

            foreach ((ErrorMessage message, string text) in new[] { (ErrorMessage.WRONG_COUPON_CODE, "잘못된 쿠폰 코드입니다."), (ErrorMessage.ALREADY_USED_CODE, "이미 사용된 쿠폰 코드입니다."), (ErrorMessage.ONLY_ONE_USE, "한 번만 사용할 수 있는 쿠폰입니다.") })
            {
                // Each refusal is pushed straight to the client, and its popup is closed before
                // the next one, so only one popup is open at a time.
                Play.Push(account, OperationCode.UseCoupon, UseCouponResponseParameters.GetParameters(new UseCouponResponse { result = OperationResult.FAIL, message = message }));
                Play.Shown(game, "lbText: " + text + "\n");
                game.Run("click CommonPopup(Clone)/btnOk");
            }
        }
    }
}
