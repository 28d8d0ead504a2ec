using System;
using GameServer;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Connecting and signing in, from the login screen to the lobby.
    /// </summary>
    public class SignInTests
    {
        [Fact]
        public void ANewIdRegistersANicknameThenEntersTheLobby()
        {
            Commands game = Play.Start();
            Play.UntilConnected(game);
            string taken = Play.Account().Nickname;
            // The new ID is also registered as its nickname below, and it is the name the lobby
            // must show.
            string id = Play.NewName("new");

            // An empty ID is the server's WRONG_ID.
            game.Run("click btnID");
            Play.Shown(game, "잘못된 아이디");
            game.Run("click CommonPopup(Clone)/btnOk");
            game.Run("type lbID " + id);
            game.Run("click btnID");
            // The nickname form appearing means the ID was accepted but has no nickname yet.
            Play.Shown(game, "button Login/nicknameObj/btnNickname");
            // Each refused nickname raises a popup that is closed before the next attempt: a
            // one-letter name fails on format, and the existing account's nickname fails as a
            // duplicate.
            foreach (string[] refused in new[] { new[] { "x", "잘못된 형식" }, new[] { taken, "중복된 닉네임" } })
            {
                game.Run("type lbNickname " + refused[0]);
                game.Run("click btnNickname");
                Play.Shown(game, refused[1]);
                game.Run("click CommonPopup(Clone)/btnOk");
            }
            game.Run("type lbNickname " + id);
            game.Run("click btnNickname");
            // The scene switches before the lobby data arrives, so the wait also covers the
            // loading overlay closing; otherwise the labels below could still be empty.
            Play.Until(game, () => Play.Scene == "Lobby" && !Play.Lobby.objLoading.activeSelf);

            string shown = game.Run("show");
            Assert.Contains("label LobbyManager/name: " + id + "\n", shown);
            // A newly registered account enters the lobby with 30 cash.
            Assert.Contains("label LobbyManager/cash: 30\n", shown);
            // The server's record is found through the user ID the client holds after sign-in.
            Account account = Play.Server.Accounts[cSingleton<GlobalManager>.instance.user.userId];
            Assert.Equal(IdType.GENERAL, account.IdType);

            // The next sign-in of a known ID goes straight to the lobby.
            game = Play.Start();
            Play.SignIn(game, account);
            Assert.Contains("label LobbyManager/name: " + id + "\n", game.Run("show"));
        }

        [Fact]
        public void GoogleAndFacebookSignInTheDevicesAccountOrShowTheirOwnFailure()
        {
            string account = Play.NewName("sns");
            // In each provider's own session the first tap fails with that provider's popup, and
            // the second tap, after SIGNIN_ACCOUNT is set, signs in.
            foreach ((string button, IdType type, string failure) in new[] { ("btnGoogleLogin", IdType.GOOGLE, "구글 로그인에 실패"), ("btnFBLogin", IdType.FACEBOOK, "페이스북 로그인에 실패") })
            {
                Commands game = Play.Start();
                Play.UntilConnected(game);
                game.Run("click " + button);
                Play.Shown(game, failure);
                game.Run("click CommonPopup(Clone)/btnOk");

                Environment.SetEnvironmentVariable("SIGNIN_ACCOUNT", account);
                game.Run("click " + button);
                Play.Shown(game, "button Login/nicknameObj/btnNickname");
                // The same account name yields a server account typed by the provider used.
                Assert.Equal(type, Play.Server.Accounts[cSingleton<GlobalManager>.instance.user.userId].IdType);
            }
        }

        [Fact]
        public void AClientBelowTheServersVersionIsSentToTheUpdatePageAndQuits()
        {
            Commands game = Play.Start();
            Play.UntilConnected(game);
            // Lowered below the server's version before sign-in; the login screen shows 1.0.
            cSingleton<GlobalManager>.instance.dVersion = 0.9;
            game.Run("type lbID " + Play.Account().LoginId);
            game.Run("click btnID");
            Play.Shown(game, "lbTitle: 버전 낮음");
            game.Run("click CommonPopup(Clone)/btnOk");
            // Closing the version popup opens exactly one store page, then ends the game.
            Assert.Contains("/store/apps/details?id=", Assert.Single(Engine.OpenedUrls));
            Assert.True(game.Ended);
        }

        [Fact]
        public void TheServersJackpotsNoticeAndKickReachTheLobby()
        {
            Commands game = Play.Start();
            Account account = Play.Account();
            Play.SignIn(game, account);
            // The lobby formats jackpots with Utility.GetLongToString, which groups thousands:
            // 1234567 shows as "1,234,567".
            Assert.Contains("label LobbyManager/jackpot_1: " + Utility.GetLongToString(Play.Server.Jackpot) + "\n", game.Run("show"));

            Play.Server.SetJackpots(1234567, 7654321);
            // jackpot_1 is checked in the same output that first showed jackpot_2.
            Assert.Contains("label LobbyManager/jackpot_1: 1,234,567\n", Play.Shown(game, "label LobbyManager/jackpot_2: 7,654,321\n"));
            Play.Server.Notice("점검 안내");
            Play.Shown(game, "label LobbyManager/cameraTrans/Notice(Clone): 점검 안내\n");
            Assert.True(Play.Server.Kick(account.Nickname));
            Play.Shown(game, "lbText: 운영자에 의해 연결이 끊어졌습니다.\n");
            game.Run("click CommonPopup(Clone)/btnOk#1");
            Assert.True(game.Ended);
        }

        [Fact]
        public void WhenTheServerStopsTheLoginScreenSaysSoAndATestServerButtonConnectsAgain()
        {
            // A server of the test's own, so stopping it leaves Play.Server running for the rest.
            Server own = new Server(0);
            own.Start();
            Commands game = Play.Start();
            Play.Point(own);
            // Set before connecting; btnConnect_IP1, used after the drop, is a test-mode button.
            cSingleton<GlobalManager>.instance.isTestMode = true;
            Play.UntilConnected(game);

            own.Stop();
            Play.Shown(game, "lbText: 서버와의 연결이 끊어졌습니다.");
            Assert.False(cSingleton<GlobalManager>.instance.isNetworkOk);
            // The own server stays stopped, so the retry has to target the shared one.
            Play.Point(Play.Server);
            game.Run("click btnConnect_IP1");
            Play.UntilConnected(game);
        }

        [Fact]
        public void WhenTheServerStopsTheLobbySaysSoAndOkQuits()
        {
            Server own = new Server(0);
            own.Start();
            Commands game = Play.Start();
            Play.Point(own);
            // The account is made on the own server, the one the client signs in to.
            Play.SignIn(game, Play.Account(null, own));

            own.Stop();
            Play.Shown(game, "lbText: 서버와의 연결이 끊어졌습니다.");
            game.Run("click CommonPopup(Clone)/btnOk");
            Assert.True(game.Ended);
        }

        [Fact]
        public void ADisconnectionDuringAGameIsToldOnTheLoginScreen()
        {
            Commands game = Play.Start();
            Play.Until(game, () => Play.Scene == "Login");
            // As InGameManager does when the server drops the game.
            cSingleton<GlobalManager>.instance.isDisconnected = true;
            cSingleton<GlobalManager>.instance.strDisconnected = "게임 중 연결이 끊어졌습니다.";
            // Reloading Login with both flags set is what makes the screen show strDisconnected.
            SceneManager.LoadScene("Login");

            Play.Shown(game, "lbText: 게임 중 연결이 끊어졌습니다.\n");
            game.Run("click CommonPopup(Clone)/btnOk");
            Assert.True(game.Ended);
        }
    }
}
