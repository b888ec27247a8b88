/*
 * Holds the settings of a package control zone on top of PPEControlZone: an immobility time in
 * seconds, a squared deviation limit, an anchor point and two smoothing parameter sets. The
 * setters enforce bounds or non-null values. The copy constructor gives the new zone its own
 * smoothing objects, and OnDeserialized restores the non-null rule after deserialization.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEPackageControlZone : PPEControlZone
    {
        private int _timeOfObjectImmobilitySec = 30;
        public int TimeOfObjectImmobilitySec
        {
            get
            {
                return _timeOfObjectImmobilitySec;
            }
            set
            {
                // Values pass through LimitToRange with bounds 0 and 100000; the default is 30.
                _timeOfObjectImmobilitySec = value.LimitToRange(0, 100000);
            }
        }

        /// <summary>
        /// The default 0.0025 is 0.05 squared; the setter accepts any decimal without bounds.
        /// </summary>
        private decimal _maxAllowedDeviationSquared = 0.0025M;
        public decimal MaxAllowedDeviationSquared
        {
            get
            {
                return _maxAllowedDeviationSquared;
            }
            set
            {
                _maxAllowedDeviationSquared = value;
            }
        }

        /// <summary>
        /// Not initialized, so a new zone starts with the enum's default value.
        /// </summary>
        private PPEAnchorPoint _anchorPoint;
        public PPEAnchorPoint AnchorPoint
        {
            get
            {
                return _anchorPoint;
            }
            set
            {
                _anchorPoint = value;
            }
        }

        private PPESmoothingParams _resultSmoothing = new PPESmoothingParams();
        public PPESmoothingParams ResultSmoothing
        {
            get
            {
                return _resultSmoothing;
            }
            set
            {
                // Null is replaced by a fresh PPESmoothingParams, so Equals and the copy
                // constructor can dereference it safely.
                _resultSmoothing = value ?? new PPESmoothingParams();
            }
        }

        private PPESmoothingParams _presenceSmoothing = new PPESmoothingParams();
        public PPESmoothingParams PresenceSmoothing
        {
            get
            {
                return _presenceSmoothing;
            }
            set
            {
                _presenceSmoothing = value ?? new PPESmoothingParams();
            }
        }


        public PPEPackageControlZone()
            : base()
        {
        }

        public PPEPackageControlZone(PPEPackageControlZone zone)
            : base(zone)
        {
            TimeOfObjectImmobilitySec = zone.TimeOfObjectImmobilitySec;
            MaxAllowedDeviationSquared = zone.MaxAllowedDeviationSquared;
            AnchorPoint = zone.AnchorPoint;
            // New PPESmoothingParams instances are built from the source's, so the copy and the
            // original do not share smoothing objects.
            ResultSmoothing = new PPESmoothingParams(zone.ResultSmoothing);
            PresenceSmoothing = new PPESmoothingParams(zone.PresenceSmoothing);
        }


        public override object Clone()
        {
            return new PPEPackageControlZone(this);
        }

        public override bool Equals(object obj)
        {
            // base.Equals compares the inherited zone data first; the type check then guards the
            // cast.
            if (base.Equals(obj) == false)
                return false;

            if ((obj is PPEPackageControlZone) == false)
                return false;

            PPEPackageControlZone other = (PPEPackageControlZone)obj;

            return (TimeOfObjectImmobilitySec == other.TimeOfObjectImmobilitySec) &&
                   (MaxAllowedDeviationSquared == other.MaxAllowedDeviationSquared) &&
                   (AnchorPoint == other.AnchorPoint) &&
                   ResultSmoothing.Equals(other.ResultSmoothing) &&
                   PresenceSmoothing.Equals(other.PresenceSmoothing);
        }

        public override int GetHashCode()
        {
            // Hashes by Index alone, so zones with the same Index share a hash even when their
            // other settings differ.
            return Index;
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // Deserialization does not run field initializers, so fields absent from the stored
            // data would be null. This restores the non-null rule that the setters keep.
            if (_resultSmoothing == null)
            {
                _resultSmoothing = new PPESmoothingParams();
            }

            if (_presenceSmoothing == null)
            {
                _presenceSmoothing = new PPESmoothingParams();
            }
        }
    }
}
