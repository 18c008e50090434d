/*
 * Checks the launch path: login on the Gift server, the scene chosen by the AppsFlyer conversion,
 * relogin when the conversion changes, failed-login retries, and the once-per-install launch
 * event. Each test runs the Player and checks its output, and one also checks the shared server's
 * output.
 */
using Xunit;

namespace Tests
{
    /// <summary>The launch layer: login on the Gift server, the scene it leads to, relogin and events.</summary>
    public class LaunchTests : IClassFixture<GiftServer>
    {
        readonly GiftServer server;

        public LaunchTests(GiftServer server) { this.server = server; }

        [Fact]
        public void MoneyUserReachesTheHomeCalendarAndGoodUserTheGame()
        {
            // A Non-organic login reaches the money home with its calendar. The server's own
            // output must show that the conversion status reached it.
            string money = Player.Run("wait 5;show", server.Url, "Non-organic");
            Assert.Contains("[Android] GiftAccountBridge.OnCreate", money);
            Assert.Contains("[Android] AppUnityBridge.onEvent finish_launch resultinfo MoneyUserScene", money);
            string screen = Player.LastShow(money);
            Assert.Contains("UIHomeWindow", screen);
            Assert.Contains("CurrentDay(Clone)", screen);
            Assert.Contains("\"af_status\":\"Non-organic\"", server.Output);

            // The same server then logs in an Organic player, who reaches the plane game and not
            // the home.
            string good = Player.Run("wait 5;show", server.Url, "Organic");
            Assert.Contains("[Android] GiftAccountBridge.LoginSucceed", good);
            screen = Player.LastShow(good);
            Assert.Contains("PlayButton", screen);
            Assert.DoesNotContain("UIHomeWindow", screen);
        }

        [Fact]
        public void ConversionWithAnotherStatusLogsInAgainAndSwitchesHome()
        {
            // A key with a null value keeps its default.
            string output = Player.Run("wait 5;native AppsFlyerTrackerCallbacks onConversionDataSuccess {\"af_status\":\"Non-organic\",\"media_source\":null};wait 5;show",
                server.Url, "Organic");
            Assert.Contains("[Android] GiftAccountBridge.ReloginSucceed", output);
            Assert.Contains("UIHomeWindow", Player.LastShow(output));

            // Statuses that change back and forth before the answers come end on the home of the last.
            const string conversion = "native AppsFlyerTrackerCallbacks onConversionDataSuccess {{\"af_status\":\"{0}\"}};";
            // The doubled braces in the format string give literal JSON braces. Three statuses are
            // sent in a row and the last is Organic, so the run must end in the game.
            output = Player.Run("wait 5;" + string.Format(conversion, "Organic") + string.Format(conversion, "Non-organic")
                + string.Format(conversion, "Organic") + "wait 8;show", server.Url, "Non-organic");
            Assert.Contains("PlayButton", Player.LastShow(output));
        }

        [Fact]
        public void FailedLoginTellsNativeAndTriesAgainOnRequest()
        {
            // With no server URL the login fails once at start. The native retry request makes a
            // second attempt, which also fails, giving two LoginFail calls.
            string output = Player.Run("wait 3;native GiftAccountBridge _OnTryLoginAgain;wait 3");
            Assert.Equal(2, Player.Count(output, "[Android] GiftAccountBridge.LoginFail"));
            Assert.DoesNotContain("LoginSucceed", output);
        }

        [Fact]
        public void FinishLaunchIsSentOncePerInstall()
        {
            // Both runs share one prefs file, so the second run finds the launch event already
            // recorded and sends none.
            string prefs = Player.NewPrefs();
            string first = Player.Run("wait 5", server.Url, "Organic", prefs);
            string second = Player.Run("wait 5", server.Url, "Organic", prefs);
            Assert.Equal(1, Player.Count(first, "onEvent finish_launch"));
            Assert.Equal(0, Player.Count(second, "onEvent finish_launch"));
        }

        [Fact]
        public void StarterSpinLeadsToBigWinThenToTheGoodUserGame()
        {
            // This first-signup server exists only for this test and is killed when the using
            // declaration ends.
            using var firstSignup = new GiftServer("login_first_signup.json");
            string output = Player.Run("wait 5;tap SpinBtn;wait 12;show;tap CollectBtn;wait 3;show", firstSignup.Url, "Organic");
            string bigWin = output.Substring(output.IndexOf("> show"));
            // The output from the first show on holds the big-win screen with the 500 starter
            // reward. The last show is the game, with those 500 coins.
            Assert.Contains("Reward label=\"x 500\"", bigWin);
            Assert.Contains("From label=\"Starter Reward\"", bigWin);
            string game = Player.LastShow(output);
            Assert.Contains("PlayButton", game);
            Assert.Contains("CoinsText text=\"500\"", game);
        }
    }
}
