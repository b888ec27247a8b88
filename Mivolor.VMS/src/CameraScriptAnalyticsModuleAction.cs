using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Describes a camera script action that starts/stops/restarts
    /// an <see cref="ICameraDetectorModule"/>.
    /// </summary>
    [Serializable]
    public class CameraScriptAnalyticsModuleAction : CameraScriptAction
    {
        #region Прочти меня

        // Если нужно добавить к `CameraScriptAnalyticsModuleAction` новое поле, скопируйте
        // соответствующий код методов `Equals`, конструктора копирования и метода `Clone`,
        // изменив его в соответствии с добавляемым полем.

        #endregion

        private List<Guid> _cameraIds = new List<Guid>();
        /// <summary>
        /// Defaults to the first enum value until it is set.
        /// </summary>
        private AnalyticsModuleOperation _operation;
        private Guid _moduleId = Guid.Empty;


        /// <summary>
        /// Gets the action's type (same as <see cref="CameraScriptAction.Type"/> but covariant return type).
        /// See <see cref="CameraScriptAction.Type"/> for more information.
        /// </summary>
        public override CameraScriptActionType Type
        {
            get { return CameraScriptActionType.SetAnalyticsModuleState; }
        }

        /// <summary>
        /// Gets or sets camera ids for which this action shoud be executed.
        /// </summary>
        public List<Guid> CameraIds
        {
            get { return _cameraIds; }
            set { _cameraIds = value ?? new List<Guid>(); }
        }

        /// <summary>
        /// Gets or sets a value, indicating what the action must do
        /// with analytics module.
        /// </summary>
        public AnalyticsModuleOperation Operation
        {
            get { return _operation; }
            set { _operation = value; }
        }

        /// <summary>
        /// If <c>true</c>, module initialized by this action will be applyed only to
        /// camera which event started this script, despite the fact that
        /// camera ids may be specified.
        /// </summary>
        public bool CurrentCameraOnly { get; set; }

        /// <summary>
        /// Gets or sets specified analytics module ID.
        /// </summary>
        public Guid ModuleID
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraScriptAnalyticsModuleAction"/> class.
        /// </summary>
        public CameraScriptAnalyticsModuleAction()
        {
            // New actions apply by default only to the camera that started the script.
            CurrentCameraOnly = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraScriptAnalyticsModuleAction"/> class
        /// by cloning the specified <paramref name="action"/>.
        /// Used in `Clone` method.
        /// </summary>
        /// <param name="action">
        /// An action to clone.
        /// </param>
        protected CameraScriptAnalyticsModuleAction(CameraScriptAnalyticsModuleAction action)
            : base(action)
        {
            // The camera list is copied so a clone can be edited on its own.
            CameraIds = action.CameraIds.CreateItemsCopy();
            CurrentCameraOnly = action.CurrentCameraOnly;
            ModuleID = action.ModuleID;
            Operation = action.Operation;
        }


        /// <summary>
        /// All child classes must overload this method by covariant one (or simply `new`)
        /// to create a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            return new CameraScriptAnalyticsModuleAction(this);
        }

        /// <summary>
        /// `true` if the specified object is equal to this instance; otherwise, `false`.
        /// <para>
        /// Two instances of this class are considered to be equal when all public proprties are equal.
        /// </para>
        /// </summary>
        public override bool Equals(object obj)
        {
            // The check in the base class is assumed to guarantee the same runtime type before the
            // cast below.
            if (!base.Equals(obj))
                return false;

            var otherAction = (CameraScriptAnalyticsModuleAction) obj;

            return CameraIds.AreItemsEqual(otherAction.CameraIds) &&
                   CurrentCameraOnly == otherAction.CurrentCameraOnly &&
                   ModuleID == otherAction.ModuleID &&
                   Operation == otherAction.Operation;
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Uses only the hash from the base class, so actions that are equal by the fields here
            // still hash the same.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a copy of this action.
        /// </summary>
        /// <param name="variables"></param>
        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            // Script variables are ignored; the action only needs a separate copy.
            return (CameraScriptAnalyticsModuleAction)this.Clone();
        }

        public override string GetUserParamsDescription()
        {
            // An unknown ModuleID shows as "?" in the description.
            var module = GetSupportedModules().Find(m => m.Item1 == ModuleID);

            return string.Format("{0}: {1}",
                Operation.ToUserString(),
                module?.Item2 ?? "?");
        }

        public static List<Tuple<Guid, string>> GetSupportedModules()
        {
            var list = new List<Tuple<Guid, string>>()
            {
                new Tuple<Guid, string>(NNCameraModule.ModuleID, NNCameraModule.ModuleName),

                new Tuple<Guid, string>(FRCameraModule.ModuleID, FRCameraModule.ModuleName),
                new Tuple<Guid, string>(LPRCameraModule.ModuleID, LPRCameraModule.ModuleName),
                new Tuple<Guid, string>(QueueCameraModule.ModuleID, QueueCameraModule.ModuleName),
                new Tuple<Guid, string>(TrackCameraModule.ModuleID, TrackCameraModule.ModuleName),
                new Tuple<Guid, string>(CounterCameraModule.ModuleID, CounterCameraModule.ModuleName),

                new Tuple<Guid, string>(NNCounterCameraModule.ModuleID, NNCounterCameraModule.ModuleName),
                new Tuple<Guid, string>(NNFireSmokeCameraModule.ModuleID, NNFireSmokeCameraModule.ModuleName),
                new Tuple<Guid, string>(NNStaffControlCameraModule.ModuleID, NNStaffControlCameraModule.ModuleName),

                new Tuple<Guid, string>(PPECameraModule.ModuleID, PPECameraModule.ModuleName),
                new Tuple<Guid, string>(PPEDangerAreaCameraModule.ModuleID, PPEDangerAreaCameraModule.ModuleName),
                new Tuple<Guid, string>(PPEStaffControlCameraModule.ModuleID, PPEStaffControlCameraModule.ModuleName),
                new Tuple<Guid, string>(PPEWeaponCameraModule.ModuleID, PPEWeaponCameraModule.ModuleName),
                new Tuple<Guid, string>(PPEPhoneCameraModule.ModuleID, PPEPhoneCameraModule.ModuleName),
                new Tuple<Guid, string>(PPEFireSmokeCameraModule.ModuleID, PPEFireSmokeCameraModule.ModuleName),
                new Tuple<Guid, string>(PPECounterCameraModule.ModuleID, PPECounterCameraModule.ModuleName),
                new Tuple<Guid, string>(PPEPackageCameraModule.ModuleID, PPEPackageCameraModule.ModuleName),
                new Tuple<Guid, string>(PPEPeopleActionCameraModule.ModuleID, PPEPeopleActionCameraModule.ModuleName),

                new Tuple<Guid, string>(BarCodeCameraModule.ModuleID, BarCodeCameraModule.ModuleName),
                new Tuple<Guid, string>(HeatmapCameraModule.ModuleID, HeatmapCameraModule.ModuleName),
                new Tuple<Guid, string>(SabotageCameraModule.ModuleID, SabotageCameraModule.ModuleName),
                new Tuple<Guid, string>(SmokeCameraModule.ModuleID, SmokeCameraModule.ModuleName),
                new Tuple<Guid, string>(FaceCameraModule.ModuleID, FaceCameraModule.ModuleName),
                new Tuple<Guid, string>(PackageCameraModule.ModuleID, PackageCameraModule.ModuleName),
                new Tuple<Guid, string>(FireCameraModule.ModuleID, FireCameraModule.ModuleName)
            };

            // Sorted by display name with the current culture, so the order can change with the UI
            // language.
            list.Sort((x, y) => x.Item2.CompareTo(y.Item2)); // alphabetical

            return list;
        }
    }
}
