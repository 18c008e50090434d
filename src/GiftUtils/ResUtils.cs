/*
 * Turns indices, counts and reward keys into sprite names ending in "@3x". The index-based helpers
 * use a modulo so that any positive index cycles through a fixed set of sprites.
 */
using System;
using System.Collections.Generic;

namespace GiftUtils
{
    public class ResUtils
    {
        static Dictionary<String, int> kt;
        public static string getDayCoverNameByIndex(int index)
        {
            // Wraps into 1..7: index 7 or 14 gives day7 and index 8 gives day1. A negative index
            // keeps its sign under %, so -1 gives day-1.
            int num = index % 7;
            if (num == 0) num = 7;
            return "day" + num + "@3x";
        }
        public static string getCoinsSpriteByCount(int rewardCount)
        {
            // There is no range check; the count goes straight into the name.
            return "spinImgCoin" + rewardCount + "@3x";
        }
        public static string getSlotNormalByIndex(int index)
        {
            // Wraps into 1..5: index 5 gives slotsImgItem5 and index 6 gives slotsImgItem1.
            int num = index % 5;
            if (num == 0) num = 5;
            return "slotsImgItem" + num + "@3x";
        }
        public static string getSlotPressedByIndex(int index)
        {
            // Uses the same numbering as getSlotNormalByIndex, so a normal sprite and its pressed
            // sprite always pair up.
            int num = index % 5;
            if (num == 0) num = 5;
            return "slotsImgItem" + num + "Pressed@3x";
        }

        public static string getCashSpinSpriteByType(string type)
        {
            // Only these exact strings match: coin amounts map to turntableCoin1..4 and dollar
            // amounts to turntableCard1..4. Any other value, including null, falls through and
            // returns null.
            switch (type)
            {
                case "100":
                    return "turntableCoin1@3x";
                case "200":
                    return "turntableCoin2@3x";
                case "300":
                    return "turntableCoin3@3x";
                case "400":
                    return "turntableCoin4@3x";
                case "$0.1":
                    return "turntableCard1@3x";
                case "$1":
                    return "turntableCard2@3x";
                case "$5":
                    return "turntableCard3@3x";
                case "$10":
                    return "turntableCard4@3x";

            }
            return null;
        }

        public static string getWinBoxSpriteByFrom(string from)
        {
            // An unknown or null source falls back to picBox.
            switch (from)
            {
                case "MapBottomBox":
                    return "redBox@3x";
                case "MapTopBox":
                    return "yellowBox@3x";
                default:
                    return "picBox@3x";
            }
        }
    }
}
