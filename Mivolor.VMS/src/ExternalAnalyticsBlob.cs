/*
 * Adds four fields to the base analytics blob: a type code, a type description, a detection
 * probability and an optional pass/fail verdict. The copy constructor, Clone and Equals all cover
 * these fields on top of the base class.
 */
using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Extended class of <see cref="VideoAnalyticsBlob"/> for general processing.
    /// </summary>
    [Serializable]
    public class ExternalAnalyticsBlob : VideoAnalyticsBlob
    {
        /// <summary>
        /// Type of detected object.
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Type description of detected object.
        /// </summary>
        public string TypeDescription
        {
            get { return _typeDescription; }
            // Null is stored as an empty string, so TypeDescription is never null and the string
            // comparison in Equals needs no null handling.
            set { _typeDescription = value ?? string.Empty; }
        }

        /// <summary>
        /// Probability of detection.
        /// </summary>
        public float Probability { get; set; }

        /// <summary>
        /// Is object fit requirements of atttribute? Value=null - can not accept.
        /// </summary>
        public bool? IsOk { get; set; }


        // ===========================================================================================

        string _typeDescription = string.Empty;


        // ===========================================================================================

        public ExternalAnalyticsBlob()
        {
        }

        public ExternalAnalyticsBlob(ExternalAnalyticsBlob blob)
            : base(blob)
        {
            Type = blob.Type;
            TypeDescription = blob.TypeDescription;
            Probability = blob.Probability;
            IsOk = blob.IsOk;
        }

        public override object Clone()
        {
            return new ExternalAnalyticsBlob(this);
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            // The exact type match means an instance of a derived class never equals a plain
            // ExternalAnalyticsBlob, even when its fields match. Probability is compared as an
            // exact float.
            if (obj == null || GetType() != obj.GetType())
                return false;

            ExternalAnalyticsBlob eItem = (ExternalAnalyticsBlob)obj;
            return base.Equals(eItem) &&
                Type == eItem.Type &&
                TypeDescription == eItem.TypeDescription &&
                Probability == eItem.Probability &&
                IsOk == eItem.IsOk;
        }

        public override int GetHashCode()
        {
            // The hash uses only the inherited ID, so changing Type, TypeDescription, Probability
            // or IsOk leaves it unchanged.
            return ID.GetHashCode();
        }
    }
}
