/*
 * Holds the acoustic measurements attached to a Pelriria event. The copy constructor copies every
 * property, and strings are immutable, so a Clone can change without affecting its source.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PelririaAcousticInfo : ICloneable
    {
        public decimal Offset { get; set; }
        public decimal Duration { get; set; }
        public decimal Probability { get; set; }
        public int Direction { get; set; }
        public decimal Snr { get; set; }
        public decimal Saturation { get; set; }

        private string _detector = string.Empty;
        public string Detector
        {
            get { return _detector; }
            // Null is stored as empty, so the detector name is never null.
            set { _detector = value ?? string.Empty; }
        }

        public PelririaAcousticInfo()
        {
        }

        public PelririaAcousticInfo(PelririaAcousticInfo info)
        {
            if (info == null)
                throw new ArgumentNullException();
            Offset = info.Offset;
            Duration = info.Duration;
            Probability = info.Probability;
            Direction = info.Direction;
            Snr = info.Snr;
            Saturation = info.Saturation;
            Detector = info.Detector;
        }

        public object Clone() => new PelririaAcousticInfo(this);
    }
}
