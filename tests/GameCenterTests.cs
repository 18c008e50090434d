/*
 * Drives the game center through Player.Run scripts of semicolon-separated commands (wait seconds,
 * tap an object, show the screen) against the shared GiftServer fixture, with the category
 * "Non-organic", and checks the text each run returns. Each show adds a screen dump to that text:
 * an indented tree of object names with their sprite or label. Node cuts a dump down to one
 * subtree, and Bar and Events read the bar value and event values from it. Android bridge calls
 * and SDK logs appear in the same output. A run gets a new PlayerPrefs file with every guide step
 * marked seen unless the test passes its own prefs; two runs sharing one file check what lasts
 * across a restart.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LitJson;
using Xunit;

namespace Tests
{
    /// <summary>The game center of a money user: home calendar, day map, mini-games, guide, offer wall box and ads.</summary>
    public class GameCenterTests : IClassFixture<GiftServer>
    {
        readonly GiftServer server;

        public GameCenterTests(GiftServer server) { this.server = server; }

        /// <summary>
        /// Prefs fragment that marks guide steps 0 to 4 as seen, so the guide does not cover the
        /// screens; the guide test starts from prefs without it.
        /// </summary>
        const string GuidesSeen = "\"guideStep0\":1,\"guideStep1\":1,\"guideStep2\":1,\"guideStep3\":1,\"guideStep4\":1";

        /// <summary>A copy of the Android side's answers with another game of the sample day in play.</summary>
        static string Answers(string inPlay)
        {
            // In the copied refreshGameCenter answer, is_playing becomes true for the game with
            // this id and false for every other game of every day; the caller must delete the
            // returned folder.
            string dir = Player.CopyAnswers();
            Player.EditAnswer(dir, "refreshGameCenter", data =>
            {
                foreach (JsonData day in data["game_calendar"])
                    foreach (JsonData game in day["game_map"]) game["is_playing"] = (string)game["game_id"] == inPlay;
            });
            return dir;
        }

        /// <summary>
        /// Each call without prefs gets a new file, so runs in this class share no saved progress.
        /// </summary>
        string Run(string commands, string prefs = null, string data = null) =>
            Player.Run(commands, server.Url, "Non-organic", prefs ?? Player.NewPrefs(GuidesSeen), androidData: data);

        /// <summary>The first object of that name in a screen with what is shown under it.</summary>
        static string Node(string screen, string name)
        {
            var lines = screen.Split('\n');
            // A match is a line whose first word after the indentation is the whole name, so
            // "Entry" does not match "EntryX"; Regex.Escape keeps the parentheses in names like
            // CurrentDay(Clone) literal.
            int at = Array.FindIndex(lines, l => Regex.IsMatch(l, "^ *" + Regex.Escape(name) + "( |$)"));
            if (at < 0) return "";
            int indent = lines[at].Length - lines[at].TrimStart().Length;
            // The children are the lines after the match that are indented deeper; the first line
            // at its depth or shallower ends the node.
            var node = lines.Skip(at + 1).TakeWhile(l => l.Length - l.TrimStart().Length > indent);
            return string.Join("\n", node.Prepend(lines[at]));
        }

        /// <summary>
        /// Reads the number before the slash in the title bar's ExpValue label, so label="350/..."
        /// gives "350"; with no match it gives an empty string.
        /// </summary>
        static string Bar(string screen) => Regex.Match(Node(screen, "TitleBar"), "ExpValue label=\"(\\d+)/").Groups[1].Value;

        /// <summary>
        /// Collects the word after the one that follows each "onEvent &lt;name&gt;", in output
        /// order.
        /// </summary>
        static List<string> Events(string output, string name) => Regex.Matches(output, "onEvent " + name + " \\S+ (\\S+)")
            .Select(m => m.Groups[1].Value).ToList();

        [Fact]
        public void HomeCalendarShowsTheCoolDownCurrentNextAndLaterDays()
        {
            string home = Player.LastShow(Run("wait 8;show"));
            string table = Node(home, "DayTable");
            // Only lines indented by exactly six spaces count, one per day card, so the cards'
            // deeper children are skipped.
            var rows = Regex.Matches(table, "\n      (\\S+)").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "CoolDownDay(Clone)", "CurrentDay(Clone)", "NextDay(Clone)", "ThirdDay(Clone)", "ThirdDay(Clone)" }, rows);
            string coolDown = Node(table, "CoolDownDay(Clone)");
            Assert.Contains("Cover sprite=day1@3x", coolDown);
            Assert.Contains("Rate label=\"8/8\"", coolDown);
            Assert.Matches("CoolDown label=\"01:59:\\d\\d\"", coolDown);
            string current = Node(table, "CurrentDay(Clone)");
            Assert.Contains("DayNumber label=\"2\"", current);
            Assert.Contains("Rate label=\"0/8\"", current);
            Assert.Contains("MaxReward label=\"Estimated income up to $10\"", current);
            Assert.Contains("Entry sprite=btnStart@3x", current);
            Assert.Contains("DayNumber label=\"3\"", Node(table, "NextDay(Clone)"));
            // The two ThirdDay cards share a name and Node stops at the first, so the rest of the
            // table from the first one is searched to cover days 4 and 5.
            string later = table.Substring(table.IndexOf("ThirdDay(Clone)", StringComparison.Ordinal));
            Assert.Contains("Cover sprite=day4@3x", later);
            Assert.Contains("Cover sprite=day5@3x", later);
            Assert.Contains("Estimated income up to $50", later);
            Assert.Equal("100", Bar(home));
        }

        [Fact]
        public void MapPlaysOnlyTheGameInPlayThenCountsItsStarAndLightsTheNextGame()
        {
            // Only SpinEntry1 is expected to be lit at first, so tapping SlotEntry1 must leave the
            // map without a slot window.
            string output = Run("wait 8;tap Entry;wait 2;tap SlotEntry1;wait 1;show;tap SpinEntry1;wait 1;tap StartBtn;wait 7;tap CoolBtn;wait 9;show;tap BackBtn;wait 2;show");
            var screens = Player.Screens(output);
            Assert.DoesNotContain("UISlotWindow", screens[0]);
            Assert.Contains("LightWheel", Node(screens[0], "SpinEntry1"));
            Assert.Contains("GrayWheel", Node(screens[0], "SlotEntry1"));
            Assert.Contains("StarsLabel label=\"0/8\"", screens[0]);
            Assert.Contains("[Android] Gift3Bridge.playGame {\"game_id\":\"LuckySpinStar\",\"game_level\":1", output);
            // After the spin pays, its entry shows a star and turns gray and the slot lights up;
            // stars go from 0/8 to 1/8, on the map and on the home calendar.
            Assert.Contains("Stars(Clone)", Node(screens[1], "SpinEntry1"));
            Assert.Contains("GrayWheel", Node(screens[1], "SpinEntry1"));
            Assert.Contains("LightWheel", Node(screens[1], "SlotEntry1"));
            Assert.Contains("StarsLabel label=\"1/8\"", screens[1]);
            Assert.Contains("Rate label=\"1/8\"", Node(screens[2], "CurrentDay(Clone)"));
        }

        [Fact]
        public void LuckySpinSlotAndQuickHitPayTheRewardTheServerGave()
        {
            // The bar adds up from 100 at home: the spin's 100 gives 200, the slot's 150 gives
            // 350, the ad box gives 450, and Quick Hit's 120 (score 2 from two taps) gives 570
            // with four stars.
            string output = Run("wait 8;tap Entry;wait 2;tap SpinEntry1;wait 1;tap StartBtn;wait 7;show;tap CoolBtn;wait 9;show;"
                + "tap SlotEntry1;wait 1;tap StartBtn;wait 6;show;tap CoolBtn;wait 9;show;tap BoxEntry1;wait 9;tap CloseBtn(Clone);wait 9;show;"
                + "tap HitEntry1;wait 1;show;tap StartBtn;wait 6;tap TapBtn;wait 0.2;tap TapBtn;wait 14;show;tap CoolBtn;wait 9;show");
            // The screen after the ad box closes is dropped and checked on its own, so items 4 to
            // 6 of the rest are the Quick Hit entry, its reward popup and the map.
            var screens = Player.Screens(output).Where((screen, i) => i != 4).ToList();
            Assert.Equal(7, screens.Count);
            Assert.Equal("450", Bar(Player.Screens(output)[4]));
            Assert.Contains("From label=\"Lucky Spin\"", screens[0]);
            Assert.Contains("Amount label=\"x 100\"", screens[0]);
            Assert.Equal("200", Bar(screens[1]));
            Assert.Contains("From label=\"Slot\"", screens[2]);
            Assert.Contains("Amount label=\"x 150\"", screens[2]);
            Assert.Equal("350", Bar(screens[3]));
            Assert.Equal("450", Bar(screens[4]));
            Assert.Contains("{\"game_id\":\"QuickHitStar\",\"game_level\":1,\"score\":2", output);
            Assert.Contains("From label=\"Quick Hit\"", screens[5]);
            Assert.Contains("Amount label=\"x 120\"", screens[5]);
            Assert.Contains("UIMapWindow", screens[6]);
            Assert.DoesNotContain("UIGetCoinsWindow", screens[6]);
            Assert.Equal("570", Bar(screens[6]));
            Assert.Contains("StarsLabel label=\"4/8\"", screens[6]);
        }

        [Fact]
        public void AdBoxPaysItsRewardOnceAndALevelTwoGameOpensTheDoubleRewardPopup()
        {
            // Puts the level-two ad box in play.
            string data = Answers("FreeChestStar2");
            string output = Run("wait 8;tap Entry;wait 2;tap BoxEntry2;wait 9;show;tap CloseBtn(Clone);wait 9;show;tap HitEntry2;wait 2;show;tap OkBtn;wait 1;show",
                data: data);
            // The folder is deleted before the asserts, so the copy is gone even when one fails.
            Directory.Delete(data, true);
            var screens = Player.Screens(output);
            // The box opens a big win popup of 200 and asks Android for a native ad at big_win
            // with that reward; the bar then goes from 100 to 300.
            Assert.Contains("RewardBar label=\"x 200\"", Node(screens[0], "UIBigWinWindow"));
            Assert.Contains("[Android] GiftNativeAdsBridge.showNativeAd {\"adStyle\":\"native\",\"showPlace\":\"MapTopBox\",\"adPlace\":\"big_win\",\"reward\":200", output);
            Assert.DoesNotContain("UIBigWinWindow", screens[1]);
            Assert.Contains("Stars(Clone)", Node(screens[1], "BoxEntry2"));
            Assert.Contains("LightWheel", Node(screens[1], "HitEntry2"));
            Assert.Equal("300", Bar(screens[2]));
            // A level-two game first shows the gold double reward popup; OK closes it and leaves
            // the gold start button.
            Assert.Contains("Title label=\"Double rewards in this game!\"", Node(screens[2], "UIRewardX2Window"));
            Assert.Contains("IdelCat sprite=catNormal_gold@3x", screens[2]);
            Assert.DoesNotContain("UIRewardX2Window", screens[3]);
            Assert.Contains("StartBtn sprite=btnStart_gold@3x", screens[3]);
        }

        [Fact]
        public void GuideStepsShowInOrderOnceEach()
        {
            // New prefs without GuidesSeen, shared by both runs, so the second run is a restart
            // after every guide step was shown.
            string prefs = Player.NewPrefs();
            string first = Run("wait 8;show;tap Entry;wait 2;show;tap SpinEntry1;wait 1;tap StartBtn;wait 7;tap CoolBtn;wait 9;show;"
                + "tap DailySpin;wait 1;tap CloseBtn;wait 1;tap SlotEntry1;wait 1;tap StartBtn;wait 6;tap CoolBtn;wait 6;show;"
                + "tap TitleBar;wait 3;show;tap ClaimBtn;wait 3;show", prefs);
            // One entry per screen: the guide message sprite, or empty when no guide is up; the
            // screen after Claim must show none.
            var messages = Player.Screens(first).Select(s => Regex.Match(s, "GuideMessage sprite=(\\w+)@").Groups[1].Value);
            Assert.Equal(new[] { "guideMsgStart", "guideMsgSpin", "guideMsgCashSpin", "guideMsgCoinBar", "guideMsgClaim", "" }, messages);
            Assert.Equal(new[] { "Start", "Spin", "CashSpin", "CoinBar", "Claim" }, Events(first, "guide_path"));

            string second = Run("wait 8;show;tap Entry;wait 2;show;tap SpinEntry1;wait 1;tap StartBtn;wait 7;tap CoolBtn;wait 9;show", prefs);
            Assert.All(Player.Screens(second), screen => Assert.DoesNotContain("UIGuideWindow", screen));
            Assert.Empty(Events(second, "guide_path"));
            Assert.Contains("StarsLabel label=\"1/8\"", Player.LastShow(second));
        }

        [Fact]
        public void OfferWallBoxShowsFromItsGameDay()
        {
            string firstDay = Run("wait 8;tap Entry;wait 2;show");
            Assert.Contains("UIMapWindow", Player.LastShow(firstDay));
            Assert.DoesNotContain("OfferwallBox", Player.LastShow(firstDay));
            Assert.DoesNotContain("[Fyber] offer wall shown", firstDay);

            // Thirty-six hours back lands on yesterday or the day before at any hour, so the run
            // is past its first game day; the invariant culture keeps the saved date text the same
            // on any locale.
            string started = DateTime.Now.AddHours(-36).ToString(CultureInfo.InvariantCulture);
            string secondDay = Run("wait 8;tap Entry;wait 2;show;tap OfferwallBox;wait 1",
                Player.NewPrefs(GuidesSeen + ",\"g3_start_day\":\"" + started + "\""));
            Assert.Contains("OfferwallBox", Player.LastShow(secondDay));
            // A single tap is expected to log both click events in this order and two offer wall
            // shows.
            Assert.Equal(new[] { "map_fyber_qztc", "map_fyber_chest" }, Events(secondDay, "home_chest_click"));
            Assert.Equal(2, Regex.Matches(secondDay, "\\[Fyber\\] offer wall shown").Count);
        }

        [Fact]
        public void AfterRewardAdsRotateAcrossARestartAndANativeAdFinishClosesThePopup()
        {
            string prefs = Player.NewPrefs(GuidesSeen);
            // In the first run a Vungle video follows Lucky Spin and an IronSource interstitial
            // follows Slot; no after_reward native ad is shown.
            string first = Run("wait 8;tap Entry;wait 2;tap SpinEntry1;wait 1;tap StartBtn;wait 7;tap CoolBtn;wait 9;"
                + "tap SlotEntry1;wait 1;tap StartBtn;wait 6;tap CoolBtn;wait 3", prefs);
            Assert.Contains("[Android] AppUnityBridge.onEvent day_watch_video m_action_info 2_Lucky Spin_Vungle", first);
            Assert.Contains("[Android] AppUnityBridge.onEvent interstitial_action m_action_info show_2_Slot_IronSource", first);
            Assert.DoesNotContain("\"adPlace\":\"after_reward\"", first);

            string second = Run("wait 8;tap Entry;wait 2;tap SpinEntry1;wait 1;tap StartBtn;wait 7;show;tap CoolBtn;wait 6;show", prefs);
            // Output echoes each command after "> "; the text from the last CoolBtn tap up to the
            // next wait holds only what that tap caused.
            string afterCool = second.Substring(second.LastIndexOf("> tap CoolBtn", StringComparison.Ordinal));
            Assert.Contains("[Android] GiftNativeAdsBridge.showNativeAd {\"adStyle\":\"native\",\"showPlace\":\"Lucky Spin\",\"adPlace\":\"after_reward\"", afterCool);
            Assert.DoesNotContain("[Vungle] playAd", afterCool.Substring(0, afterCool.IndexOf("> wait", StringComparison.Ordinal)));
            var screens = Player.Screens(second);
            Assert.Contains("UIGetCoinsWindow", screens[0]);
            // The native ad's finish must close the coin popup, leaving the map at 200 with 1/8
            // stars.
            Assert.DoesNotContain("UIGetCoinsWindow", screens[1]);
            Assert.Contains("UIMapWindow", screens[1]);
            Assert.Equal("200", Bar(screens[1]));
            Assert.Contains("StarsLabel label=\"1/8\"", screens[1]);
        }
    }
}
