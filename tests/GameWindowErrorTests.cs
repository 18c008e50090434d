/*
 * Checks that the game windows and chest unlocking recover from a failed Android answer. Each test
 * leaves one answer file out of a copy of the Android data, so that one bridge call gets no
 * answer, then checks that nothing is won and that the player can try again.
 */
using System;
using System.IO;
using LitJson;
using Xunit;

namespace Tests
{
    /// <summary>A failed server answer in each game window and in a chest unlock: nothing is won and the player can try again.</summary>
    public class GameWindowErrorTests : IClassFixture<GiftServer>
    {
        readonly GiftServer server;

        public GameWindowErrorTests(GiftServer server) { this.server = server; }

        /// <summary>A copy of the Android side's answers without one file, with a game put in play or the day's stars set.</summary>
        static string Answers(string missing, string inPlay = null, int dayStars = 0)
        {
            // CopyAnswers leaves out the file named missing plus ".json", so that method's call
            // fails.
            string dir = Player.CopyAnswers(missing);
            Player.EditAnswer(dir, "refreshGameCenter", data =>
            {
                foreach (JsonData day in data["game_calendar"])
                {
                    // Only the day in play is edited; its stars are always overwritten, with 0
                    // when dayStars is not given.
                    if ((string)day["status"] != "playing") continue;
                    day["collected_star"] = dayStars;
                    if (inPlay != null)
                        foreach (JsonData game in day["game_map"]) game["is_playing"] = (string)game["game_id"] == inPlay;
                }
            });
            return dir;
        }

        [Theory]
        [InlineData("LuckySpinStar", "SpinEntry1", 3)]
        [InlineData("SlotsStar", "SlotEntry1", 3)]
        [InlineData("QuickHitStar", "HitEntry1", 16)]
        public void FailedPlayAnswerTakesTheStarBackAndLetsThePlayerStartAgain(string game, string entry, int seconds)
        {
            string data = Answers("playGame_" + game, game);
            // seconds is how long each start is given to run its round; QuickHit needs 16.
            string output = Player.Run($"wait 5;tap Entry;wait 2;tap {entry};wait 2;tap StartBtn;wait {seconds};tap StartBtn;wait {seconds};show",
                server.Url, "Non-organic", androidData: data);
            Directory.Delete(data, true);
            // Two playGame calls show that the second StartBtn tap was accepted after the first
            // failed. The missing Star0 and get-coins window show that the failed round kept no
            // star and gave no coins.
            Assert.Equal(2, Player.Count(output, "[Android] Gift3Bridge.playGame {\"game_id\":\"" + game + "\""));
            string screen = Player.LastShow(output);
            Assert.Contains("StartBtn", screen);
            Assert.DoesNotContain("Star0", screen);
            Assert.DoesNotContain("UIGetCoinsWindow", screen);
        }

        [Fact]
        public void FailedCashSpinAnswerShowsTheCloseButtonAndLetsThePlayerSpinAgain()
        {
            string data = Answers("getBigReward", dayStars: 8);
            string output = Player.Run("wait 5;tap Entry;wait 2;show;tap SpinBtn;wait 2;tap SpinBtn;wait 2;show",
                server.Url, "Non-organic", androidData: data);
            Directory.Delete(data, true);
            // The text before the first spin tap holds the first show: with 8 stars the close
            // button is hidden.
            string before = output.Substring(0, output.IndexOf("> tap SpinBtn", StringComparison.Ordinal));
            Assert.Contains("UICashSpinWindow", before);
            Assert.DoesNotContain("CloseBtn", before);
            // Two getBigReward calls mean the failure let the player spin again. The close button
            // then appears.
            Assert.Equal(2, Player.Count(output, "[Android] Gift3Bridge.getBigReward"));
            Assert.Contains("CloseBtn", Player.LastShow(output));
        }

        [Fact]
        public void FailedChestUnlockClosesTheWindowAndKeepsTheChestLocked()
        {
            // Without the unlockBonusChest answer the call still goes out, but the window closes
            // and the gold chest stays in its ClickUnlock state.
            string data = Player.CopyAnswers("unlockBonusChest");
            string output = Player.Run("wait 5;tap HomeBox(Clone)#1;wait 1;tap UnlockBtn;wait 2;show", server.Url, "Non-organic", androidData: data);
            Directory.Delete(data, true);
            Assert.Contains("[Android] Gift3Bridge.unlockBonusChest", output);
            string screen = Player.LastShow(output);
            Assert.DoesNotContain("UINormalBoxUnlockWindow", screen);
            Assert.Matches("HomeBox\\(Clone\\)\\s+ClickUnlock\\s+Box sprite=goldenChest@3x", screen);
        }
    }
}
