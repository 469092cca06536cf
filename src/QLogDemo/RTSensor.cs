/*
 * Translates between the tag's register words and the Configuration object the forms edit, and
 * reads the per-bin arrays the histogram shows. Every access goes through ReadWords and
 * WriteWords, which turn word addresses into byte ranges and byte pairs into words.
 * getConfigurationFromTag fills the session copy and builds a Configuration holding only the bins
 * that count. setConfigurationToTag works the other way: it reads CONTROL first so the bits it
 * does not own survive, then writes two blocks. Temperatures pass through a 13-bit fixed-point
 * form in both directions.
 */
using System;
using BitClass;
using CAENRFIDLibrary;

namespace QLogDemo
{
    /// <summary>
    /// Reads and writes the tag's registers: 16-bit words in the USER memory bank, addressed in
    /// bytes (word address × 2), each word most significant byte first. One SessionTagData keeps
    /// the copy of the registers last read or written.
    /// </summary>
    public class RTSensor
    {
        public static readonly float TMIN = -20;
        public static readonly float TMAX = 85;
        /// <summary>
        /// setConfigurationToTag sets RF_HIGH only when the text equals powerRF[1] ordinally, so
        /// any other text, including "high", means Standard.
        /// </summary>
        public static readonly String[] powerRF = { "Standard", "High" };

        private const short USER_BANK = 3;

        // Word addresses of the registers.
        private const int TYPE = 0x00;
        private const int CONTROL = 0x0A;
        private const int SAMPLING_DELAY = 0x0B;
        private const int ETA = 0x0E;
        private const int BIN_ENABLE = 0x10;
        private const int BIN_SAMPLE_STORE = 0x11;
        private const int BIN_TIME_STORE = 0x12;
        /// <summary>
        /// The per-bin blocks at 0x13, 0x23 and 0x33 are 0x10 words apart, one word per bin,
        /// indexed as base + bin.
        /// </summary>
        private const int BIN_HLIMIT = 0x13;
        private const int BIN_SAMPLETIME = 0x23;
        private const int BIN_THRESHOLD = 0x33;
        /// <summary>
        /// Read on its own by GetBinCounter. The configuration's writes end at the thresholds block
        /// and never reach it.
        /// </summary>
        private const int BIN_COUNTER = 0x56;

        // The CONTROL bits that the configuration sets; the others (logging) are kept as the tag has them.
        private const int BUTTON = 0x02, DELAY = 0x08, RF_HIGH = 0x10, STOP_DISABLE = 0x0800, POWER = 0x1000;

        private readonly CAENRFIDLogicalSource source;
        private readonly CAENRFIDTag tag;
        /// <summary>
        /// Not readonly because SessionTagData.setControlWordValue takes it by ref; it holds each
        /// register as last read or written.
        /// </summary>
        private SessionTagData session = new SessionTagData();
        private readonly BitFunction bits = new BitFunction();

        public RTSensor(CAENRFIDLogicalSource source, CAENRFIDTag tag)
        {
            this.source = source;
            this.tag = tag;
        }

