using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Camera script for script engine.
    /// CameraIds list of cameras, which will be processed by given type of script.
    /// TimeTable of time rules, which can be used by given type of script.
    /// Actions collection is script body.
    /// </summary>
    [Serializable]
    public class CameraScript : NamedObject, IHosted
    {
        # region Properties

        private string _description = string.Empty;
        private List<Guid> _cameraIds = new List<Guid>();
        private List<CameraScriptTime> _timeTable = new List<CameraScriptTime>();
        private List<CameraScriptAction> _actions = new List<CameraScriptAction>();

        /// <summary>
        /// Gets or sets host ID.
        /// </summary>
        public Guid HostID { get; set; }

        /// <summary>
        /// Gets or sets script description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            // Longer values are cut to 1024 characters by Kernel.CutString, so a stored
            // description never exceeds that length.
            set { _description = Kernel.CutString(value, 1024); }
        }

        /// <summary>
        /// Gets or sets the type of script.
        /// </summary>
        public CameraEventType Type { get; set; }

        /// <summary>
        /// Gets or sets the value that indicates whether camera scrip is applied to all existing cameras.
        /// </summary>
        public bool IsForAllCameras { get; set; }

        /// <summary>
        /// Gets or sets the collection of cameras id which are tracked by a camera script.
        /// </summary>
        public List<Guid> CameraIds
        {
            get { return _cameraIds; }
            // Null is replaced by an empty list, so callers can enumerate CameraIds without a null
            // check.
            set { _cameraIds = value ?? new List<Guid>(); }
        }

        /// <summary>
        /// Gets or sets the collection of time rules.
        /// </summary>
        public List<CameraScriptTime> TimeTable
        {
            get { return _timeTable; }
            set { _timeTable = value ?? new List<CameraScriptTime>(); }
        }

        /// <summary>
        /// Gets or sets the collection of actions.
        /// </summary>
        public List<CameraScriptAction> Actions
        {
            get { return _actions; }
            set { _actions = value ?? new List<CameraScriptAction>(); }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether the camera script is disabled.
        /// </summary>
        public bool Disabled { get; set; }

        /// <summary>
        /// Gets or sets the camera script params.
        /// </summary>
        public CameraScriptParams Params { get; set; }

        # endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraScript"/> class.
        /// </summary>
        public CameraScript()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraScript"/> class.
        /// </summary>
        /// <param name="script">The script.</param>
        protected CameraScript(CameraScript script)
            : base(script)
        {
            // The copy shares no lists with the source: Params is cloned, CameraIds is copied and
            // TimeTable and Actions are cloned item by item, so editing the copy leaves the
            // original unchanged.
            HostID = script.HostID;
            Description = script.Description;
            Type = script.Type;
            IsForAllCameras = script.IsForAllCameras;
            Disabled = script.Disabled;
            Params = script.Params != null ? (CameraScriptParams)script.Params.Clone() : null;
            CameraIds = new List<Guid>(script.CameraIds);
            TimeTable = script.TimeTable.CloneAllItems();
            Actions = script.Actions.CloneAllItems();
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            // The cast relies on base.Equals having already rejected null and objects of another
            // type.
            var item = (CameraScript)obj;
            return HostID == item.HostID
                   && Description == item.Description
                   && Type == item.Type
                   && IsForAllCameras == item.IsForAllCameras
                   && Disabled == item.Disabled
                   && Equals(Params, item.Params)
                   && TimeTable.AreItemsEqual(item.TimeTable)
                   && CameraIds.AreItemsEqual(item.CameraIds)
                   && Actions.AreItemsEqual(item.Actions);
        }

        public override int GetHashCode()
        {
            // The hash uses only ID, so two scripts that are equal must share an ID; changing
            // fields other than ID never changes the hash.
            return ID.GetHashCode();
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public override object Clone()
        {
            return new CameraScript(this);
        }

        /// <summary>
        /// Checks, that a given camera event matches to 'trigger' of this script.
        /// </summary>
        /// <param name="cameraEvent">An event in processing.</param>
        /// <param name="advancedData">List of event`s advanced data</param>
        /// <returns>True, if the event matches to the trigger.</returns>
        public bool Matches(CameraEvent cameraEvent, List<object> advancedData)
        {
            if (cameraEvent == null)
            {
                throw new ArgumentNullException();
            }

            // The checks run in order: event type, then camera membership, then Params, then the
            // time table. Any one that fails makes the result false.
            if (Type == cameraEvent.Type)
            {
                if (IsForAllCameras || CameraIds.Contains(cameraEvent.CameraID))
                {
                    // A null Params puts no limit on event info, so only the camera and the time
                    // table are checked.
                    if (Params != null && !Params.CheckEventInfo(cameraEvent.Info, advancedData))
                    {
                        return false;
                    }

                    // The time table gets the last word; whether an empty TimeTable matches
                    // depends on CameraScriptTime.Matches.
                    return CameraScriptTime.Matches(TimeTable, cameraEvent.Time);
                }
            }

            return false;
        }
    }
}
