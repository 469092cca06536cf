/*
 * Holds the cached register values of a tag session, each stored as a value with updated and dirty
 * flags, along with helpers that write those triples in place. Setting the control or status word
 * also decodes it into separate bit or word fields. SetDefault returns every field to its start
 * value and clears the flags. GetAndSetTagStatus records the logging flag and the stop date, works
 * out the tag state from them and stores it in tagStatus.
 */
using System;

namespace QLogDemo
{
    public class SessionTagData
    {

        /// <summary>
        /// Epoch stands for an unset date: SetDefault puts it in initDate, shippingDate and
        /// stopDate, and GetAndSetTagStatus treats a stop date equal to it as no stop.
        /// </summary>
        internal static readonly DateTime Epoch = RTSensor.ConvertFromUnixTimestamp(0);
        /// <summary>
        /// BIN_NUM sets the size of the hLimit, sampleTime, threshold and binCounters arrays;
        /// MAX_LOG_WORD sets the size of logArea0.
        /// </summary>
        internal static readonly int BIN_NUM = 16;
        internal static readonly int MAX_LOG_WORD = 4096;

        /// <summary>
        /// Each of these structs pairs a value with updated and dirty flags. The set helpers write
        /// all three fields through a ref, because changing a copy of a struct field would leave
        /// the stored one unchanged.
        /// </summary>
        public struct WordValue
        {
            public UInt16 value;
            public Boolean updated;
            public Boolean dirty;
        }

        public static void setWordValue(ref WordValue wv, UInt16 v, Boolean u, Boolean d)
        {
            wv.value = v;
            wv.updated = u;
            wv.dirty = d;
        }

        /// <summary>
        /// BitValue names its flag update, not updated; setBitValue writes it.
        /// </summary>
        public struct BitValue
        {
            public Boolean value;
            public Boolean update;
            public Boolean dirty;

        };


        public struct DwordValue
        {
            public UInt32 value;
            public Boolean updated;
            public Boolean dirty;
            
        };

        /// <summary>
        /// Stores the raw control word with the given flags, then splits it into six bit fields,
        /// each marked updated and not dirty whatever u and d are. For v = 0x0816, buttonEnable
        /// (0x02), isLogging (0x04), rfSensitivity (0x10) and stopDisable (0x0800) become true,
        /// while delayEnable (0x08) and powerEnable (0x1000) become false.
        /// </summary>
        public static void setControlWordValue(ref SessionTagData sessionData, UInt16 v, Boolean u, Boolean d)
        {
            sessionData.control.value = v;
            sessionData.control.updated = u;
            sessionData.control.dirty = d;

            //setting control bits
            setBitValue(ref sessionData.buttonEnable, ((v & 0x02) == 0x02), true, false);
            setBitValue(ref sessionData.isLogging, ((v & 0x04) == 0x04), true, false);
            setBitValue(ref sessionData.delayEnable, ((v & 0x08) == 0x08), true, false);
            setBitValue(ref sessionData.rfSensitivity, ((v & 0x10) == 0x10), true, false);
            setBitValue(ref sessionData.stopDisable, ((v & 0x0800) == 0x0800), true, false);
            setBitValue(ref sessionData.powerEnable, ((v & 0x1000) == 0x1000), true, false);
        }
        /// <summary>
        /// Follows the same pattern for the status word, except that batteryLevel takes the low two
        /// bits as a number from 0 to 3. For v = 0x0416, batteryLevel is 2 and memoryFullAlarm
        /// (0x04), binAlarm (0x10) and humidityMemoryFullAlarm (0x0400) are true, while etaAlarm
        /// (0x08) and humidityBinAlarm (0x0800) are false.
        /// </summary>
        public static void setStatusWordValue(ref SessionTagData sessionData, UInt16 v, Boolean u, Boolean d)
        {
            sessionData.status.value = v;
            sessionData.status.updated = u;
            sessionData.status.dirty = d;

            //setting status bits
            setWordValue(ref sessionData.batteryLevel, (UInt16)(v & 0x03), true ,false);
            setBitValue(ref sessionData.memoryFullAlarm, ((v & 0x04) == 0x04), true, false);
            setBitValue(ref sessionData.etaAlarm, ((v & 0x08) == 0x08), true, false);
            setBitValue(ref sessionData.binAlarm, ((v & 0x10) == 0x10), true, false);
            setBitValue(ref sessionData.humidityMemoryFullAlarm, ((v & 0x0400) == 0x0400), true, false);
            setBitValue(ref sessionData.humidityBinAlarm, ((v & 0x0800) == 0x0800), true, false);
        }

        
        public static void setDwordValue(ref DwordValue dwv, UInt32 v, Boolean u, Boolean d)
        {
            dwv.value = v;
            dwv.updated = u;
            dwv.dirty = d;
        }

