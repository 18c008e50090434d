/*
 * Formats time spans and second counts as display text and reads the current Unix time.
 */
using System;
using UnityEngine;

namespace GiftUtils
{
    public class TimeUtils
    {
        public static string Parse2FloatSecond(TimeSpan _timeSpan)
        {
            // 格式化 冲突气泡剩余的时间.
            float floatTime = _timeSpan.Seconds + _timeSpan.Milliseconds * 1.0f / 1000;
            string strLeftTime = System.Convert.ToDecimal(floatTime).ToString("0.00");
            string _friendlyTime = string.Format("{0}\"", strLeftTime);
            return _friendlyTime;
        }

        public static string GetTimeFormat(double _time)
        {
            // Negative input is clamped, so it shows as 00:00:00.
            if (_time < 0)
            {
                _time = 0;
            }
            TimeSpan t = TimeSpan.FromSeconds(_time);
            // Hours excludes whole days, so 90000 seconds (25 hours) shows as 01:00:00.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        }

        public static long GetTimeStamp(bool bflag = false)
        {
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            long ret;
            // With true the result is in seconds; otherwise it is in milliseconds since the Unix
            // epoch. Either value is rounded to the nearest whole number by Convert.ToInt64.
            if (bflag)
                ret = Convert.ToInt64(ts.TotalSeconds);
            else
                ret = Convert.ToInt64(ts.TotalMilliseconds);
            return ret;
        }
    }
}
