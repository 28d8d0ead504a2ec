/*
 * Checks the game's opening against the Player's scene table and commands: logo and info screens,
 * the Login screen with its terms panel, the back-key quit popup and the hourly play-time warning.
 * Each test starts a fresh game with Play.Start, advances it with Play.Until until a condition
 * holds, and drives it with text commands such as "show", "click", "toggle", "back" and "wait".
 * Assertions read the "show" listing, PlayerPrefs, Time.time and what the Engine records.
 */
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start of the game, through the Player's scene table and commands.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void TheGameGoesThroughTheLogoToTheLoginScreen()
        {
            Commands game = Play.Start();
            Play.Until(game, () => Play.Scene == "Logo");
            // Time.time is the game's own clock, so the logo must appear within the first 0.3 to
            // 0.4 s.
            Assert.InRange(Time.time, 0.3f, 0.4f);
            // The logo for its tween's 2 s, then the info screen for InfoDuration (2 s) + 1 s.
            Play.Until(game, () => Play.Scene == "Login");
            // Logo at about 0.3 s, plus 2 s of logo and 2 + 1 s of info screen, gives about 5.3 s.
            Assert.InRange(Time.time, 5.3f, 5.5f);
            Play.Until(game, () => cSingleton<ClientPeer>.instance.IsConnected());

            string shown = game.Run("show");
            Assert.Contains("label Login/lbVersion: Version : 1.0\n", shown);
            Assert.Contains("label Login/idObj/lbID: \n", shown);
            Assert.Contains("button Login/idObj/btnID\n", shown);
            Assert.Contains("button Login/btnGoogleLogin\n", shown);
            Assert.Contains("button Login/btnFBLogin\n", shown);
            Assert.DoesNotContain("연결 끊김", shown);
            // These objects must still exist in the Login scene after the two earlier scenes were
            // unloaded.
            foreach (string kept in new[] { "GlobalManager", "SoundManager", "GameTimeCheck", "ClientPeer", "ReceiveManager" })
            {
                Assert.NotNull(GameObject.Find(kept));
            }
            // SDSystem.isLogOn is off in the scene.
            Assert.False(cSingleton<GlobalManager>.instance.objLog.activeSelf);
        }

        [Fact]
        public void TheTermsShowOnTheFirstLaunchUntilAccepted()
        {
            Commands game = Play.Start();
            Play.Until(game, () => Play.Scene == "Login");
            GameObject shadow = GameObject.Find("Shdow");
            Assert.Contains("label TermPanel/Term1Label: \n", game.Run("show"));

            // Until both are ticked, the shadow over OK takes the tap.
            game.Run("toggle term1Toggle");
            Assert.True(shadow.activeSelf);
            game.Run("click OkButton");
            // With only one term ticked the shadow blocks the tap, so OK records nothing.
            Assert.False(PlayerPrefs.HasKey("TERMFIRS"));
            game.Run("toggle term2Toggle");
            Assert.False(shadow.activeSelf);
            game.Run("click TermMoreButton");
            // Engine.OpenedUrls lists the URLs the game asked to open, in order.
            Assert.Equal(new[] { "https://community.example/terms" }, Engine.OpenedUrls);
            game.Run("click OkButton");
            Assert.Equal(1, PlayerPrefs.GetInt("TERMFIRS"));
            Assert.DoesNotContain("TermPanel", game.Run("show"));

            // Reloading Login after acceptance: TERMFIRS is now set, so the panel must stay
            // hidden; Frame lets the load happen.
            SceneManager.LoadScene("Login");
            game.Frame();
            Assert.DoesNotContain("TermPanel", game.Run("show"));
        }

        [Fact]
        public void TheBackKeyOnTheLoginScreenAsksBeforeQuitting()
        {
            Commands game = Play.Start();
            Play.Until(game, () => Play.Scene == "Login");

            game.Run("back");
            Assert.Contains("button Login/cameraTrans/EscapePopup(Clone)/btnCancel\n", game.Run("show"));
            game.Run("click btnBanner_SevenHoola");
            game.Run("click btnBanner_ThirteenHoola");
            Assert.Equal(new[] { "https://apps.example/details?id=com.example.cardgame7", "https://apps.example/details?id=com.example.cardgame13" }, Engine.OpenedUrls);
            game.Run("click btnCancel");
            Assert.DoesNotContain("EscapePopup", game.Run("show"));
            // Cancel also plays the shared button sound.
            Assert.Contains("ButtonEffect", Engine.PlayedClips);

            game.Run("back");
            game.Run("click EscapePopup(Clone)/btnOk");
            // OK in the popup quits, which the Player reports as Ended.
            Assert.True(game.Ended);
        }

        [Fact]
        public void EachHourOfPlayTheTimeCheckPanelWarnsForFiveSeconds()
        {
            Commands game = Play.Start();
            Play.Until(game, () => Play.Scene == "Login");
            GameObject banner = GameObject.Find("TimeCheckPanel").GetComponent<TimeCheckLabel>().BackSprite.gameObject;

            Play.Until(game, () => banner.activeSelf, 120);
            // The first warning comes after 3600 s, one hour of game time.
            Assert.InRange(Time.time, 3600f, 3600.1f);
            Assert.Contains("label TimeCheckPanel/BackSprite/TimeLabel: 게임을 플레이한 지 1시간 지났습니다.\\n과도한 게임이용은 정상적인 일상생활에 지장을 줄 수 있습니다.\n", game.Run("show"));
            // Five seconds later the panel is gone from the listing.
            game.Run("wait 5");
            Assert.DoesNotContain("TimeCheckPanel", game.Run("show"));
        }
    }
}
