/*
 * Holds phone control zone settings on top of PPEControlZone: an averaging history size and an
 * averaging threshold, both bounded by LimitToRange in their setters.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEPhoneControlZone : PPEControlZone
    {
        private int _averagingHistorySize = 7;
        public int AveragingHistorySize
        {
            get
            {
                return _averagingHistorySize;
            }
            set
            {
                // Bounds are 0 to 100000; the default is 7.
                _averagingHistorySize = value.LimitToRange(0, 100000);
            }
        }

        private int _averagingThreshold = 5;
        public int AveragingThreshold
        {
            get
            {
                return _averagingThreshold;
            }
            set
            {
                // The lower bound is 1, so the threshold is never 0; the default is 5.
                _averagingThreshold = value.LimitToRange(1, 100000);
            }
        }


        public PPEPhoneControlZone()
            : base()
        {
        }

        public PPEPhoneControlZone(PPEPhoneControlZone zone)
            : base(zone)
        {
            AveragingHistorySize = zone.AveragingHistorySize;
            AveragingThreshold = zone.AveragingThreshold;
        }

        /// <summary>
        /// Copies only the inherited zone data; the averaging settings keep their defaults of 7 and
        /// 5.
        /// </summary>
        public PPEPhoneControlZone(PPEControlZone zone)
            : base(zone)
        {
        }


        public override object Clone()
        {
            return new PPEPhoneControlZone(this);
        }

        /// <summary>
        /// The inherited data is compared first, then both averaging values.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (base.Equals(obj) == false)
                return false;

            if ((obj is PPEPhoneControlZone) == false)
                return false;

            PPEPhoneControlZone other = (PPEPhoneControlZone)obj;

            return (AveragingHistorySize == other.AveragingHistorySize) &&
                   (AveragingThreshold == other.AveragingThreshold);
        }

        /// <summary>
        /// Hashes by Index alone, so the averaging settings do not affect the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Index;
        }
    }
}