        public struct DateValue
        {
            public DateTime value;
            public Boolean updated;
            public Boolean dirty;

        };

        public static void setDateValue(ref DateValue dv, DateTime v, Boolean u, Boolean d)
        {
            dv.value = v;
            dv.updated = u;
            dv.dirty = d;
        }

        public struct StringValue
        {
            public String value;
            public Boolean updated;
            public Boolean dirty;

        };

        public static void setStringValue(ref StringValue sv, String v, Boolean u, Boolean d)
        {
            sv.value = v;
            sv.updated = u;
            sv.dirty = d;
        }

        //Public Tag data

        public enum RTTypes : int
        {
            RT0012 = 0,
            RT0013,
            RT0016
        };

        public static  void setBitValue(ref BitValue bv, Boolean v, Boolean u, Boolean d)
        {
            bv.value = v;
            bv.update = u;
            bv.dirty = d;
        }

        /**
         *	Tag status.
         */
        public enum TagStatus : int
        {	
            UNDEFINED = 0,
            IDLE,
            ACTIVE,
            STOP
        };

        /// <summary>
        /// Holds the state last stored by GetAndSetTagStatus or SetDefault; GetTagStatus returns
        /// it.
        /// </summary>
        internal TagStatus tagStatus;

        /*! FW revision */
        internal StringValue fwRevision;

        /*! HW revision */
        internal StringValue hwRevision;

        /*! Control register */
        internal WordValue control;
        /// <summary>
        /// Bit fields decoded from control by setControlWordValue.
        /// </summary>
        internal BitValue    isLogging;
        internal BitValue    buttonEnable;
        internal BitValue    delayEnable;
        internal BitValue    rfSensitivity;
        internal BitValue    stopDisable;
        internal BitValue    powerEnable;

        /*! Logging delay */
        internal WordValue samplingDelay;
        internal DateValue initDate;
        internal DwordValue eta;

        /*  Control register */
        internal WordValue binEnable; /* valid if Button is disabled */
        internal WordValue binEnableSampleStore;
        internal WordValue binEnableTimestampStore;
        /// <summary>
        /// Per-bin arrays of BIN_NUM entries, created by SetDefault.
        /// </summary>
        internal WordValue[] hLimit; //[BIN_NUM];
        internal WordValue[] sampleTime; //[BIN_NUM];
        internal WordValue[] threshold;//[BIN_NUM];

        /*  Status register */
        internal WordValue status;
        /// <summary>
        /// Fields decoded from status by setStatusWordValue.
        /// </summary>
        internal WordValue batteryLevel;
        internal BitValue memoryFullAlarm;
        internal BitValue etaAlarm;
        internal BitValue binAlarm;
        internal BitValue humidityMemoryFullAlarm;
        internal BitValue humidityBinAlarm;

        /* Bins*/
        internal WordValue binAlarms; /* valid if Button is disabled */
        internal WordValue[] binCounters;//[BIN_NUM];
        internal WordValue lastSampleValue;
        internal WordValue humidityLastSampleValue;
        internal WordValue samplesNumber;
        internal WordValue humiditySamplesNumber;

        /**< Shipping time */

        internal DateValue shippingDate;
        internal DateValue stopDate;

        /*! LOG Data */
        internal UInt16[] logArea0;//[MAX_LOG_WORD];
        internal BitValue newLogArea;

        // Constructors
        /**
         * Init SessionTagData object with all default params.
         */
        // Constructor Function

        public SessionTagData()
        {

            SetDefault();

        }

