/*
 * Tests GiftAdsShowManager and AppsFlyerManager directly. Configure gives the three ad places
 * their orders. Show triggers one place and reports the style shown, checking that the caller's
 * completion runs exactly once. A new manager on the same PlayerPrefs file stands for an app
 * restart.
 */
using GiftNewwork;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Ad rotation per place and the saved attribution, in-process on a fresh PlayerPrefs file each.</summary>
    [Collection("Engine")]
    public class AdRulesTests
    {
        /// <summary>
        /// Sets all three places at once: after_stars gets the given order, big_win is always
        /// native, and after_reward gets the reward order, or is turned off with no order when
        /// reward is null; returns the manager so the call can wrap a constructor.
        /// </summary>
        static GiftAdsShowManager Configure(GiftAdsShowManager ads, string stars, string reward = "native")
        {
            var enabled = new GiftAdDisplayPlaceConfig { enable = reward != null, display_order = reward };
            ads.ConfigAdDisplayOrder(new GiftAdDisplayConfig
            {
                after_stars = new GiftAdDisplayPlaceConfig { enable = true, display_order = stars },
                after_reward = enabled,
                big_win = new GiftAdDisplayPlaceConfig { enable = true, display_order = "native" },
            });
            return ads;
        }

        /// <summary>The style shown at a place, or "none" when the caller went on at once without an ad.</summary>
        static string Show(GiftAdsShowManager ads, string place)
        {
            string shown = null;
            int completions = 0;
            // Records a native ad's place and style, e.g. "big_win native"; a place that shows
            // nothing leaves it null.
            ads.onShowNativeAd = (info, from, reward) => shown = info.adPlace + " " + info.adStyle;
            OnAdCompletion done = () => completions++;
            if (place == "after_stars") ads.ShowAdAfterCollectingStars("Map", done);
            else if (place == "after_reward") ads.ShowAdAfterReward("Slot", done);
            else ads.ShowBigWinAd("Slot", done, "Slot", 500);
            if (shown == null)
            {
                Assert.Equal(1, completions);
                return "none";
            }
            Assert.Equal(0, completions);
            // Nothing may complete before the ad finishes, and a second finish must not complete
            // the caller again.
            ads.NativeAdDidFinished();
            ads.NativeAdDidFinished();
            Assert.Equal(1, completions);
            return shown;
        }

        [Fact]
        public void StylesRotateAndTheIndexSurvivesARestartUnlessTheOrderChanges()
        {
            EngineHost.PlayerPrefsPath = Player.NewPrefs();
            // "native," holds a native slot and an empty one, so three shows go native, none,
            // native as the rotation wraps.
            var ads = Configure(new GiftAdsShowManager(), "native,");
            Assert.Equal("after_stars native", Show(ads, "after_stars"));
            Assert.Equal("none", Show(ads, "after_stars"));
            Assert.Equal("after_stars native", Show(ads, "after_stars"));

            // A new manager stands for a restart; with the order changed to "native,," the
            // rotation is expected to start again at the first slot.
            ads = Configure(new GiftAdsShowManager(), "native,,");
            Assert.Equal("after_stars native", Show(ads, "after_stars"));

            // Same order after another restart: the rotation goes on from the saved position, the
            // empty second slot.
            ads = Configure(new GiftAdsShowManager(), "native,,");
            Assert.Equal("none", Show(ads, "after_stars"));
        }

        [Fact]
        public void DisabledPlaceShowsNoAdEvenAfterARestartUntilEnabledAgain()
        {
            EngineHost.PlayerPrefsPath = Player.NewPrefs();
            var ads = Configure(new GiftAdsShowManager(), "native");
            Assert.Equal("after_reward native", Show(ads, "after_reward"));

            Configure(ads, "native", reward: null);
            Assert.Equal("none", Show(ads, "after_reward"));
            Assert.Equal("big_win native", Show(ads, "big_win"));
            // A fresh manager on the same prefs must also keep after_reward off.
            Assert.Equal("none", Show(new GiftAdsShowManager(), "after_reward"));

            Configure(ads, "native");
            Assert.Equal("after_reward native", Show(ads, "after_reward"));
        }

        [Fact]
        public void SavedCategoryIsKeptAcrossARestartAndOnlyAChangeCallsBack()
        {
            EngineHost.PlayerPrefsPath = Player.NewPrefs();
            int changes = 0;
            // With nothing saved the category reads Organic; the first Non-organic data is a
            // change and calls back once.
            var first = new AppsFlyerManager { CategoryChangedCallBack = () => changes++ };
            Assert.Equal("Organic", first.UserCategory);
            first.onConversionDataReceived("{\"af_status\":\"Non-organic\",\"media_source\":\"ads\"}");
            Assert.Equal(1, changes);

            var restarted = new AppsFlyerManager { CategoryChangedCallBack = () => changes++ };
            Assert.Equal("Non-organic", restarted.UserCategory);
            Assert.Equal("ads", restarted.MediaSource);
            // Repeating the saved category is no change; only the switch to Organic calls back.
            restarted.onConversionDataReceived("{\"af_status\":\"Non-organic\"}");
            Assert.Equal(1, changes);
            restarted.onConversionDataReceived("{\"af_status\":\"Organic\"}");
            Assert.Equal(2, changes);
        }
    }
}
