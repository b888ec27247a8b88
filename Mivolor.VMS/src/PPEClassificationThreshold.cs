/*
 * Pairs a PPE classifier type with a detection threshold kept within 0..1 and defaulting to 0.5,
 * and supports copying and value equality.
 */
using System;
using System.Xml.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEClassificationThreshold : ICloneable
    {
        public const float DefaultValue = 0.5f;
        float _value = DefaultValue;

        public float Value
        {
            get { return _value; }
            // Every assignment, including those made by both constructors, goes through
            // LimitToRange(0, 1) instead of rejecting out-of-range input.
            set { _value = value.LimitToRange(0, 1); }
        }

        public PPEClassifierType Type
        {
            get;
            set;
        }

        public PPEClassificationThreshold()
        {
        }

        public PPEClassificationThreshold(PPEClassifierType type, float value)
        {
            this.Type = type;
            this.Value = value;
        }

        public PPEClassificationThreshold(PPEClassificationThreshold threshold)
        {
            if (threshold == null) throw new ArgumentNullException();
            this.Type = threshold.Type;
            this.Value = threshold.Value;
        }

        public object Clone()
        {
            return new PPEClassificationThreshold(this);
        }

        public override bool Equals(object obj)
        {
            // This class has no == overload, so this is a reference check. The later Value
            // comparison uses exact float equality, so thresholds that differ only by rounding are
            // unequal.
            if (this == obj)
                return true;
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            PPEClassificationThreshold threshold = (PPEClassificationThreshold)obj;
            return this.Type == threshold.Type && this.Value == threshold.Value;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
