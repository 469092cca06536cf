/*
 * Unit tests for the BitClass helpers and SessionTagData. Base64 output is checked against the
 * framework encoder, the bit and nibble helpers against hand-worked bytes, and the tag status
 * against each mix of logging flag and stop date.
 */
using System;
using BitClass;
using Xunit;

namespace QLogDemo.Tests
{
    public class LibraryTests
    {
        [Theory]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        public void Base64MatchesTheFramework(int length)
        {
            // Lengths 6, 7 and 8 leave remainders 0, 1 and 2 after division by 3, so the output
            // needs no padding, two '=' and one '=' in turn. Seeding Random with the length keeps
            // the bytes the same on every run.
            byte[] data = new byte[length];
            new Random(length).NextBytes(data);
            Assert.Equal(Convert.ToBase64String(data), new BitFunction().Base64_Encode(data));
        }

        [Fact]
        public void BitsAndNibbles()
        {
            BitFunction bits = new BitFunction();
            // 0x05 is 0101, so setting bit 1 gives 0111 (0x07) and clearing bit 0 gives 0100
            // (0x04).
            Assert.Equal(0x07, bits.SetBitFlag(0x05, 1, 1));
            Assert.Equal(0x04, bits.SetBitFlag(0x05, 0, 0));
            // 0xA5 is 1010 0101, so bit 7 reads 1, while index 8 lies past the byte and is
            // expected to yield -1.
            Assert.Equal(1, bits.GetBitFlag(0xA5, 7));
            Assert.Equal(-1, bits.GetBitFlag(0xA5, 8));
            Assert.Equal(0x0A, bits.GetUpperNibble(0xA5));
            Assert.Equal(0x05, bits.GetLowerNibble(0xA5));
        }

        [Fact]
        public void SessionTagDataDecodesControlAndStatusWords()
        {
            SessionTagData s = new SessionTagData();
            SessionTagData.setControlWordValue(ref s, 0x1812, true, false);
            Assert.Equal(new[] { true, false, false, true, true, true },
                new[] { s.buttonEnable.value, s.isLogging.value, s.delayEnable.value, s.rfSensitivity.value, s.stopDisable.value, s.powerEnable.value });
            SessionTagData.setStatusWordValue(ref s, 0x0C0E, true, false);
            Assert.Equal(2, s.batteryLevel.value);
            Assert.Equal(new[] { true, true, false, true, true },
                new[] { s.memoryFullAlarm.value, s.etaAlarm.value, s.binAlarm.value, s.humidityMemoryFullAlarm.value, s.humidityBinAlarm.value });
        }

        [Fact]
        public void TagStatusFollowsLoggingAndStopDate()
        {
            SessionTagData s = new SessionTagData();
            DateTime stopped = RTSensor.ConvertFromUnixTimestamp(1000);
            Assert.Equal(SessionTagData.TagStatus.ACTIVE, s.GetAndSetTagStatus(true, SessionTagData.Epoch));
            Assert.Equal(SessionTagData.TagStatus.UNDEFINED, s.GetAndSetTagStatus(true, stopped));
            Assert.Equal(SessionTagData.TagStatus.IDLE, s.GetAndSetTagStatus(false, SessionTagData.Epoch));
            Assert.Equal(SessionTagData.TagStatus.STOP, s.GetAndSetTagStatus(false, stopped));
            Assert.Equal(SessionTagData.TagStatus.STOP, s.GetTagStatus());
        }
    }
}
