/*
 * Holds the motion-detection settings of a camera as a serializable camera module, built either
 * from a camera's motion fields or by copying another module. Every numeric setter checks a range
 * and falls back to its default, and Masks never becomes null. Equals compares every setting plus
 * the base state. IsIndexable and the two write helpers all read flags from IndexType.
 */
#region

using System;
using System.Collections.Generic;
using Mivolor.VMS.Properties;

#endregion

namespace Mivolor.VMS
{
    /// <summary>
    /// Motion detection settings. Out-of-range values passed to a setter fall back to that
    /// property's default instead of being clamped.
    /// </summary>
    [Serializable]
    public class MotionCameraModule: CameraModule
    {
        /// <summary>
        /// Fixed identifier that ID returns for every instance of this module.
        /// </summary>
        public static readonly Guid ModuleID = new Guid("{FC11C7D7-7608-4C87-8403-CBA97CBD0182}");

        /// <summary>
        /// Marks automatic sample frequency and equals DEFAULT_SAMPLE_FREQUENCY, so a freshly
        /// created module starts on auto.
        /// </summary>
        public const Int32 AutoMotionFrequencyValue = 0;

        public static String ModuleName { get { return Resources.MotionCameraModule_ModuleName; } }


        /// <summary>
        /// ID is the same for every instance, so GetHashCode yields one value for all modules and
        /// only Equals tells them apart.
        /// </summary>
        public override Guid ID { get { return ModuleID; } }
        public override Boolean IsServerAnalytics { get { return true; } }
        /// <summary>
        /// Indexing only happens for server-side detection with indexing switched on.
        /// </summary>
        public override Boolean IsIndexable { get { return Type == MotionDetectorType.Server && IndexType != MotionIndexType.None; } }


        public MotionDetectorType Type { get; set; }

        private const Int32 DEFAULT_SENSITIVITY = 70;
        private Int32 _sensitivity = DEFAULT_SENSITIVITY;

        public Int32 Sensitivity
        {
            get { return _sensitivity; }
            // A value outside 0..100 resets to 70 rather than clamping, so 150 becomes 70, not
            // 100.
            set { _sensitivity = value < 0 || value > 100 ? DEFAULT_SENSITIVITY : value; }
        }


        private const Int32 DEFAULT_SAMPLE_FREQUENCY = 0;
        private Int32 _sampleFrequency = DEFAULT_SAMPLE_FREQUENCY;

        public Int32 SampleFrequency
        {
            get { return _sampleFrequency; }
            // 0 is also AutoMotionFrequencyValue, so a rejected value such as 60 ends up as auto
            // frequency.
            set { _sampleFrequency = value < 0 || value > 50 ? DEFAULT_SAMPLE_FREQUENCY : value; }
        }


        private const Int32 DEFAULT_MIN_OBJECT_SIDE = 2;
        private Int32 _minObjectWidth = DEFAULT_MIN_OBJECT_SIDE;

        public Int32 MinObjectWidth
        {
            get { return _minObjectWidth; }
            // A value outside 0..90 resets to 2.
            set { _minObjectWidth = value < 0 || value > 90 ? DEFAULT_MIN_OBJECT_SIDE : value; }
        }

        private Int32 _minObjectHeight = DEFAULT_MIN_OBJECT_SIDE;

        public Int32 MinObjectHeight
        {
            get { return _minObjectHeight; }
            set { _minObjectHeight = value < 0 || value > 90 ? DEFAULT_MIN_OBJECT_SIDE : value; }
        }


        /// <summary>
        /// Treated as flags: IsIndexable compares it with None, and the write helpers each test a
        /// single flag with IsSet.
        /// </summary>
        public MotionIndexType IndexType { get; set; }


        private List<CameraMotionMask> _masks = new List<CameraMotionMask>();

        /// <summary>
        /// A null assignment becomes a new empty list, so Equals and the copy constructor can call
        /// list helpers on Masks without null checks.
        /// </summary>
        public List<CameraMotionMask> Masks { get { return _masks; } set { _masks = value ?? new List<CameraMotionMask>(); } }


        public MotionCameraModule()
        {
        }

        /// <summary>
        /// Copies the motion settings from the camera. Masks takes the camera's list itself,
        /// without cloning it.
        /// </summary>
        public MotionCameraModule(Camera camera)
        {
            if (camera == null)
                throw new ArgumentNullException();
            Type = camera.MotionType;
            // Camera values go through the validating setters, so a camera sensitivity of -5
            // becomes 70 here.
            Sensitivity = camera.MotionSensitivity;
            SampleFrequency = camera.MotionSampleFrequency;
            MinObjectWidth = camera.MotionMinObjectWidth;
            MinObjectHeight = camera.MotionMinObjectHeight;
            IndexType = camera.MotionIndexType;
            Masks = camera.MotionMasks;
        }

        public MotionCameraModule(MotionCameraModule config): base(config)
        {
            Type = config.Type;
            // The values are assigned through the setters again, but they already passed
            // validation in the source, so they are kept unchanged.
            Sensitivity = config.Sensitivity;
            SampleFrequency = config.SampleFrequency;
            MinObjectWidth = config.MinObjectWidth;
            MinObjectHeight = config.MinObjectHeight;
            IndexType = config.IndexType;
            // Masks are deep-cloned here, unlike in the camera constructor.
            Masks = config.Masks.CloneAllItems();
        }


        public override Object Clone()
        {
            return new MotionCameraModule(this);
        }

        public override Boolean Equals(Object obj)
        {
            var module = obj as MotionCameraModule;
            // The as cast turns null and other types into false before base.Equals is called.
            return module != null &&
                   base.Equals(module) &&
                   Type == module.Type && Sensitivity == module.Sensitivity && SampleFrequency == module.SampleFrequency && MinObjectWidth == module.MinObjectWidth && MinObjectHeight == module.MinObjectHeight && IndexType == module.IndexType
                   && Masks.AreItemsEqual(module.Masks);
        }

        public override Int32 GetHashCode()
        {
            return ID.GetHashCode();
        }

        /// <summary>
        /// Reports whether rectangles should be written; it checks only the flag, not Type or
        /// IsIndexable.
        /// </summary>
        public Boolean GetMotionWriteRects()
        {
            return IndexType.IsSet(MotionIndexType.WriteRects);
        }

        /// <summary>
        /// Reports whether hashes should be written, from the WriteHashes flag alone.
        /// </summary>
        public Boolean GetMotionWriteHashes()
        {
            return IndexType.IsSet(MotionIndexType.WriteHashes);
        }

        /// <summary>
        /// The return type is nullable, but this module always reports Motion.
        /// </summary>
        public override CameraEventType? GetEventType()
        {
            return CameraEventType.Motion;
        }

        public override String GetModuleName()
        {
            return ModuleName;
        }
    }
}
