/*
 * Checks the good-user plane game and the Demo scene, which Organic runs and the scene argument
 * reach. Each test runs the Player on its own and reads the printed screens, the counted texts and
 * the prefs given to it.
 */
using Xunit;

namespace Tests
{
    /// <summary>The good-user game and the sample ad screen.</summary>
    public class GoPlaneTests : IClassFixture<GiftServer>
    {
        readonly GiftServer server;

        public GoPlaneTests(GiftServer server) { this.server = server; }

        [Fact]
        public void CrashIntoAMissileEndsTheGameAndTheScoreTurnsIntoCoins()
        {
            string output = Player.Run("wait 5;tap PlayButton;wait 20;show;tap CoolButton;wait 1;show;wait 0.5;tap PlayButton;"
                + "drag 0 0 100 100;drag 0 0 100 100;drag 0 0 100 100;wait 20", server.Url, "Organic");
            // The first show follows the crash, so this view holds the end-of-game score.
            string scoreView = output.Substring(output.IndexOf("> show"));
            // The score is captured as digits. An empty group means no TopScore was printed, which
            // the next assertion rejects.
            string score = System.Text.RegularExpressions.Regex.Match(scoreView, "TopScore text=\"(\\d+)\"").Groups[1].Value;
            Assert.NotEqual("", score);
            Assert.Contains("BottomScore text=\"X " + score + "\"", scoreView);
            string home = Player.LastShow(output);
            // Fresh prefs start with no coins, so after one game the home shows exactly the score
            // as coins.
            Assert.Contains("CoinsText text=\"" + score + "\"", home);
            Assert.Contains("PlayButton", home);
            // The next game starts from the origin; steered up-right, the plane flies between the diagonal
            // rows of airships, so only a missile that has flown to it can end the game. In the crash's
            // frame that missile reports what it touched.
            Assert.Contains("[Android] AppUnityBridge.deviceShake\nPlane\n", output.Substring(output.LastIndexOf("> tap PlayButton")));
        }

        [Fact]
        public void CoinsOfAMoneyUserTurnedGoodAreAddedOnce()
        {
            // The prefs start with remote_coins 0. Both runs use the same file and both switch
            // from money user to good user.
            string prefs = Player.NewPrefs("\"remote_coins\": 0");
            const string commands = "wait 5;native AppsFlyerTrackerCallbacks onConversionDataSuccess {\"af_status\":\"Organic\"};wait 5;show";
            string first = Player.Run(commands, server.Url, "Non-organic", prefs);
            string second = Player.Run(commands, server.Url, "Non-organic", prefs);
            // Both runs end at 100 coins, not 100 then 200, so the coins carried over are added
            // only once for this prefs file.
            Assert.Contains("CoinsText text=\"100\"", Player.LastShow(first));
            Assert.Contains("CoinsText text=\"100\"", Player.LastShow(second));
        }

        [Fact]
        public void ThreeEnergiesMakeTheShieldSkill()
        {
            // Three energies are given through native calls. The first show comes after two, the
            // last after the third.
            string output = Player.Run("wait 5;tap PlayButton;wait 0.2;native Plane getAEnergy;native Plane getAEnergy;show;native Plane getAEnergy;wait 0.2;show",
                server.Url, "Organic");
            // The search covers everything before the last show, so the first two energies alone
            // must not make the skill.
            Assert.DoesNotContain("EnergySkill", output.Substring(0, output.LastIndexOf("> show")));
            string screen = Player.LastShow(output);
            Assert.Contains("EnergySkill", screen);
            Assert.Contains("Lightning(Clone)", screen);
            Assert.Contains("Protect", screen);
        }

        [Fact]
        public void SkinsAreBoughtWithCoinsAndAVideoAddsCoins()
        {
            // Starting from 5000 coins, buying skin #2 leaves 2000, so that skin costs 3000.
            // Watching the video then adds 50, giving 2050, and the video button is gone.
            string output = Player.Run("wait 5;tap StoreButton;wait 1;tap PlaneSkinItem(Clone)#2;wait 1;show;tap PlaneSkinItem(Clone)#3;wait 1;show;tap WatchVideoButton;wait 1;show",
                server.Url, "Organic", Player.NewPrefs("\"local_coins\": 5000"));
            // bought spans from the first show up to the last one and covers the screens after
            // both skin taps.
            string bought = output.Substring(output.IndexOf("> show"), output.LastIndexOf("> show") - output.IndexOf("> show"));
            Assert.Contains("Plane2(Clone)", bought);
            Assert.Contains("CoinsText text=\"2000\"", bought);
            Assert.Contains("WatchVideoDesc text=\"Watch Video+50\"", bought.Substring(bought.IndexOf("> tap PlaneSkinItem(Clone)#3")));
            string screen = Player.LastShow(output);
            Assert.Contains("CoinsText text=\"2050\"", screen);
            Assert.DoesNotContain("WatchVideoButton", screen);
        }

        [Fact]
        public void PurchaseAnswersUnpaidAndTheOfferWallShows()
        {
            // The purchase is declined and the 100 starting coins stay unchanged.
            string output = Player.Run("wait 5;tap StoreButton;wait 1;tap ShopButton;wait 1;tap PurchaseItem(Clone)#1;wait 1;tap FreeCoinsButton;wait 1;show",
                server.Url, "Organic", Player.NewPrefs("\"local_coins\": 100"));
            Assert.Contains("PaymentDeclined", output);
            Assert.Contains("CoinsText text=\"100\"", Player.LastShow(output));
            Assert.Contains("[Fyber] offer wall shown", output);
        }

        [Fact]
        public void DemoScreenConfiguresLoadsAndPlaysAVideo()
        {
            // No server URL is given, so Run points the Player at a free port where nothing
            // listens. The Demo scene is tested for the ad calls alone.
            string output = Player.Run("wait 1;tap LoadVideoButton;wait 1;tap PlayVideoButton;wait 1", scene: "Demo");
            Assert.Contains("[Vungle] init YOUR_VUNGLE_APP_ID", output);
            Assert.Contains("【Demo】video status: Ready", output);
            Assert.Contains("【Demo】video finished play: Vungle", output);
        }
    }
}