        public static DateTime ConvertFromUnixTimestamp(double timestamp)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp);
        }

        public String getRTType()
        {
            // Word 0 is cast to the enum. A value with no named member comes back as its number,
            // because that is what Enum.ToString returns.
            return ((SessionTagData.RTTypes)ReadWords(TYPE, 1)[0]).ToString();
        }

        /// <summary>
        /// Bin 0 always counts; each later bin counts while its high limit is above the previous one.
        /// </summary>
        public int NewCountBins()
        {
            // Reads every high-limit slot, which also refreshes the session copy of all of them.
            return CountBins(getHighLimits());
        }

        public UInt16[] GetBinCounter(int n)
        {
            // n words from 0x56, also stored in session.binCounters; n must not exceed that
            // array's length.
            return ReadBinWords(BIN_COUNTER, n, session.binCounters);
        }

        public UInt16[] getThresholds(int n)
        {
            return ReadBinWords(BIN_THRESHOLD, n, session.threshold);
        }

        public UInt16[] getSamplingInterval(int n)
        {
            return ReadBinWords(BIN_SAMPLETIME, n, session.sampleTime);
        }

        public Single[] getHighLimits(int n)
        {
            // Each word is decoded as fixed point: 0x1F60 gives −5, and 0x0AA0 gives 85.
            return Array.ConvertAll(ReadBinWords(BIN_HLIMIT, n, session.hLimit), FromFixedPoint);
        }

        public Single[] getHighLimits()
        {
            return getHighLimits(SessionTagData.BIN_NUM);
        }

        /// <summary>
        /// Reads CONTROL to BIN_THRESHOLD in one go. Thresholds are sample counts.
        /// </summary>
        public Configuration getConfigurationFromTag()
        {
            // With 16 bins this reads 0x33 + 16 − 0x0A = 57 words, bytes 20 to 133. Each register
            // is then found at words[address − CONTROL].
            UInt16[] words = ReadWords(CONTROL, BIN_THRESHOLD + SessionTagData.BIN_NUM - CONTROL);
            SessionTagData.setControlWordValue(ref session, words[0], true, false);
            SessionTagData.setWordValue(ref session.samplingDelay, words[SAMPLING_DELAY - CONTROL], true, false);
            // ETA takes two words, low word first: 86400 is stored as 0x5180 at 0x0E and 0x0001 at
            // 0x0F. The shift binds tighter than the OR.
            SessionTagData.setDwordValue(ref session.eta, (UInt32)(words[ETA - CONTROL] | words[ETA + 1 - CONTROL] << 16), true, false);
            SessionTagData.setWordValue(ref session.binEnable, words[BIN_ENABLE - CONTROL], true, false);
            SessionTagData.setWordValue(ref session.binEnableSampleStore, words[BIN_SAMPLE_STORE - CONTROL], true, false);
            SessionTagData.setWordValue(ref session.binEnableTimestampStore, words[BIN_TIME_STORE - CONTROL], true, false);
            Single[] limits = new Single[SessionTagData.BIN_NUM];
            for (int i = 0; i < SessionTagData.BIN_NUM; i++)
            {
                SessionTagData.setWordValue(ref session.hLimit[i], words[BIN_HLIMIT - CONTROL + i], true, false);
                SessionTagData.setWordValue(ref session.sampleTime[i], words[BIN_SAMPLETIME - CONTROL + i], true, false);
                SessionTagData.setWordValue(ref session.threshold[i], words[BIN_THRESHOLD - CONTROL + i], true, false);
                limits[i] = FromFixedPoint(session.hLimit[i].value);
            }

            // With stored limits −5, 8, 85 and the padding slots repeating 85, n is 3.
            int n = CountBins(limits);
            Configuration conf = new Configuration();
            BinUtil.CreateBins(conf, n);
            ConfigurationGeneralConf gConf = (ConfigurationGeneralConf)conf.Items[0];
            gConf.EnableStartStopButton = session.buttonEnable.value;
            gConf.StopDisable = session.stopDisable.value;
            gConf.PowerEnable = session.powerEnable.value;
            gConf.StartDelayEnable = session.delayEnable.value;
            gConf.StartDelay = session.samplingDelay.value.ToString();
            gConf.ETA = session.eta.value.ToString();
            gConf.RFSensitivity = powerRF[session.rfSensitivity.value ? 1 : 0];
            // Only whether any bin stores its timestamp is kept. setConfigurationToTag rebuilds
            // the per-bin word from the sample-store flags.
            gConf.StoreSampleTime = session.binEnableTimestampStore.value != 0;

            ConfigurationBinsBin[] theBins = ((ConfigurationBins)conf.Items[1]).Bin;
            for (int i = 0; i < n; i++)
            {
                theBins[i].HighLimit = limits[i].ToString();
                theBins[i].Enabled = GetBinFlag(session.binEnable.value, i);
                theBins[i].Threshold = session.threshold[i].value.ToString();
                theBins[i].StoreSample = GetBinFlag(session.binEnableSampleStore.value, i);
                theBins[i].SamplingInterval = session.sampleTime[i].value.ToString();
            }
            return conf;
        }

        /// <summary>
        /// Writes the whole configuration. Each unused bin slot repeats the last bin's high limit,
        /// with sampling time 0, threshold 0xFFFF and its flags clear, so that it does not count.
        /// </summary>
        public void setConfigurationToTag(Configuration conf)
        {
            ConfigurationGeneralConf gConf = (ConfigurationGeneralConf)conf.Items[0];
            ConfigurationBinsBin[] theBins = ((ConfigurationBins)conf.Items[1]).Bin;

            // Read-modify-write: bits outside the mask keep the value the tag has now.
            int control = ReadWords(CONTROL, 1)[0] & ~(BUTTON | DELAY | RF_HIGH | STOP_DISABLE | POWER);
            control |= (gConf.EnableStartStopButton ? BUTTON : 0) | (gConf.StartDelayEnable ? DELAY : 0)
                | (gConf.RFSensitivity == powerRF[1] ? RF_HIGH : 0) | (gConf.StopDisable ? STOP_DISABLE : 0)
                | (gConf.PowerEnable ? POWER : 0);
            SessionTagData.setControlWordValue(ref session, (UInt16)control, false, true);
            // Parse throws on empty, non-numeric or out-of-range text. All parsing comes before
            // the first WriteWords, so such text leaves the tag unchanged, though session may
            // already hold some new values.
            SessionTagData.setWordValue(ref session.samplingDelay, UInt16.Parse(gConf.StartDelay), false, true);
            SessionTagData.setDwordValue(ref session.eta, UInt32.Parse(gConf.ETA), false, true);

            UInt16 enable = 0, sampleStore = 0;
            for (int i = 0; i < SessionTagData.BIN_NUM; i++)
            {
                bool used = i < theBins.Length;
                // A padding slot takes the last real bin, so that bin's high limit repeats and
                // CountBins stops there. At least one bin is needed, or the index is −1.
                ConfigurationBinsBin bin = theBins[used ? i : theBins.Length - 1];
                enable = SetBinFlag(enable, i, used && bin.Enabled);
                sampleStore = SetBinFlag(sampleStore, i, used && bin.StoreSample);
                SessionTagData.setWordValue(ref session.hLimit[i], ToFixedPoint(Single.Parse(bin.HighLimit)), false, true);
                SessionTagData.setWordValue(ref session.sampleTime[i], used ? UInt16.Parse(bin.SamplingInterval) : (UInt16)0, false, true);
                // 0xFFFF is the count the forms show as a disabled alarm.
                SessionTagData.setWordValue(ref session.threshold[i], used ? UInt16.Parse(bin.Threshold) : UInt16.MaxValue, false, true);
            }
            SessionTagData.setWordValue(ref session.binEnable, enable, false, true);
            SessionTagData.setWordValue(ref session.binEnableSampleStore, sampleStore, false, true);
            // Timestamps are stored for exactly the bins that store samples, or for none. A word
            // of 0 reads back as StoreSampleTime false.
            SessionTagData.setWordValue(ref session.binEnableTimestampStore, gConf.StoreSampleTime ? sampleStore : (UInt16)0, false, true);

            // CONTROL and SAMPLING_DELAY are adjacent, so one two-word write covers both. Words
            // 0x0C and 0x0D lie between the two writes and stay as they are.
            WriteWords(CONTROL, new UInt16[] { session.control.value, session.samplingDelay.value });
            // With 16 bins this holds 0x33 + 16 − 0x0E = 53 words, from ETA to the last threshold,
            // and each one is filled below.
            UInt16[] words = new UInt16[BIN_THRESHOLD + SessionTagData.BIN_NUM - ETA];
            words[0] = (UInt16)session.eta.value;
            words[1] = (UInt16)(session.eta.value >> 16);
            words[BIN_ENABLE - ETA] = session.binEnable.value;
            words[BIN_SAMPLE_STORE - ETA] = session.binEnableSampleStore.value;
            words[BIN_TIME_STORE - ETA] = session.binEnableTimestampStore.value;
            for (int i = 0; i < SessionTagData.BIN_NUM; i++)
            {
                words[BIN_HLIMIT - ETA + i] = session.hLimit[i].value;
                words[BIN_SAMPLETIME - ETA + i] = session.sampleTime[i].value;
                words[BIN_THRESHOLD - ETA + i] = session.threshold[i].value;
            }
            WriteWords(ETA, words);
        }

        private static int CountBins(Single[] limits)
        {
            int n = 1;
            // Stops at the first limit that is not strictly higher. The limits −5, 8, 85, 85 give
            // 3, and a reset tag with every limit 0 gives 1.
            while (n < limits.Length && limits[n] > limits[n - 1])
                n++;
            return n;
        }

        /// <summary>
        /// 8.5 fixed point in 13 bits: T ≥ 0 is T×32, T &lt; 0 is 8192 + T×32.
        /// </summary>
        private static Single FromFixedPoint(UInt16 word)
        {
            // Only the low 13 bits count, and bit 12 is the sign. So 0x1F60 is 8032 − 8192 = −160,
            // and −160 / 32 = −5 °C.
            int v = word & 0x1FFF;
            return (v >= 0x1000 ? v - 0x2000 : v) / 32f;
        }

        private static UInt16 ToFixedPoint(Single celsius)
        {
            // Rounds to the nearest 1/32 °C: 10.01 × 32 = 320.32 becomes 320. Only −128 to
            // 127.96875 fit in 13 bits and read back the same.
            int v = (int)Math.Round(celsius * 32);
            return (UInt16)(v < 0 ? 0x2000 + v : v);
        }

        /// <summary>
        /// Bins 0 to 7 are the low byte of a per-bin flag word, bins 8 to 15 the high byte.
        /// </summary>
        private bool GetBinFlag(UInt16 word, int bin)
        {
            // Bin 9 takes the high byte and flag 1 within it, as BitFunction numbers flags.
            return bits.GetBitFlag((Byte)(word >> (bin < 8 ? 0 : 8)), bin % 8) == 1;
        }

        private UInt16 SetBinFlag(UInt16 word, int bin, bool on)
        {
            int shift = bin < 8 ? 0 : 8;
            Byte b = bits.SetBitFlag((Byte)(word >> shift), bin % 8, on ? 1 : 0);
            // Clears the chosen byte and ORs the updated one back, so the other byte's eight bins
            // are unchanged.
            return (UInt16)((word & ~(0xFF << shift)) | (b << shift));
        }

        private UInt16[] ReadBinWords(int address, int n, SessionTagData.WordValue[] copy)
        {
            UInt16[] words = ReadWords(address, n);
            for (int i = 0; i < n; i++)
                SessionTagData.setWordValue(ref copy[i], words[i], true, false);
            return words;
        }

        private UInt16[] ReadWords(int address, int count)
        {
            // Word address and count become byte offset and length: word 0x13 for 16 words is
            // bytes 38 to 69.
            byte[] data = source.ReadTagData_EPC_C1G2(tag, USER_BANK, (short)(address * 2), (short)(count * 2));
            UInt16[] words = new UInt16[count];
            for (int i = 0; i < count; i++)
                words[i] = (UInt16)(data[2 * i] << 8 | data[2 * i + 1]);
            return words;
        }

        private void WriteWords(int address, UInt16[] words)
        {
            byte[] data = new byte[words.Length * 2];
            for (int i = 0; i < words.Length; i++)
            {
                // Splits each word the way ReadWords joins it, so a write followed by a read
                // returns the same words.
                data[2 * i] = (byte)(words[i] >> 8);
                data[2 * i + 1] = (byte)words[i];
            }
            source.WriteTagData_EPC_C1G2(tag, USER_BANK, (short)(address * 2), (short)data.Length, data);
        }
    }
}
