/*
 * Holds a position in a static view (StaticX, StaticY) paired with pan, tilt and zoom values. All
 * five are plain floats that callers may read or write with no range checks. The copy constructor
 * copies each of the five values, and Clone builds its result through that constructor, so a clone
 * is a separate object with the same values.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class ActiveDomePoint : ICloneable
    {
        private float _staticX;
        private float _staticY;
        private float _ptzPan;
        private float _ptzTilt;
        private float _ptzZoom;

        public float StaticX
        {
            get
            {
                return _staticX;
            }
            set
            {
                _staticX = value;
            }
        }

        public float StaticY
        {
            get
            {
                return _staticY;
            }
            set
            {
                _staticY = value;
            }
        }

        public float PtzPan
        {
            get
            {
                return _ptzPan;
            }
            set
            {
                _ptzPan = value;
            }
        }

        public float PtzTilt
        {
            get
            {
                return _ptzTilt;
            }
            set
            {
                _ptzTilt = value;
            }
        }

        public float PtzZoom
        {
            get
            {
                return _ptzZoom;
            }
            set
            {
                _ptzZoom = value;
            }
        }

        public ActiveDomePoint()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException before reading anything. A float field added to this class
        /// must also be copied here, or clones will carry its default of zero.
        /// </summary>
        public ActiveDomePoint(ActiveDomePoint point)
        {
            if (point == null)
            {
                throw new ArgumentNullException();
            }

            StaticX = point.StaticX;
            StaticY = point.StaticY;
            PtzPan = point.PtzPan;
            PtzTilt = point.PtzTilt;
            PtzZoom = point.PtzZoom;
        }

        /// <summary>
        /// Returns object because ICloneable requires it, so callers cast the result back to
        /// ActiveDomePoint.
        /// </summary>
        public object Clone()
        {
            return new ActiveDomePoint(this);
        }
    }
}