        /// <summary>
        /// Resets every field to its default and clears both flags. The four per-bin arrays are
        /// allocated only when null, so a second call refills the same arrays, while logArea0 is
        /// replaced by a new zeroed array on every call.
        /// </summary>
        public void SetDefault()
        {

            tagStatus = TagStatus.UNDEFINED;
            setStringValue(ref fwRevision, "", false, false);
            setStringValue(ref hwRevision, "", false, false);

            setWordValue(ref control, 0x0, false, false);
            setBitValue(ref buttonEnable, false, false, false);
            setBitValue(ref isLogging, false, false, false);
            setBitValue(ref delayEnable, false, false, false);
            setBitValue(ref rfSensitivity, false, false, false);
            setBitValue(ref stopDisable, false, false, false);
            setBitValue(ref powerEnable, false, false, false);

            setWordValue(ref samplingDelay, 0x0, false, false);
            setDateValue(ref initDate, Epoch, false, false);
            setDwordValue(ref eta, 0x0, false, false);

            setWordValue(ref binEnable, 0x01, false, false);
            setWordValue(ref binEnableSampleStore, 0xFFFF, false, false);
            setWordValue(ref binEnableTimestampStore, 0x0, false, false);

            if (hLimit == null)
                hLimit = new WordValue[BIN_NUM];

           // Only the first bin gets a non-zero high limit by default; the others start at 0.
           setWordValue(ref hLimit[0], 0x0AA0, false, false);
            for (int i = 1; i < BIN_NUM; i++)
                setWordValue(ref hLimit[i], 0x0000, false, false);

            if (sampleTime == null)
                sampleTime = new WordValue[BIN_NUM];

            for (int i = 0; i < BIN_NUM; i++)
                setWordValue(ref sampleTime[i], 0x0000, false, false);

            if (threshold == null)
                threshold = new WordValue[BIN_NUM];

            // 0xFFFF equals UInt16.MaxValue, which the histogram view treats as a bin without a
            // threshold.
            for (int i = 0; i < BIN_NUM; i++)
                setWordValue(ref threshold[i], 0xFFFF, false, false);



            setWordValue(ref status, 0x0, false, false);
            setWordValue(ref batteryLevel, 0x0, false, false);
            setBitValue(ref memoryFullAlarm, false, false, false);
            setBitValue(ref humidityMemoryFullAlarm, false, false, false);
            setBitValue(ref etaAlarm, false, false, false);
            setBitValue(ref binAlarm, false, false, false);
            setBitValue(ref humidityBinAlarm, false, false, false);

            setWordValue(ref binAlarms, 0x0, false, false);
            
            if (binCounters == null)
                binCounters = new WordValue[BIN_NUM];

            for (int i = 0; i < BIN_NUM; i++)
                setWordValue(ref binCounters[i], 0x0, false, false);
            
            setWordValue(ref lastSampleValue, 0x0, false, false);
            setWordValue(ref humidityLastSampleValue, 0x0, false, false);
            setWordValue(ref samplesNumber, 0x0, false, false);
            setWordValue(ref humiditySamplesNumber, 0x0, false, false);

            setDateValue(ref shippingDate, Epoch, false, false);
            setDateValue(ref stopDate, Epoch, false, false);

            // newLogArea starts true while every other bit field starts false.
            setBitValue(ref newLogArea, true, false, false);
            logArea0 = new UInt16[MAX_LOG_WORD];
            for (int i = 0; i < MAX_LOG_WORD; i++)
                logArea0[i] = 0;

        }

        /// <summary>
        /// Records both inputs as updated, then maps them to a state. Logging with a stop date
        /// equal to Epoch gives ACTIVE, logging with any other stop date gives UNDEFINED, not
        /// logging with Epoch gives IDLE, and not logging with any other date gives STOP. The state
        /// is returned and is also stored in tagStatus by the matching Set...Defaults helper.
        /// </summary>
        public TagStatus GetAndSetTagStatus(bool loggingOn, DateTime stopDate)
        {
            setBitValue(ref isLogging, loggingOn, true, false);
            setDateValue(ref this.stopDate, stopDate, true, false);

            if (loggingOn)
            {
                // CompareTo returns 0 only when the ticks are equal, so a stop date one tick away
                // from Epoch already counts as a real stop.
                if (stopDate.CompareTo(SessionTagData.Epoch) == 0)
                {
                    if (!tagStatus.Equals(TagStatus.UNDEFINED) || !tagStatus.Equals(TagStatus.ACTIVE))
                        SetActiveDefaults();

                    return TagStatus.ACTIVE;
                }

                //undefined state
                else
                {
                    SetUndefinedDefaults();

                    return TagStatus.UNDEFINED;


                }
            }

            else
            {
                if (stopDate.CompareTo(SessionTagData.Epoch) == 0)
                {
                    if (!tagStatus.Equals(TagStatus.UNDEFINED) || !tagStatus.Equals(TagStatus.IDLE))
                        SetIdleDefaults();

                    return TagStatus.IDLE;
                }
                else
                {
                    if (!tagStatus.Equals(TagStatus.UNDEFINED) || !tagStatus.Equals(TagStatus.STOP))
                        SetStopDefaults();

                    return TagStatus.STOP;
                }
            }
        }

        /// <summary>
        /// Returns the stored state without reading anything from the tag.
        /// </summary>
        public TagStatus GetTagStatus()
        {
            return tagStatus;
        }

        /// <summary>
        /// Each of these helpers only sets tagStatus.
        /// </summary>
        private void SetActiveDefaults()
        {
            tagStatus = TagStatus.ACTIVE;
        }

        private void SetUndefinedDefaults()
        {
            tagStatus = TagStatus.UNDEFINED;
        }

        private void SetIdleDefaults()
        {
            tagStatus = TagStatus.IDLE;
        }

        private void SetStopDefaults()
        {
            tagStatus = TagStatus.STOP;
        }


    }


}
