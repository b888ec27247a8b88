/*
 * Describes a script action that exports an alarm report to a file, filtered by cameras, event
 * types and alarm levels over a report period, optionally with images of a given width. Each
 * filter list follows one rule: an empty list means no filtering on that axis, which
 * IsForAllCameras and the All properties report. The copy constructor passes each list through
 * CreateItemsCopy instead of assigning the source's list. Prepare substitutes script variables
 * only into FileName, on a clone.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptExportAlarmReportAction : CameraScriptAction
    {
        private List<Guid> _cameraIds = new List<Guid>();
        private String _fileName = String.Empty;
        /// <summary>
        /// Default image width is 320; later assignments go through the setter, which limits them
        /// with LimitToRange(96, 1920).
        /// </summary>
        private Int32 _imageWidth = 320;
        private List<CameraEventType> _types = new List<CameraEventType>();
        private List<CameraAlarmLevel> _levels = new List<CameraAlarmLevel>();

        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.ExportAlarmReport; } }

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
                // Null is replaced by a new empty list, so assigning null means all cameras, not
                // an error.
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
                _fileName = value??String.Empty;
            }
        }

        // ExportImage --------------------
        public bool ExportImage { get; set; }

        // ImageWidth --------------------
        public Int32 ImageWidth
        {
            get
            {
                return (_imageWidth);
            }
            set
            {
                // The field default of 320 is assigned directly and does not pass through this
                // setter.
                _imageWidth = value.LimitToRange(96, 1920);
            }
        }


        public List<CameraEventType> Types
        {
            get
            {
                return _types;
            }
            set
            {
                _types = value??new List<CameraEventType>();
            }
        }

        public List<CameraAlarmLevel> Levels 
        {
            get
            {
                return _levels;
            }
            set
            {
                _levels = value??new List<CameraAlarmLevel>();
            }
        }

        /// <summary>
        /// An empty list means all; for example, Levels = null stores an empty list, so AllLevels
        /// then returns true.
        /// </summary>
        public Boolean AllCameras
        {
            get
            {
                return CameraIds.Count == 0;
            }
        }
        
        public Boolean AllTypes
        {
            get
            {
                return Types.Count == 0;
            }
        }
        
        public Boolean AllLevels
        {
            get
            {
                return Levels.Count == 0;
            }
        }


        public CameraScriptExportAlarmReportAction()
            : base()
        {
        }


        protected CameraScriptExportAlarmReportAction(CameraScriptExportAlarmReportAction action)
            : base(action)
        {
            // Each list goes through CreateItemsCopy instead of being assigned by reference from
            // the source action.
            CameraIds = action.CameraIds.CreateItemsCopy();
            FileName = action.FileName;
            Period = action.Period;
            ExportImage = action.ExportImage;
            ImageWidth = action.ImageWidth;
            Types = action.Types.CreateItemsCopy();
            Levels = action.Levels.CreateItemsCopy();
        }


        public override object Clone()
        {
            return new CameraScriptExportAlarmReportAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptExportAlarmReportAction action = (CameraScriptExportAlarmReportAction)obj;
            // Reached only after base.Equals returns true; list filters are compared with
            // AreItemsEqual, the scalar settings directly.
            return CameraIds.AreItemsEqual(action.CameraIds) && FileName == action.FileName && Period == action.Period && ExportImage == action.ExportImage && ImageWidth == action.ImageWidth && Types.AreItemsEqual(action.Types) && Levels.AreItemsEqual(action.Levels);
        }


        public override int GetHashCode()
        {
            // Only the base hash is used, so actions that differ only in their filters or file
            // name share a hash code.
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            CameraScriptExportAlarmReportAction action = (CameraScriptExportAlarmReportAction)Clone();
            // Only FileName takes script variables; the camera, type and level filters are used as
            // configured.
            action.FileName = ReplaceVariablesWithValues(action.FileName, variables);
            return (action);
        }


        public override String GetUserParamsDescription()
        {
            // The description shows only the file name template, not the filters or the period.
            return (FileName);
        }
    }
}
