/*
 * Abstract base for per-camera modules. Subclasses supply the identity, the analytics and indexing
 * flags, the event type and the display name. The base keeps the auto-alarm settings that every
 * module shares and copies them in its copy constructor. Equality compares ID plus both auto-alarm
 * settings, while the hash uses ID alone, so equal modules always hash alike.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public abstract class CameraModule : IObject, ICloneable
    {
        /// <summary>
        /// Repeat interval in seconds that GetEventRepeatSec returns whenever AutoAlarm is off.
        /// </summary>
        public const int NoAutoAlarmEventRepeatSec = 5;

        public abstract Guid ID { get; }
        public abstract bool IsServerAnalytics { get; }
        public abstract bool IsIndexable { get; }

        public bool AutoAlarm { get; set; }

        private int _autoAlarmSeconds = 0;
        public int AutoAlarmSeconds
        {
            get { return _autoAlarmSeconds; }
            // Negative input is stored as 0, so setting -3 leaves 0.
            set { _autoAlarmSeconds = (value >= 0) ? value : 0; }
        }

        public virtual bool InternalAutoAlarmHandling => false;

        protected CameraModule()
        {
        }

        /// <summary>
        /// Subclass copy constructors chain here so the shared auto-alarm settings reach every
        /// clone.
        /// </summary>
        protected CameraModule(CameraModule module)
        {
            if (module == null)
                throw new ArgumentNullException();
            AutoAlarm = module.AutoAlarm;
            AutoAlarmSeconds = module.AutoAlarmSeconds;
        }

        public abstract object Clone();

        public override bool Equals(object obj)
        {
            CameraModule module = obj as CameraModule;
            return
                module != null
                && ID == module.ID
                && AutoAlarm == module.AutoAlarm
                && AutoAlarmSeconds == module.AutoAlarmSeconds;
        }

        public override int GetHashCode() => ID.GetHashCode();

        public abstract CameraEventType? GetEventType();

        public virtual CameraAlarmLevel GetAlarmLevel(CameraEventInfo info) => CameraAlarmLevel.Alarm;

        public abstract string GetModuleName();

        /// <summary>
        /// Example: with AutoAlarm on and AutoAlarmSeconds 30 this gives 30; with AutoAlarm off it
        /// gives 5 whatever AutoAlarmSeconds holds.
        /// </summary>
        public int GetEventRepeatSec() => (AutoAlarm) ? AutoAlarmSeconds : NoAutoAlarmEventRepeatSec;
    }
}
