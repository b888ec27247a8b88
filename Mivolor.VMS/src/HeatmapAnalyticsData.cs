/*
 * Holds a heatmap as a flat array of doubles together with its Size, and supports cloning and
 * equality. The Data property never holds null, and the copy constructor duplicates the array.
 * Equals and GetHashCode compare the array reference and the Size.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
    [Serializable]
    public class HeatmapAnalyticsData : ICloneable
    {
        public double[] Data
        {
            get
            {
                return this._data;
            }

            set
            {
                this._data = (value ?? new double[0]);
            }
        }

        public Size Size { get; set; }

        private double[] _data = new double[0];

        public HeatmapAnalyticsData()
        {
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy. Null is refused here, whereas the property
        /// setter alone would have replaced it with an empty array.
        /// </summary>
        public HeatmapAnalyticsData(double[] data, Size size)
        {
            if (data == null)
            {
                throw new ArgumentNullException();
            }

            Data = data;
            Size = size;
        }

        public HeatmapAnalyticsData(HeatmapAnalyticsData analyticsData)
        {
            if (analyticsData == null)
            {
                throw new ArgumentNullException();
            }

            Data = new double[analyticsData.Data.Length];
            Array.Copy(analyticsData.Data, this.Data, this.Data.Length);
            Size = analyticsData.Size;
        }

        public virtual object Clone()
        {
            return new HeatmapAnalyticsData(this);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            HeatmapAnalyticsData had = (HeatmapAnalyticsData)obj;
            // object.Equals on two arrays compares references. Two instances with equal values in
            // separate arrays, such as an object and its Clone, are therefore not equal.
            return Equals(Data, had.Data) && Size == had.Size;
        }

        public override int GetHashCode()
        {
            // Hashes only Size, which equal instances always share, so the hash stays consistent
            // with Equals.
            return Size.GetHashCode();
        }
    }
}
