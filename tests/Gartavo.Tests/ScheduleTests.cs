/*
 * Checks how schedule strings are parsed into the byte layouts of pass times, group times and bell
 * times: '@' separates fields, and in pass times '#' separates the entries within a field. Good
 * strings set Exists, wrong field counts clear it, and unreadable times throw.
 */
using System;
using System.Linq;
using Xunit;

namespace Gartavo.Tests
{
    public class ScheduleTests
    {
        /// <summary>
        /// 14 fields of 50 times; entry 2 of slot 1's start is 08:30, its end 17:45.
        /// </summary>
        private static string PassTimes(string badTime = null)
        {
            string[] fields = new string[14];
            for (int f = 0; f < 14; f++)
            {
                string[] times = Enumerable.Repeat("00:00", 50).ToArray();
                // Field 0, entry 2 holds the start and field 1, entry 2 holds the end; every other
                // time is 00:00.
                if (f == 0) times[2] = badTime ?? "8:30";
                if (f == 1) times[2] = "17:45";
                fields[f] = string.Join("#", times);
            }
            return string.Join("@", fields);
        }

        [Fact]
        public void PassTimeStringBecomesEntryBytes()
        {
            MJPassTime pass = new MJPassTime(PassTimes());
            Assert.True(pass.Exists);
            // 28 bytes per entry: an hour byte and a minute byte for each of the 14 fields.
            Assert.Equal(28, pass.TimeSize);
            Assert.Equal(50 * 28, pass.TimeSizeAll);
            byte[] entry = pass.GetPassTime(2);
            // Entry 2 begins with the hour and minute from field 0, then those from field 1: 8,
            // 30, 17, 45.
            Assert.Equal(new byte[] { 8, 30, 17, 45, 0, 0, 0, 0 }, entry.Take(8).ToArray());
            Assert.All(pass.GetPassTime(1), b => Assert.Equal(0, b));
        }

        [Fact]
        public void PassTimeWithWrongCountsIsNotTaken()
        {
            // Dropping the leading 00:00# leaves field 0 with 49 entries; two fields are far too
            // few.
            Assert.False(new MJPassTime(PassTimes().Substring(6)).Exists);
            Assert.False(new MJPassTime("08:00@09:00").Exists);
        }

        [Fact]
        public void PassTimeWithBadTimeThrows()
        {
            Assert.ThrowsAny<Exception>(() => new MJPassTime(PassTimes("8h30")));
        }

        [Fact]
        public void GroupTimeSplitsFifteenNumbersIntoTriples()
        {
            MJGroupTime group = new MJGroupTime("1@2@3@4@5@6@7@8@9@10@11@12@13@14@300");
            Assert.True(group.Exists);
            // Values are dealt out in turn: the 1st, 4th, 7th and so on go to T1, the 2nd, 5th and
            // so on to T2, and the rest to T3; 300 does not fit a byte and comes out as 0.
            Assert.Equal(new byte[] { 1, 4, 7, 10, 13 }, group.T1);
            Assert.Equal(new byte[] { 2, 5, 8, 11, 14 }, group.T2);
            Assert.Equal(new byte[] { 3, 6, 9, 12, 0 }, group.T3);
            Assert.False(new MJGroupTime("1@2@3").Exists);
        }

        [Fact]
        public void BellTimeStringBecomesBellInfoBytes()
        {
            string[] fields = new string[49];
            // 24 pairs of flag and time; only bell 3 is on, at 7:05, and a final field of 1
            // follows.
            for (int i = 0; i < 24; i++)
            {
                fields[i * 2] = i == 3 ? "1" : "0";
                fields[i * 2 + 1] = i == 3 ? "7:05" : "00:00";
            }
            fields[48] = "1";
            MJBellTime bell = new MJBellTime(string.Join("@", fields));
            Assert.True(bell.Exists);
            Assert.Equal(72, bell.BellSize);
            Assert.Equal(1, bell.BellCount);
            // BellTime holds 24 flags, then 24 hours, then 24 minutes, so bell 3 is read at
            // indexes 3, 27 and 51.
            Assert.Equal(new byte[] { 1, 7, 5 }, new[] { bell.BellTime[3], bell.BellTime[24 + 3], bell.BellTime[48 + 3] });
            Assert.False(new MJBellTime("1@08:00").Exists);
            // Field 7 is bell 3's time, so a non-time there must throw.
            fields[7] = "7 Uhr";
            Assert.ThrowsAny<Exception>(() => new MJBellTime(string.Join("@", fields)));
        }
    }
}
