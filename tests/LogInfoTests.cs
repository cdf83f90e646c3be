/*
 * Tests log-info parsing into power-on sessions and flights, per-device layout versions of
 * window-loaded data, and the char-array handling of the Structs base class. Every test works on
 * the shared Global.Informations. xUnit builds a new instance for each test, so the constructor
 * clears it and sets the LogInfo block range to 0 to 999 before every test.
 */
using System.Linq;
using Norremex.Logger.Struct;
using Xunit;
using static Norremex.Logger.Tests.LogRecords;

namespace Norremex.Logger.Tests
{
    public class LogInfoTests
    {
        public LogInfoTests()
        {
            Global.Informations.Clear();
            // The range 0 to 999 makes the session that starts at 900 wrap. Its end is therefore
            // reported as 999, not as the block before the next power-on at 0.
            Global.Informations.LogInfo.SetRange(0, 999);
        }

        [Fact]
        public void SessionIsListedWhenTheNextPowerOnClosesItAndOnlyWithFlights()
        {
            LogInfo logInfo = Global.Informations.LogInfo;
            // The count is read first and checked as a difference, so the test does not depend on
            // its starting value.
            int skippedBefore = logInfo.IgnoreLogInfoBeforeFirstPowerOn;
            byte[] data = new[]
            {
                Lock(5, 1),                                          // before the first power-on
                PowerOn(10, 2), Unlock(20, 3), Lock(90, 4),          // listed, ends at 99
                PowerOn(100, 5),                                     // no flight: not listed
                PowerOn(900, 6), Unlock(910, 7), Lock(990, 8),       // listed, wraps: ends at 999
                PowerOn(0, 9), Unlock(5, 10), Lock(8, 11),           // not closed yet
            }.SelectMany(r => r).ToArray();

            // All eleven records are expected to be counted, including the lock before the first
            // power-on and the session still open at the end.
            Assert.Equal(11u, logInfo.AddByParse(data));

            Assert.Equal(skippedBefore + 1, logInfo.IgnoreLogInfoBeforeFirstPowerOn);
            Assert.Equal(new uint[] { 10, 900 }, logInfo.LstLogInfoPowerOn.Select(p => p.BlockIndex));
            Assert.Equal(new uint[] { 99, 999 }, logInfo.LstLogInfoPowerOn.Select(p => p.EndBlockIndex));
            LogInfoPowerOn first = logInfo.LstLogInfoPowerOn[0];
            Assert.Equal(1, first.FlightCount);
            Assert.Equal(20u, first.LstLogInfoFlight[0].LogInfoFlightUnlock.BlockIndex);
            Assert.Equal(90u, first.LstLogInfoFlight[0].LogInfoFlightLock.BlockIndex);
            Assert.Equal(new byte[] { 1, 2, 5 }, first.AppVersion);
        }

        [Fact]
        public void ChecksumErrorSkipsOneByteAndParsingGoesOn()
        {
            byte[] damaged = Unlock(30, 2);
            // Bytes 5 to 8 hold the block index, so index 6 lies inside the payload. Flipping it
            // breaks the XOR check without changing the record's length.
            damaged[6] ^= 0xFF;
            byte[] data = new[] { PowerOn(10, 1), damaged, Unlock(40, 3), Lock(50, 4), PowerOn(60, 5) }
                .SelectMany(r => r).ToArray();

            Assert.Equal(5u, Global.Informations.LogInfo.AddByParse(data));

            // The damaged unlock at block 30 is dropped. The only flight left is the one unlocked
            // at 40, locked at 50 and closed by the power-on at 60.
            LogInfoPowerOn session = Assert.Single(Global.Informations.LogInfo.LstLogInfoPowerOn);
            Assert.Equal(40u, Assert.Single(session.LstLogInfoFlight).LogInfoFlightUnlock.BlockIndex);
        }

        [Fact]
        public void LayoutSelfTestOfWindowLoadedPassesWithFallBackToLowerVersions()
        {
            Global.Informations.DeviceID = 0x8f;
            for (byte k = 0; k <= 5; k++)
                Assert.True(new LogFlightData(k).Test());

            // Device 143 defines versions 2 and 3: 1 falls back to the empty slot 0, 4 and 5 to 3.
            Assert.Empty(new LogFlightData(1).GetBytes());
            // Equal sizes for 3 and 5, and different sizes for 2 and 5, show that version 5 uses
            // version 3's layout.
            Assert.Equal(new LogFlightData(3).GetBytes().Count, new LogFlightData(5).GetBytes().Count);
            Assert.NotEqual(new LogFlightData(2).GetBytes().Count, new LogFlightData(5).GetBytes().Count);
            // Sets DeviceID back to 0 in the shared global for the tests that follow.
            Global.Informations.DeviceID = 0;
        }

        /// <summary>
        /// A layout with a three-char text field, and the field after it when the order names it.
        /// </summary>
        private class Named : Structs
        {
            private char[] name = new char[3];
            private ushort after;
            /// <summary>
            /// The names passed in choose which fields are parsed and in what order.
            /// </summary>
            public Named(params string[] order) : base(order) { }
            public string Name { get { return new string(name); } }
            public ushort After { get { return after; } }
        }

        [Fact]
        public void CharArrayFieldTakesTwoBytesACharWhereverItsTextEnds()
        {
            // Each char takes two bytes, low byte first. 0xA9 0x03 is U+03A9, two zero chars fill
            // out the three-char field, and 0x34 0x12 is the ushort 0x1234.
            byte[] shortText = { 0xA9, 0x03, 0, 0, 0, 0, 0x34, 0x12 };
            Named named = new Named("name", "after");
            Assert.True(named.Parse(shortText));
            Assert.Equal("\u03A9\0\0", named.Name);
            Assert.Equal(0x1234, named.After);
            // Serialising gives back the input exactly, zero chars included.
            Assert.Equal(shortText, named.GetBytes());

            // With only the name in the order, six bytes fill the field and after is never read.
            Named last = new Named("name");
            Assert.True(last.Parse(new byte[] { 0x41, 0, 0x42, 0, 0x43, 0 }));
            Assert.Equal("ABC", last.Name);
        }
    }
}
