/*
 * Holds people-action control zone settings on top of PPEControlZone: MinStd,
 * DetectionCountForAlgorithm, FallThreshold and a smoothing parameter set. Each integer setter
 * bounds its value through LimitToRange. SmoothingParams is kept non-null by its setter and by
 * OnDeserialized.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEPeopleActionControlZone : PPEControlZone
    {
        private int _minStd = 4;
        public int MinStd
        {
            get
            {
                return _minStd;
            }
            set
            {
                // Bounds are 0 to 100000; the default is 4.
                _minStd = value.LimitToRange(0, 100000);
            }
        }

        private int _detectionCountForAlgorithm = 10;
        public int DetectionCountForAlgorithm
        {
            get
            {
                return _detectionCountForAlgorithm;
            }
            set
            {
                // The lower bound is 1 rather than 0, so the count can never be set to zero; the
                // default is 10.
                _detectionCountForAlgorithm = value.LimitToRange(1, 100000);
            }
        }

        private int _fallThreshold = 20;
        public int FallThreshold
        {
            get
            {
                return _fallThreshold;
            }
            set
            {
                // Bounds are 0 to 100; the default is 20.
                _fallThreshold = value.LimitToRange(0, 100);
            }
        }

        private PPESmoothingParams _smoothingParams = new PPESmoothingParams();
        public PPESmoothingParams SmoothingParams
        {
            get
            {
                return _smoothingParams;
            }
            set
            {
                _smoothingParams = value ?? new PPESmoothingParams();
            }
        }


        public PPEPeopleActionControlZone()
            : base()
        {
        }

        public PPEPeopleActionControlZone(PPEPeopleActionControlZone zone)
            : base(zone)
        {
            MinStd = zone.MinStd;
            DetectionCountForAlgorithm = zone.DetectionCountForAlgorithm;
            FallThreshold = zone.FallThreshold;
            // The copy gets its own PPESmoothingParams built from the source's.
            SmoothingParams = new PPESmoothingParams(zone.SmoothingParams);
        }

        /// <summary>
        /// Copies only the inherited zone data from any PPEControlZone. MinStd,
        /// DetectionCountForAlgorithm, FallThreshold and SmoothingParams keep their defaults: 4,
        /// 10, 20 and new parameters.
        /// </summary>
        public PPEPeopleActionControlZone(PPEControlZone zone)
            : base(zone)
        {
        }


        public override object Clone()
        {
            return new PPEPeopleActionControlZone(this);
        }

        public override bool Equals(object obj)
        {
            if (base.Equals(obj) == false)
                return false;

            if ((obj is PPEPeopleActionControlZone) == false)
                return false;

            PPEPeopleActionControlZone other = (PPEPeopleActionControlZone)obj;

            return (MinStd == other.MinStd) &&
                   (DetectionCountForAlgorithm == other.DetectionCountForAlgorithm) &&
                   (FallThreshold == other.FallThreshold) &&
                   SmoothingParams.Equals(other.SmoothingParams);
        }

        /// <summary>
        /// Hashes by Index alone, so no setting other than Index changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Index;
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // Deserialization skips field initializers, so a missing smoothing field is replaced
            // here to keep it non-null.
            if (_smoothingParams == null)
                _smoothingParams = new PPESmoothingParams();
        }
    }
}
