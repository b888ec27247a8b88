/*
 * Extends a PPE control zone with three smoothing settings: an averaging history size, a
 * recognition percentage and a queue-reset flag. Both numbers are range-limited when assigned, and
 * all three settings are included in copying and equality.
 */
using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Additional PPE zone parameters for participate in smoothing process. 
    /// </summary>
    [Serializable]
    public class PPESmoothingParams : PPEControlZone
    {
        /// <summary>
        /// 0...100000. Averaging history size.
        /// </summary>
        public int AveragingHistorySize
        {
            get { return _averagingHistorySize; }
            // Out-of-range values are clamped rather than rejected: 200000 is stored as 100000,
            // and -3 is stored as 0.
            set { _averagingHistorySize = value.LimitToRange(0, 100000); }
        }

        /// <summary>
        /// 0...100. Recognition proprtion (%).
        /// </summary>
        public int RecognitionProportion
        {
            get { return _recognitionsProportion; }
            // Clamped to 0..100, so 120 is stored as 100.
            set { _recognitionsProportion = value.LimitToRange(0, 100); }
        }

        /// <summary>
        /// Reset queue after decision?
        /// </summary>
        public bool ResetQueueAfterDecision
        {
            get { return _resetQueueAfterDecision; }
            set { _resetQueueAfterDecision = value; }
        }


        // ===========================================================================================

        int _averagingHistorySize = 1;
        int _recognitionsProportion = 75;
        bool _resetQueueAfterDecision = true;


        // ===========================================================================================

        public PPESmoothingParams()
        {
        }

        public PPESmoothingParams(PPESmoothingParams zone)
            : base(zone)
        {
            // The values pass through the setters again, which only re-clamp numbers that are
            // already in range.
            AveragingHistorySize = zone.AveragingHistorySize;
            RecognitionProportion = zone.RecognitionProportion;
            ResetQueueAfterDecision = zone.ResetQueueAfterDecision;
        }

        public override object Clone()
        {
            return new PPESmoothingParams(this);
        }

        public override bool Equals(object obj)
        {
            // The base comparison runs first. The type test then ensures that the cast below
            // cannot fail.
            if (!base.Equals(obj) || !(obj is PPESmoothingParams))
                return false;

            PPESmoothingParams zone = (PPESmoothingParams)obj;
            return AveragingHistorySize == zone.AveragingHistorySize &&
                RecognitionProportion == zone.RecognitionProportion &&
                ResetQueueAfterDecision == zone.ResetQueueAfterDecision;
        }

        public override int GetHashCode()
        {
            // The hash is the inherited Index only, so it ignores all three smoothing settings.
            return Index;
        }
    }
}
