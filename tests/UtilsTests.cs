/*
 * Pins edge cases of the sprite-name, countdown, timestamp and number helpers by calling them
 * directly, without starting any process.
 */
using System;
using GiftUtils;
using Xunit;

namespace Tests
{
    /// <summary>The edges of the sprite-name, time and number rules that the windows show.</summary>
    public class UtilsTests
    {
        [Fact]
        public void SpriteNamesWrapTheirIndexAndMatchLabelsExactly()
        {
            Assert.Equal("day7@3x", ResUtils.getDayCoverNameByIndex(7));
            // Day 8 wraps to day1, and slot index 6 wraps to item 1, while 7 and 5 map to
            // themselves.
            Assert.Equal("day1@3x", ResUtils.getDayCoverNameByIndex(8));
            Assert.Equal("slotsImgItem5@3x", ResUtils.getSlotNormalByIndex(5));
            Assert.Equal("slotsImgItem1Pressed@3x", ResUtils.getSlotPressedByIndex(6));
            Assert.Equal("turntableCard4@3x", ResUtils.getCashSpinSpriteByType("$10"));
            // A type without the leading "$" has no sprite and gives null.
            Assert.Null(ResUtils.getCashSpinSpriteByType("10"));
            Assert.Equal("yellowBox@3x", ResUtils.getWinBoxSpriteByFrom("MapTopBox"));
            Assert.Equal("picBox@3x", ResUtils.getWinBoxSpriteByFrom("Slot"));
        }

        [Fact]
        public void CountdownsClampAtZeroDropDaysAndShowSecondsWithTwoDecimals()
        {
            Assert.Equal("00:00:00", TimeUtils.GetTimeFormat(-5));
            // 3661.9 s is 1 h 1 min 1 s with the fraction dropped. 90000 s is 25 h, shown as
            // 01:00:00, so whole days are dropped.
            Assert.Equal("01:01:01", TimeUtils.GetTimeFormat(3661.9));
            Assert.Equal("01:00:00", TimeUtils.GetTimeFormat(90000));
            // 1 min 2.5 s shows as "2.50\"": only the seconds part, with two decimals.
            Assert.Equal("2.50\"", TimeUtils.Parse2FloatSecond(new TimeSpan(0, 0, 1, 2, 500)));
        }

        [Fact]
        public void TimeStampIsInMillisecondsUnlessSecondsAreAsked()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // A seconds stamp must be within 2 of now, and the default stamp within 2000 of now ×
            // 1000, which makes it milliseconds.
            Assert.InRange(TimeUtils.GetTimeStamp(true) - now, 0, 2);
            Assert.InRange(TimeUtils.GetTimeStamp() - now * 1000, 0, 2000);
        }

        [Fact]
        public void PricesConvertOnlyWhenWholeAndWheelAnglesTurnClockwise()
        {
            Assert.Equal(1000, NumberUtils.float2Int(1000f));
            // 2.5f is not whole and gives -1.
            Assert.Equal(-1, NumberUtils.float2Int(2.5f));
            // Index 2 of 8 gives -90, which matches 2 × (360 / 8) turned negative for clockwise.
            Assert.Equal(-90f, NumberUtils.getClockwiseAngles(2, 8));
        }
    }
}
