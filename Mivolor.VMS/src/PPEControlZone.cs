/*
 * Describes a numbered control zone by its points and the PPE classifier types to check inside it;
 * GetMissingTypes reads those types from each zone it is given. Static helpers supply default
 * shapes in a 0 to 100 coordinate range. Copying, equality and hashing are built on Index, Points
 * and ClassifierTypes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEControlZone : ICloneable
    {
        int _index;
        List<PointF> _points = new List<PointF>();
        List<PPEClassifierType> _classifierTypes = new List<PPEClassifierType>();

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public List<PointF> Points
        {
            get { return _points; }
            set { _points = value ?? new List<PointF>(); }
        }

        public List<PPEClassifierType> ClassifierTypes
        {
            get { return _classifierTypes; }
            set { _classifierTypes = value ?? new List<PPEClassifierType>(); }
        }

        public PPEControlZone()
        {
        }

        public PPEControlZone(PPEControlZone zone)
        {
            if (zone == null) throw new ArgumentNullException();
            this.Index = zone.Index;
            this.Points = zone.Points.CreateItemsCopy();
            this.ClassifierTypes = zone.ClassifierTypes.CreateItemsCopy();
        }

        /// <summary>
        /// Formatter deserialization does not run field initializers, so a stream without
        /// _classifierTypes would leave the field null. This hook restores an empty list in that
        /// case.
        /// </summary>
        [OnDeserialized()]
        void OnDeserialized(StreamingContext context)
        {
            if (_classifierTypes == null)
                _classifierTypes = new List<PPEClassifierType>();
        }

        public virtual object Clone()
        {
            return new PPEControlZone(this);
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            PPEControlZone zone = (PPEControlZone)obj;
            return
                this.Index == zone.Index &&
                this.Points.AreItemsEqual(zone.Points) &&
                this.ClassifierTypes.AreItemsEqual(zone.ClassifierTypes);
        }

        public override int GetHashCode()
        {
            // Index alone is enough for hashing, because zones that are Equal always share an
            // Index.
            return this.Index;
        }

        public static List<PointF> GetDefaultPolygonPoints()
        {
            // A rectangle inset by 5 from each edge of the 0 to 100 range.
            return new List<PointF>() { new PointF(5, 5), new PointF(95, 5), new PointF(95, 95), new PointF(5, 95) };
        }

        public static List<PointF> GetEntireZonePolygonPoints()
        {
            // A rectangle covering the whole 0 to 100 range.
            return new List<PointF>() { new PointF(0, 0), new PointF(100, 0), new PointF(100, 100), new PointF(0, 100) };
        }

        public static List<PointF> GetDefaultLinePoints()
        {
            // A horizontal segment at 50 running from 5 to 95.
            return new List<PointF>() { new PointF(5, 50), new PointF(95, 50) };
        }
    }
}
