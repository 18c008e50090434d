/*
 * Small numeric helpers: float-to-int parsing, a time-based id string and angle spacing for wheel
 * slots.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace GiftUtils
{
    public class NumberUtils
    {

        public static int float2Int(float price)
        {
            int priceInt;
            // Succeeds only when the float's text is a plain integer: 3 gives "3" and returns 3,
            // while 2.5 fails and returns -1.
            if (int.TryParse(price.ToString(CultureInfo.CurrentCulture), out priceInt))
            {
                return priceInt;
            }

            return -1;
        }

        public static string createUniqueId()
        {
            // The id is the local time down to milliseconds as 17 digits.
            return System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        public static float getClockwiseAngles(int index, int totalCount)
        {
            // The result is negative so that higher indices rotate clockwise; index 2 of 8 gives
            // -90. A totalCount of 0 makes the float division yield infinity or NaN.
            return -360.0f / totalCount * index;
        }

    }
}
