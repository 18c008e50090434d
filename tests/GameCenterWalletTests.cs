/*
 * Drives the Player through the money user's game center and checks what it printed, against one
 * shared GiftServer per class. Each test sends a script of semicolon-separated commands through
 * Play, which always passes the "Non-organic" conversion. When Play is given an answers folder, it
 * deletes that folder afterwards. Answers builds such a folder by copying the Android side's
 * answer files and editing them to change the day's stars, the spin result or the card cooldowns.
 * Assertions read the output in two ways: Player.Screens splits it at each show, and After takes
 * the text from one echoed command onward.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LitJson;
using Xunit;

namespace Tests
{
    /// <summary>The money user's game center: cash spin, coin and big-win popups, wallet, bonus chests, settings.</summary>
    public class GameCenterWalletTests : IClassFixture<GiftServer>
    {
        /// <summary>
        /// xUnit creates this fixture once and shares it with every test in the class, so every run
        /// in this class logs in to the same server process.
        /// </summary>
        readonly GiftServer server;

        public GameCenterWalletTests(GiftServer server) { this.server = server; }

        /// <summary>
        /// When prefs is null, Player.Run creates a fresh prefs path, so runs share saved state
        /// only when a test passes the same prefs file to each.
        /// </summary>
        string Play(string commands, string prefs = null, string data = null)
        {
            string output = Player.Run(commands, server.Url, "Non-organic", prefs, androidData: data);
            // The answers folder belongs to this one run and is deleted recursively after the
            // Player has exited, so a folder can't be passed to a second Play call.
            if (data != null) Directory.Delete(data, true);
            return output;
        }

        /// <summary>A copy of the Android side's answers with the day's stars, a big-win spin or short card cooldowns.</summary>
        static string Answers(int stars = 0, bool bigWin = false, int coolingMs = 0)
        {
            // Each edit below rewrites one file in the fresh copy. A value of zero or less, or
            // false, leaves that file exactly as copied.
            string dir = Player.CopyAnswers();
            if (stars > 0)
                Player.EditAnswer(dir, "refreshGameCenter", data =>
                {
                    // Only days whose status is "playing" get the stars. For example,
                    // Answers(stars: 8) gives the current day 8 stars, which the first test reads
                    // back as "8/8".
                    foreach (JsonData day in data["game_calendar"])
                        if ((string)day["status"] == "playing") day["collected_star"] = stars;
                });
            if (bigWin) Player.EditAnswer(dir, "getBigReward", data => data["is_big_win"] = true);
            if (coolingMs > 0)
                Player.EditAnswer(dir, "refreshWalletStatus", data =>
                {
                    // Only cards in the cooling_down state get the shorter remaining time, given
                    // in milliseconds.
                    foreach (JsonData card in data["wallet"]["redeemed_card_list"])
                        if ((string)card["status"] == "cooling_down") card["cool_down_remain_time"] = coolingMs;
                });
            return dir;
        }

        /// <summary>
        /// The search starts at the first echo of "&gt; command" and keeps everything after it. If
        /// that command never ran, IndexOf returns -1 and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static string After(string output, string command) => output.Substring(output.IndexOf("> " + command, StringComparison.Ordinal));

        [Fact]
        public void CashSpinOpensGetMoreWithTooFewStarsAndSpinsForThePrizeWithEnough()
        {
            // With the copied answers the day has 0 of 8 stars, so pressing spin opens the
            // get-more window and never calls getBigReward. screens[0] is taken after the spin
            // press and screens[1] after OK.
            string few = Play("wait 5;tap Entry;wait 2;tap DailySpin;wait 1;tap SpinBtn;wait 1;show;tap OkBtn;wait 1;show");
            var screens = Player.Screens(few);
            Assert.Contains("StarsLabel label=\"0/8\"", screens[0]);
            Assert.Contains("UICashSpinWindow", screens[0]);
            Assert.Contains("UIGetMoreWindow", screens[0]);
            Assert.DoesNotContain("getBigReward", few);
            Assert.DoesNotContain("UIGetMoreWindow", screens[1]);
            Assert.DoesNotContain("UICashSpinWindow", screens[1]);
            Assert.Contains("UIMapWindow", screens[1]);

            // SpinBtn is tapped twice in a row, yet getBigReward is counted once, so a spin
            // already under way ignores a second press. The close button is also hidden while the
            // spin can run.
            string enough = Play("wait 5;tap Entry;wait 2;show;tap SpinBtn;tap SpinBtn;wait 15;show", data: Answers(stars: 8));
            screens = Player.Screens(enough);
            Assert.Contains("StarsLabel label=\"8/8\"", screens[0]);
            Assert.Contains("UICashSpinWindow", screens[0]);
            Assert.DoesNotContain("CloseBtn", screens[0]);
            Assert.Equal(1, Player.Count(enough, "[Android] Gift3Bridge.getBigReward"));
            Assert.Contains("From label=\"Daily Bonus\"", screens[1]);
            Assert.Contains("Amount label=\"x 200\"", screens[1]);
            // After the spin the stars read 0/8 again. With a coin prize the wallet is asked for
            // only once in the whole run.
            Assert.Contains("StarsLabel label=\"0/8\"", screens[1]);
            Assert.Equal(1, Player.Count(enough, "[Android] Gift3Bridge.refreshWalletStatus"));

            // A card prize makes the home ask for the wallet again.
            string cardData = Answers(stars: 8);
            Player.EditAnswer(cardData, "getBigReward", data => data["big_reward"] = "$5");
            string card = Play("wait 5;tap Entry;wait 2;tap SpinBtn;wait 15", data: cardData);
            Assert.Equal(2, Player.Count(card, "[Android] Gift3Bridge.refreshWalletStatus"));
        }

        [Fact]
        public void GetCoinsPopupPlaysAnAdThenAddsTheCoins()
        {
            // screens[0] shows the 200-coin prize with experience at 100/100. After the ad, 100 +
            // 200 gives the expected "300/100" on the home.
            string output = Play("wait 5;tap Entry;wait 2;tap SpinBtn;wait 15;show;tap CoolBtn;wait 5;show", data: Answers(stars: 8));
            var screens = Player.Screens(output);
            Assert.Contains("Amount label=\"x 200\"", screens[0]);
            Assert.Contains("ExpValue label=\"100/100\"", screens[0]);
            // After restricts the search to output following the tap, so an ad played earlier in
            // the run would not satisfy this check.
            Assert.Contains("[Vungle] playAd", After(output, "tap CoolBtn"));
            Assert.Contains("day_watch_video m_action_info 2_Daily Bonus_Vungle", output);
            Assert.DoesNotContain("UIGetCoinsWindow", screens[1]);
            Assert.DoesNotContain("UICashSpinWindow", screens[1]);
            Assert.Contains("UIHomeWindow", screens[1]);
            Assert.Contains("ExpValue label=\"300/100\"", screens[1]);
        }

        [Fact]
        public void BigWinShowsANativeAdInTheGameCenterAndNoAdForTheStarterReward()
        {
            // The native ad carries the same 200 reward that the big-win bar shows. Closing the
            // window hides that ad and adds the 200, so experience moves from 100 to 300.
            string output = Play("wait 5;tap Entry;wait 2;tap SpinBtn;wait 15;show;tap CloseBtn(Clone);wait 5;show",
                data: Answers(stars: 8, bigWin: true));
            var screens = Player.Screens(output);
            Assert.Contains("[Android] GiftNativeAdsBridge.showNativeAd {\"adStyle\":\"native\",\"showPlace\":\"Daily Bonus\",\"adPlace\":\"big_win\",\"reward\":200", output);
            Assert.Contains("RewardBar label=\"x 200\"", screens[0]);
            Assert.Contains("[Android] GiftNativeAdsBridge.hideBigWinAd", After(output, "tap CloseBtn(Clone)"));
            Assert.DoesNotContain("UIBigWinWindow", screens[1]);
            Assert.Contains("ExpValue label=\"300/100\"", screens[1]);

            // A second server is started with the first-signup login config and is killed when the
            // using declaration ends. An Organic run then sees the starter reward, which shows no
            // ad.
            using var firstSignup = new GiftServer("login_first_signup.json");
            string starter = Player.Run("wait 5;tap SpinBtn;wait 12;show", firstSignup.Url, "Organic");
            string screen = Player.LastShow(starter);
            Assert.Matches("NoAd\\s+Reward label=\"x 500\"", screen);
            Assert.DoesNotContain("RewardBar", screen);
            Assert.DoesNotContain("showNativeAd", starter);
        }

        [Fact]
        public void WalletClaimsTheFirstCardWithEnoughCoinsAndNotTheNextWithTooFew()
        {
            // Three shows give three screens. The first card is worth 0.1 and needs 100 coins, and
            // the player holds exactly 100, so the first claim goes through.
            string output = Play("wait 5;tap TitleBar;wait 2;show;tap ClaimBtn;wait 3;show;tap ClaimBtn;wait 3;show;tap BackBtn;wait 1");
            var screens = Player.Screens(output);
            Assert.Matches("ActivedCard\\(Clone\\)\\s+Worth label=\"0.1\"", screens[0]);
            Assert.Contains("Value label=\"100/100\"", screens[0]);
            Assert.Contains("ClaimBtn sprite=btnClaim@3x", screens[0]);
            // Only one claimCard call appears although Claim is tapped twice.
            Assert.Equal(1, Player.Count(output, "[Android] Gift3Bridge.claimCard"));
            Assert.Contains("claimCard {\"currency\":\"USD\",\"worth\":\"0.1\"", output);
            // After the claim, the coins are 0 of the 1000 that the next card (worth 1) needs, so
            // both later screens show the same unclaimable state with the greyed claim sprite.
            foreach (string screen in screens.Skip(1))
            {
                Assert.Matches("ActivedCard\\(Clone\\)\\s+Worth label=\"1\"", screen);
                Assert.Contains("Value label=\"0/1000\"", screen);
                Assert.Contains("ClaimBtn sprite=btnClaim2@3x", screen);
                Assert.Contains("ExpValue label=\"0/1000\"", screen);
                Assert.Contains("My Wallet(5)", screen);
            }
            // Leaving the wallet with Back asks the Android side to show the rate-us prompt.
            Assert.Contains("[Android] AppUnityBridge.showRateUs", After(output, "tap BackBtn"));
        }

        [Fact]
        public void WalletGetsTheCodeOfAReadyCardAndCopiesIt()
        {
            string output = Play("wait 5;tap TitleBar;wait 2;tap MyWallet;wait 1;show;tap GetCodeBtn;wait 2;show;tap CopyBtn#1;wait 1");
            var screens = Player.Screens(output);
            Assert.Matches("ReadyCardItem\\(Clone\\)\\s+Worth label=\"1\"", screens[0]);
            Assert.Contains("GetCodeBtn", screens[0]);
            Assert.Contains("Code label=\"GP7Q-4KXW-2LM9-TD3H\"", screens[0]);
            // The getCode call names the ready card by its timestamp, and the code that comes back
            // replaces the Get Code button on screens[1].
            Assert.Contains("[Android] Gift3Bridge.getCode {\"card_timestamp\":1765400000001", output);
            Assert.DoesNotContain("GetCodeBtn", screens[1]);
            Assert.Contains("Code label=\"GP3M-8RZC-5VNE-1KQA\"", screens[1]);
            Assert.Contains("[Android] AppUnityBridge.copyTextToClipboard GP3M-8RZC-5VNE-1KQA", output);
        }

        [Fact]
        public void CoolingCardCountsDownAndAsksForTheWalletAgainWhenItEnds()
        {
            // This is a regex prefix shared by both runs. The countdown digits are matched
            // separately because they depend on how much time has passed.
            const string cooling = "CoolDownCardItem\\(Clone\\)\\s+Worth label=\"5\"\\s+Currency label=\"USD\"\\s+CountDown label=\"";
            string longCooling = Play("wait 5;tap TitleBar;wait 2;tap MyWallet;wait 12;show");
            // With the copied answers the card still has close to two hours left after 12 seconds,
            // and the wallet is not asked for again.
            Assert.Matches(cooling + "01:5\\d:\\d\\d\"", Player.LastShow(longCooling));
            Assert.DoesNotContain("refreshWalletStatus", After(longCooling, "tap MyWallet"));

            // With 3000 ms of cooldown the card reads 00:00:0x at the first show. Within the
            // following 20 seconds the countdown ends and refreshWalletStatus is called again.
            string shortCooling = Play("wait 5;tap TitleBar;wait 2;tap MyWallet;wait 1;show;wait 20", data: Answers(coolingMs: 3000));
            Assert.Matches(cooling + "00:00:0\\d\"", Player.Screens(shortCooling)[0]);
            Assert.Contains("[Android] Gift3Bridge.refreshWalletStatus", After(shortCooling, "tap MyWallet"));
        }

        [Fact]
        public void ReusedUnlockWindowUnlocksOnlyTheChestItWasOpenedFor()
        {
            // Chest answers without a game config still fill the row.
            string data = Player.CopyAnswers();
            // A null game_config is written into the bonus-chest answer.
            Player.EditAnswer(data, "refreshBonusChest", chest => chest["game_config"] = null);
            // Chest #1 is opened and closed, then chest #2 is opened and unlocked. The unlock must
            // name silver_chest and never gold_chest, the chest that the other tests reach through
            // HomeBox(Clone)#1.
            string output = Play("wait 5;tap HomeBox(Clone)#1;wait 1;tap CloseBtn;wait 1;tap HomeBox(Clone)#2;wait 1;tap UnlockBtn;wait 2", data: data);
            Assert.Contains("[Android] Gift3Bridge.unlockBonusChest {\"placement_id\":\"silver_chest\"", output);
            Assert.DoesNotContain("unlockBonusChest {\"placement_id\":\"gold_chest\"", output);
        }

        [Fact]
        public void BonusChestUnlocksWithAVideoCoolsDownAndOpensForItsReward()
        {
            // Five shows give five screens: before unlocking, right after unlocking, after the
            // cooldown, after collecting, and after a second unlock and cooldown.
            string output = Play("wait 5;tap HomeBox(Clone)#1;wait 1;show;tap UnlockBtn;wait 1;show;tap HomeBox(Clone)#1;wait 25;show;"
                + "tap HomeBox(Clone)#1;wait 8;tap CloseBtn(Clone);wait 5;show;tap HomeBox(Clone)#1;wait 1;tap UnlockBtn;wait 25;show");
            var screens = Player.Screens(output);
            // screens[0] is the unlock window, showing the range of rewards the gold chest can
            // give.
            Assert.Contains("RewardLabel label=\"300-1600\"", screens[0]);
            Assert.Contains("[Vungle] playAd", After(output, "tap UnlockBtn"));
            Assert.Contains("[Android] Gift3Bridge.unlockBonusChest {\"placement_id\":\"gold_chest\"", output);
            Assert.DoesNotContain("UINormalBoxUnlockWindow", screens[1]);
            // Right after the video the chest is cooling down with only seconds left.
            Assert.Matches("Cooldown\\s+Box sprite=goldenChest@3x\\s+Desc label=\"00:00:0\\d\"", screens[1]);
            Assert.Contains("[Android] Gift3Bridge.showCoolDownDialog", output);
            Assert.Matches("Open\\s+Box sprite=goldenChestOpen@3x", screens[2]);
            Assert.Contains("[Android] Gift3Bridge.doBonusChest {\"placement_id\":\"gold_chest\"", output);
            // Collecting the opened chest shows a big-win native ad worth 300, and experience
            // reads 100 + 300 = 400 on screens[3].
            Assert.Contains("showNativeAd {\"adStyle\":\"native\",\"showPlace\":\"HomeBox\",\"adPlace\":\"big_win\",\"reward\":300", output);
            Assert.Matches("HomeBox\\(Clone\\)\\s+ClickUnlock\\s+Box sprite=goldenChest@3x", screens[3]);
            Assert.Contains("ExpValue label=\"400/100\"", screens[3]);
            // A second cooldown opens the chest again.
            Assert.Matches("HomeBox\\(Clone\\)\\s+Open\\s+Box sprite=goldenChestOpen@3x", screens[4]);
        }

        [Fact]
        public void ChestsLeavingTheHomeSendLocalReminders()
        {
            // The Organic conversion sent mid-run moves the player from the money home to the
            // good-user game, which is when the chests leave the home.
            string output = Play("wait 5;tap HomeBox(Clone)#1;wait 1;tap UnlockBtn;wait 1;"
                + "native AppsFlyerTrackerCallbacks onConversionDataSuccess {\"af_status\":\"Organic\"};wait 5;show");
            const string remind = "[Android] AppUnityBridge.remindLocalNotify {\"remind_type\":";
            // The output before the "> native" echo must hold no reminder, so reminders are sent
            // only when the home is left.
            Assert.DoesNotContain("remindLocalNotify", output.Substring(0, output.IndexOf("> native", StringComparison.Ordinal)));
            // The unlocked gold chest gets a chest_full reminder with a positive time of one to
            // four digits. The two chests that were never unlocked get forget_open_chest reminders
            // with time 0.
            Assert.Matches(Regex.Escape(remind + "\"chest_full\",\"time\":") + "[1-9]\\d{0,3}"
                + Regex.Escape(",\"chest_desc\":\"Your golden chest is ready now, open to get your money now!\"}"), output);
            Assert.Contains(remind + "\"forget_open_chest\",\"time\":0,\"chest_desc\":\"You forgot to open your silver chest!\"}", output);
            Assert.Contains(remind + "\"forget_open_chest\",\"time\":0,\"chest_desc\":\"You forgot to open your special chest!\"}", output);
            Assert.Contains("PlayButton", Player.LastShow(output));
        }

        [Fact]
        public void MusicToggleIsSavedAndReadBackAfterARestart()
        {
            // One prefs file is shared by both runs, so the second run starts from the music
            // setting that the first run saved.
            string prefs = Player.NewPrefs();
            string first = Play("wait 5;tap SettingBtn;wait 1;show;tap BgmToggle;wait 1;tap Feedback;wait 1;tap CloseBtn;wait 1;show", prefs);
            var screens = Player.Screens(first);
            Assert.Contains("BgmToggle", screens[0]);
            // The prefs file is JSON, and one toggle writes open_bgm as 0.
            Assert.Equal(0, (int)JsonMapper.ToObject(File.ReadAllText(prefs))["open_bgm"]);
            Assert.Contains("[Android] AppUnityBridge.feedback", first);
            Assert.DoesNotContain("UISettingWindow", screens[1]);

            // Toggling again in a new run writes 1. That is only possible if the saved 0 was read
            // back at start; from the default state a single toggle gives 0, as the first run
            // shows.
            Play("wait 5;tap SettingBtn;wait 1;tap BgmToggle;wait 1", prefs);
            Assert.Equal(1, (int)JsonMapper.ToObject(File.ReadAllText(prefs))["open_bgm"]);
        }
    }
}
