/*
 * Describes a script action that exports a counter report for chosen cameras over a period to a
 * file, grouped by a time unit, with flags to summarize cameras and to hide intervals. An empty
 * camera list stands for all cameras. The copy constructor passes the camera list through
 * CreateItemsCopy and copies the other settings by value; Prepare then replaces script variables
 * in the clone's file name only.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptExportCounterReportAction : CameraScriptAction
    {
        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.ExportCounterReport; } }

        // IsForAllCameras --------------------
        public bool IsForAllCameras { get { return CameraIds.Count==0; } }
        
        // Cameras --------------------
        public List<Guid> CameraIds
        {
            get
            {
                return _cameraIds;
            }
            set
            {
                // Null is stored as a new empty list, which then reads as all cameras.
                _cameraIds = value??new List<Guid>();
            }
        }

        // Period --------------------
        public ReportExportPeriod Period { get; set; }

        // FileName --------------------
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                // Null is stored as empty, so FileName is never null when Prepare substitutes
                // variables into it.
                _fileName = value??String.Empty;
            }
        }

        // TimeUnit --------------------
        public TimeUnit TimeUnit
        {
            get;
            set;
        }

        public bool SummarizeCameras
        {
            get;
            set;
        }

        public bool HideIntervals
        {
            get;
            set;
        }


        public CameraScriptExportCounterReportAction()
            : base()
        {
        }


        protected CameraScriptExportCounterReportAction(CameraScriptExportCounterReportAction action)
            : base(action)
        {
            CameraIds = action.CameraIds.CreateItemsCopy();
            FileName = action.FileName;
            Period = action.Period;
            TimeUnit = action.TimeUnit;
            SummarizeCameras = action.SummarizeCameras;
            HideIntervals = action.HideIntervals;
        }


        public override object Clone()
        {
            return new CameraScriptExportCounterReportAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptExportCounterReportAction action = (CameraScriptExportCounterReportAction)obj;
            // Reached only after base.Equals returns true; the camera lists are compared with
            // AreItemsEqual, the other settings directly.
            return CameraIds.AreItemsEqual(action.CameraIds) && FileName == action.FileName && Period == action.Period && TimeUnit == action.TimeUnit && SummarizeCameras == action.SummarizeCameras && HideIntervals == action.HideIntervals;
        }


        public override int GetHashCode()
        {
            // Only the base hash is used, so actions that differ only in these report settings
            // share a hash code.
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            CameraScriptExportCounterReportAction action = (CameraScriptExportCounterReportAction)Clone();
            // Only the file name is templated; the camera list, period, time unit and flags are
            // used as configured.
            action.FileName = ReplaceVariablesWithValues(action.FileName, variables);
            return (action);
        }


        public override String GetUserParamsDescription()
        {
            // The description is only the file name template.
            return (FileName);
        }


        private List<Guid> _cameraIds = new List<Guid>();
        private String _fileName = String.Empty;
    }
}
