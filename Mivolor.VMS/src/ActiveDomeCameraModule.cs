/*
 * Holds the serializable settings of a server-side camera analytics module: a switch time, a scale
 * value, a list of mappings, an optional preset for when there is no activity, and a pause after
 * manual control. Setters clamp or normalize their input, and the copy constructor passes every
 * value through them and clones the mappings; Clone relies on that constructor. Equals compares
 * the base settings and all six of this class's own settings, while GetHashCode uses the fixed
 * module ID, so every instance hashes alike. After deserialization, a missing mapping list and a
 * zero pause are reset to their defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    [Serializable]
    public class ActiveDomeCameraModule : CameraModule
    {
        /// <summary>
        /// The same identifier for every instance; ID returns it and GetHashCode hashes it.
        /// </summary>
        public static readonly Guid ModuleID = new Guid("{9D745790-2B9E-43D0-BA4D-780DD112B64B}");
        public static readonly Version MinimumVersion = new Version(1, 9, 5, 412);

        /// <summary>
        /// Used by the field initializer, and restored by OnDeserialized when a stored pause is 0.
        /// </summary>
        private const int PAUSE_AFTER_MANUAL_SEC_DEFAULT = 30;

        public static string ModuleName
        {
            get
            {
                return Resources.ActiveDomeCameraModule_ModuleName;
            }
        }

        public override Guid ID
        {
            get
            {
                return ModuleID;
            }
        }

        public override bool IsServerAnalytics
        {
            get
            {
                return true;
            }
        }

        public override bool IsIndexable
        {
            get
            {
                return false;
            }
        }

        public int SwitchTimeMs
        {
            get
            {
                return _switchTimeMs;
            }
            set
            {
                // 200 to 60000 ms; for example, 100 becomes 200.
                _switchTimeMs = value.LimitToRange(200, 60000);
            }
        }

        public float ScaleBasis
        {
            get
            {
                return _scaleFactor;
            }
            set
            {
                // The backing field keeps the name _scaleFactor, and the value is clamped to
                // 0..100.
                _scaleFactor = value.LimitToRange(0, 100);
            }
        }

        public List<ActiveDomeMapping> Mappings
        {
            get
            {
                return _mappings;
            }
            set
            {
                // Null becomes an empty list, so Equals and the copy constructor can read Mappings
                // without a null check.
                _mappings = value ?? new List<ActiveDomeMapping>();
            }
        }

        public int? NoActivityPresetNum
        {
            get
            {
                return _noActivityPresetNum;
            }
            set
            {
                // A negative preset number is stored as null, meaning no preset; 0 is kept.
                _noActivityPresetNum = (value == null || value.Value >= 0) ? value : null;
            }
        }

        public bool EnablePauseAfterManual
        {
            get
            {
                return _enablePauseAfterManual;
            }
            set
            {
                _enablePauseAfterManual = value;
            }
        }

        public int PauseAfterManualSec
        {
            get
            {
                return _pauseAfterManualSec;
            }
            set
            {
                // 5 to 300 seconds.
                _pauseAfterManualSec = value.LimitToRange(5, 300);
            }
        }

        /// <summary>
        /// Field initializers bypass the setters, so these defaults are the starting values: a 3000
        /// ms switch time, a scale of 0, no preset, the pause turned off, and a 30-second pause.
        /// </summary>
        private int _switchTimeMs = 3000;
        private List<ActiveDomeMapping> _mappings = new List<ActiveDomeMapping>();
        private float _scaleFactor;
        private int? _noActivityPresetNum;
        private bool _enablePauseAfterManual;
        private int _pauseAfterManualSec = PAUSE_AFTER_MANUAL_SEC_DEFAULT;

        public ActiveDomeCameraModule()
        {
        }

        public ActiveDomeCameraModule(ActiveDomeCameraModule config) : base(config)
        {
            // The source values are already in range, so passing them through the setters again
            // leaves them unchanged.
            SwitchTimeMs = config.SwitchTimeMs;
            // Mappings are cloned so that edits to the copy leave the source unchanged.
            Mappings = config.Mappings.CloneAllItems();
            ScaleBasis = config.ScaleBasis;
            // A null preset stays null, and a stored non-negative number is kept as it is.
            NoActivityPresetNum = config.NoActivityPresetNum;
            EnablePauseAfterManual = config.EnablePauseAfterManual;
            PauseAfterManualSec = config.PauseAfterManualSec;
        }

        public override object Clone()
        {
            return new ActiveDomeCameraModule(this);
        }

        public override bool Equals(object obj)
        {
            ActiveDomeCameraModule cfg = obj as ActiveDomeCameraModule;

            // "as" gives null for null or for another type, so Equals returns false in those
            // cases. Mappings are compared item by item, and the float ScaleBasis is compared
            // exactly with ==.
            return cfg != null
                   && base.Equals(cfg)
                   && SwitchTimeMs == cfg.SwitchTimeMs
                   && Mappings.AreItemsEqual(cfg.Mappings)
                   && ScaleBasis == cfg.ScaleBasis
                   && NoActivityPresetNum == cfg.NoActivityPresetNum
                   && EnablePauseAfterManual == cfg.EnablePauseAfterManual
                   && PauseAfterManualSec == cfg.PauseAfterManualSec;
        }

        public override int GetHashCode()
        {
            // Every instance shares this hash, so equal objects always hash equal, even after
            // their settings change.
            return ID.GetHashCode();
        }

        /// <summary>
        /// Returns null because this module raises no camera event type of its own.
        /// </summary>
        public override CameraEventType? GetEventType()
        {
            return null;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Field initializers do not run during deserialization, so a mapping list missing from
            // the stored data would otherwise stay null.
            if (_mappings == null)
            {
                _mappings = new List<ActiveDomeMapping>();
            }
            // Data saved without this field deserializes as 0, which is below the setter's minimum
            // of 5, so the default of 30 is restored.
            if (_pauseAfterManualSec == 0)
            {
                _pauseAfterManualSec = PAUSE_AFTER_MANUAL_SEC_DEFAULT;
            }
        }
    }
}
