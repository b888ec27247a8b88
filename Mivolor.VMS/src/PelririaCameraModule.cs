/*
 * Camera module for the Pelriria detector, with a fixed module ID and event type. On top of the
 * base auto-alarm settings it stores a detector identity, a flag for focusing on alerts, and the
 * pan, tilt and zoom values for that focus. It reports itself as neither server analytics nor
 * indexable, so the collection's analytics and indexing checks never count it.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PelririaCameraModule : CameraModule
    {
        /// <summary>
        /// Every instance shares this ID, so Set in the module collection replaces any Pelriria
        /// module already present.
        /// </summary>
        public static readonly Guid ModuleID = new Guid("{74AB7E5B-44DA-453E-A86D-774A521EB606}");

        public static string ModuleName => Properties.Resources.PelririaCameraModule_ModuleName;

        public override Guid ID => ModuleID;

        public override bool IsServerAnalytics => false;

        public override bool IsIndexable => false;

        /// <summary>
        /// An empty DetectorIdentity means no identity is required.
        /// </summary>
        public bool IsIdentityRequired => !string.IsNullOrEmpty(DetectorIdentity);

        private string _detectorIdentity = string.Empty;
        public string DetectorIdentity
        {
            get { return _detectorIdentity; }
            set { _detectorIdentity = value ?? string.Empty; }
        }

        public bool FocusOnAlerts { get; set; }

        public int AlertPan { get; set; }

        public int AlertTilt { get; set; }

        public int AlertZoom { get; set; }

        public PelririaCameraModule()
        {
        }

        public PelririaCameraModule(PelririaCameraModule config) : base(config)
        {
            DetectorIdentity = config.DetectorIdentity;
            FocusOnAlerts = config.FocusOnAlerts;
            AlertPan = config.AlertPan;
            AlertTilt = config.AlertTilt;
            AlertZoom = config.AlertZoom;
        }

        public override object Clone() => new PelririaCameraModule(this);

        /// <summary>
        /// Base equality covers ID and the auto-alarm settings; the remaining checks cover this
        /// module's own settings.
        /// </summary>
        public override bool Equals(object obj)
        {
            PelririaCameraModule pelriria = obj as PelririaCameraModule;
            return
                pelriria != null
                && base.Equals(pelriria)
                && DetectorIdentity == pelriria.DetectorIdentity
                && FocusOnAlerts == pelriria.FocusOnAlerts
                && AlertPan == pelriria.AlertPan
                && AlertTilt == pelriria.AlertTilt
                && AlertZoom == pelriria.AlertZoom;
        }

        /// <summary>
        /// Matches the base hash, so equal modules hash alike.
        /// </summary>
        public override int GetHashCode() => ID.GetHashCode();

        public override string GetModuleName() => ModuleName;

        public override CameraEventType? GetEventType() => CameraEventType.PelririaDetector;
    }
}
