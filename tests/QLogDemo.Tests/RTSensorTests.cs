/*
 * Tests RTSensor against a TestTag. A two-bin Configuration is written to the tag, its raw words
 * are checked, and it is read back field by field. A second test reads limits and counters from
 * the unchanged stub file, then overwrites one limit word.
 */
using System.Linq;
using Xunit;

namespace QLogDemo.Tests
{
    public class RTSensorTests
    {
        [Fact]
        public void ConfigurationRoundTripsThroughTheTag()
        {
            using (TestTag tag = new TestTag())
            {
                // Seeded before the write, so the expected value below ORs this same 0x0004 in
                // with the bits the configuration adds.
                tag[0x0A] = 0x0004;
                Configuration conf = new Configuration();
                BinUtil.CreateBins(conf, 2);
                ConfigurationGeneralConf gConf = (ConfigurationGeneralConf)conf.Items[0];
                gConf.EnableStartStopButton = true;
                gConf.StopDisable = true;
                gConf.StartDelayEnable = true;
                gConf.StartDelay = "30";
                gConf.ETA = "100000";
                gConf.RFSensitivity = RTSensor.powerRF[1];
                gConf.StoreSampleTime = true;
                ConfigurationBinsBin[] bins = ((ConfigurationBins)conf.Items[1]).Bin;
                bins[0].HighLimit = "-10";
                bins[0].Enabled = true;
                bins[0].Threshold = "5";
                bins[0].SamplingInterval = "60";
                bins[1].HighLimit = "40";
                bins[1].StoreSample = true;
                bins[1].Threshold = "65535";
                bins[1].SamplingInterval = "15";

                tag.Sensor.setConfigurationToTag(conf);

                // The logging bit stays as the tag had it.
                Assert.Equal(0x0004 | 0x02 | 0x08 | 0x10 | 0x0800, tag[0x0A]);
                // ETA 100000 is 0x186A0, stored as two words with the low word 0x86A0 first and
                // the high word 0x0001 second.
                Assert.Equal(new ushort[] { 0x86A0, 0x0001 }, tag.Words().Skip(0x0E).Take(2));
                Assert.Equal(new ushort[] { 0x0001, 0x0002, 0x0002 }, tag.Words().Skip(0x10).Take(3));
                Assert.Equal(7872, tag[0x13]);
                // Unused slots repeat the last limit, so that they do not count.
                Assert.Equal(Enumerable.Repeat((ushort)1280, 15), tag.Words().Skip(0x14).Take(15));
                Assert.Equal(0, tag[0x25]);
                Assert.Equal(0xFFFF, tag[0x42]);
                // Reading the tag back should find exactly the two bins CreateBins made, with
                // their limits returned as floats.
                Assert.Equal(2, tag.Sensor.NewCountBins());
                Assert.Equal(new float[] { -10, 40 }, tag.Sensor.getHighLimits(2));

                Configuration back = tag.Sensor.getConfigurationFromTag();
                ConfigurationGeneralConf gBack = (ConfigurationGeneralConf)back.Items[0];
                Assert.True(gBack.EnableStartStopButton && gBack.StopDisable && gBack.StartDelayEnable && gBack.StoreSampleTime);
                Assert.False(gBack.PowerEnable);
                // RFSensitivity was set from RTSensor.powerRF[1] and is expected back as "High".
                // PowerEnable, never set above, reads back false.
                Assert.Equal(new[] { "30", "100000", "High" }, new[] { gBack.StartDelay, gBack.ETA, gBack.RFSensitivity });
                ConfigurationBinsBin[] binsBack = ((ConfigurationBins)back.Items[1]).Bin;
                Assert.Equal(new[] { "-10", "40" }, binsBack.Select(b => b.HighLimit));
                Assert.Equal(new[] { true, false }, binsBack.Select(b => b.Enabled));
                // Each per-bin flag comes back only on the bin where it was set: Enabled on bin 0
                // and StoreSample on bin 1.
                Assert.Equal(new[] { false, true }, binsBack.Select(b => b.StoreSample));
                Assert.Equal(new[] { "5", "65535" }, binsBack.Select(b => b.Threshold));
                Assert.Equal(new[] { "60", "15" }, binsBack.Select(b => b.SamplingInterval));
            }
        }

        [Fact]
        public void BinsCountWhileHighLimitsRise()
        {
            using (TestTag tag = new TestTag())
            {
                // With the stub file untouched, three bins are found, with limits -5, 8 and 85 and
                // counters 12, 90 and 40.
                Assert.Equal(3, tag.Sensor.NewCountBins());
                Assert.Equal(new float[] { -5, 8, 85 }, tag.Sensor.getHighLimits(3));
                Assert.Equal(new ushort[] { 12, 90, 40 }, tag.Sensor.GetBinCounter(3));
                // Overwriting the first limit slot, at 0x14 where the limits start above, is
                // expected to cut the count to one bin.
                tag[0x14] = 0x1F00;
                Assert.Equal(1, tag.Sensor.NewCountBins());
                Assert.Equal("RT0012", tag.Sensor.getRTType());
            }
        }
    }
}
