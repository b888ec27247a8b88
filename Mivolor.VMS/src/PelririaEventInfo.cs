/*
 * Event data for a Pelriria detection: type, class, numeric ID, identity, timestamp and optional
 * acoustic info. The copy constructor clones the acoustic info, so a copy does not share it with
 * its source. The description methods build display texts from the type and class extensions and,
 * when acoustic info exists, add a formatted measurement line.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PelririaEventInfo : CameraEventInfo
    {
        public PelririaEventType Type { get; set; }
        public PelririaEventClass Class { get; set; }
        public int ID { get; set; }

        private string _identity = string.Empty;
        public string Identity
        {
            get { return _identity; }
            set { _identity = value ?? string.Empty; }
        }

        public decimal Timestamp { get; set; }

        public PelririaAcousticInfo AcousticInfo { get; set; }

        public PelririaEventInfo()
        {
        }

        public PelririaEventInfo(PelririaEventInfo se) : base(se)
        {
            Type = se.Type;
            Class = se.Class;
            ID = se.ID;
            Identity = se.Identity;
            Timestamp = se.Timestamp;
            // A null AcousticInfo stays null; otherwise the copy gets its own clone.
            AcousticInfo = (se.AcousticInfo == null) ? null : (PelririaAcousticInfo)se.AcousticInfo.Clone();
        }

        public override string GetShortUserDescription()
        {
            return PelririaEventClassExtension.ToUserString(Class);
        }

        public override string GetLongUserDescription()
        {
            string addon = string.Empty;
            if (AcousticInfo != null)
            {
                // Example: an offset of 1.23456 prints as 1.235, a duration of 2 as 2.0, and a
                // probability of 0.9 as 0.90. Direction and saturation use default formatting, and
                // all numbers follow the current culture.
                addon = string.Format(
                    "offset {0:f3}; duration {1:f1}; probability {2:f2}; direction {3}; snr {4:f2}; saturation {5}",
                    AcousticInfo.Offset,
                    AcousticInfo.Duration,
                    AcousticInfo.Probability,
                    AcousticInfo.Direction,
                    AcousticInfo.Snr,
                    AcousticInfo.Saturation);
            }

            // The resource format gets four arguments: the lowercased type text, the lowercased
            // class text, the identity, and the acoustic line, which is empty when there is no
            // acoustic info.
            return string.Format(
                Properties.Resources.PelririaEventInfo_LongDescX4,
                PelririaEventTypeExtension.ToUserString(Type).ToLower(),
                PelririaEventClassExtension.ToUserString(Class).ToLower(),
                Identity,
                addon);
        }

        /// <summary>
        /// Uses the enum name, not the localized text.
        /// </summary>
        public override string GetCsvDescription() => "Class=" + Class.ToString();

        public override object Clone() => new PelririaEventInfo(this);
    }
}
