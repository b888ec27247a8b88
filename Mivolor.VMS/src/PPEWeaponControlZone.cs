/*
 * Holds weapon control zone settings on top of PPEControlZone: one smoothing parameter set that is
 * never null. The copy constructor copies it into a new instance, and OnDeserialized restores it
 * after deserialization.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEWeaponControlZone : PPEControlZone
    {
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


        public PPEWeaponControlZone()
            : base()
        {
        }

        public PPEWeaponControlZone(PPEWeaponControlZone zone)
            : base(zone)
        {
            SmoothingParams = new PPESmoothingParams(zone.SmoothingParams);
        }

        /// <summary>
        /// Copies only the inherited zone data; SmoothingParams starts as a fresh default instance.
        /// </summary>
        public PPEWeaponControlZone(PPEControlZone zone)
            : base(zone)
        {
        }


        public override object Clone()
        {
            return new PPEWeaponControlZone(this);
        }

        /// <summary>
        /// The inherited zone data is compared first, then the type is checked before the cast,
        /// then the smoothing settings are compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (base.Equals(obj) == false)
                return false;

            if ((obj is PPEWeaponControlZone) == false)
                return false;

            PPEWeaponControlZone other = (PPEWeaponControlZone)obj;

            return SmoothingParams.Equals(other.SmoothingParams);
        }

        /// <summary>
        /// Hashes by Index alone, so the smoothing settings never change the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Index;
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            if (_smoothingParams == null)
                _smoothingParams = new PPESmoothingParams();
        }
    }
}
