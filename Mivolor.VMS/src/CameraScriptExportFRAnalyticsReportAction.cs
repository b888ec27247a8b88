/*
 * Describes a script action that exports a report of a chosen FR analytics report type for
 * selected cameras over a period to a file, grouped by a time unit, with flags to summarize
 * cameras and to hide intervals. An empty camera list stands for all cameras. Cloning copies the
 * camera list through CreateItemsCopy and the rest by value; Prepare substitutes script variables
 * into the clone's file name only, leaving this instance as the reusable template.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptExportFRAnalyticsReportAction : CameraScriptAction
    {
        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.ExportFRAnalyticsReport; } }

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
                // Null becomes a new empty list, which then reads as all cameras.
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

        // ReportType --------------------
        public FRAnalyticsReportType ReportType { get; set; }


        public CameraScriptExportFRAnalyticsReportAction()
            : base()
        {
        }


        protected CameraScriptExportFRAnalyticsReportAction(CameraScriptExportFRAnalyticsReportAction action)
            : base(action)
        {
            // The camera list goes through CreateItemsCopy instead of being assigned by reference
            // from the source action.
            CameraIds = action.CameraIds.CreateItemsCopy();
            FileName = action.FileName;
            Period = action.Period;
            TimeUnit = action.TimeUnit;
            SummarizeCameras = action.SummarizeCameras;
            HideIntervals = action.HideIntervals;
            ReportType = action.ReportType;
        }


        public override object Clone()
        {
            return new CameraScriptExportFRAnalyticsReportAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptExportFRAnalyticsReportAction action = (CameraScriptExportFRAnalyticsReportAction)obj;
            // Reached only after base.Equals returns true; ReportType is compared along with the
            // counter-style settings, and the camera lists through AreItemsEqual.
            return CameraIds.AreItemsEqual(action.CameraIds) && FileName == action.FileName && Period == action.Period && TimeUnit == action.TimeUnit && SummarizeCameras == action.SummarizeCameras && HideIntervals == action.HideIntervals && ReportType == action.ReportType;
        }


        public override int GetHashCode()
        {
            // Only the base hash is used, so actions that differ only in these settings share a
            // hash code.
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            CameraScriptExportFRAnalyticsReportAction action = (CameraScriptExportFRAnalyticsReportAction)Clone();
            // Only the file name takes script variables; the report type and the other settings
            // are used as configured.
            action.FileName = ReplaceVariablesWithValues(action.FileName, variables);
            return (action);
        }


        public override String GetUserParamsDescription()
        {
            // The description is only the file name template, without the report type.
            return (FileName);
        }


        private List<Guid> _cameraIds = new List<Guid>();
        private String _fileName = String.Empty;
    }
}
