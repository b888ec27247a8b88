/*
 * Describes a script action that exports an LPR report for selected cameras over a period to a
 * file; an empty camera list stands for all cameras. Cloning passes the camera list through
 * CreateItemsCopy and copies the period and file name. Prepare replaces script variables in the
 * clone's file name, and equality adds the camera list, file name and period to the base
 * comparison.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptExportLPRReportAction : CameraScriptAction
    {
        private List<Guid> _cameraIds = new List<Guid>();
        private String _fileName = String.Empty;

        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.ExportLPRReport; } }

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
                // Null is stored as empty, so FileName is never null when variables are
                // substituted.
                _fileName = value??String.Empty;
            }
        }


        public CameraScriptExportLPRReportAction()
            : base()
        {
        }


        protected CameraScriptExportLPRReportAction(CameraScriptExportLPRReportAction action)
            : base(action)
        {
            // The list goes through CreateItemsCopy instead of being assigned by reference from
            // the source action.
            CameraIds = action.CameraIds.CreateItemsCopy();
            FileName = action.FileName;
            Period = action.Period;
        }


        public override object Clone()
        {
            return new CameraScriptExportLPRReportAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptExportLPRReportAction action = (CameraScriptExportLPRReportAction)obj;
            // Reached only after base.Equals returns true; the camera lists are compared with
            // AreItemsEqual.
            return CameraIds.AreItemsEqual(action.CameraIds) && FileName == action.FileName && Period == action.Period;
        }


        public override int GetHashCode()
        {
            // Only the base hash is used, so actions that differ only in cameras, period or file
            // name share a hash code.
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            CameraScriptExportLPRReportAction action = (CameraScriptExportLPRReportAction)Clone();
            // Only the file name is templated; the camera list and period are used as configured.
            action.FileName = ReplaceVariablesWithValues(action.FileName, variables);
            return (action);
        }


        public override String GetUserParamsDescription()
        {
            // The description is only the file name template.
            return (FileName);
        }
    }
}
