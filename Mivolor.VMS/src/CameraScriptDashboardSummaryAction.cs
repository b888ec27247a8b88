/*
 * Describes a script action that produces a dashboard summary for a named object over a report
 * period, with optional day start and end times. Prepare returns a clone in which only ObjectName
 * has had script variables substituted; Period and both times are copied as they are. Equality
 * covers all four settings on top of the base comparison, while the hash comes from the base
 * alone.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptDashboardSummaryAction : CameraScriptAction
    {
        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.DashboardSummary; } }

        // ObjectName --------------------
        public String ObjectName
        {
            get
            {
                return _objectName;
            }
            set
            {
                // Null becomes an empty string, so ObjectName is never null after assignment.
                _objectName = value??String.Empty;
            }
        }

        // Period --------------------
        public ReportExportPeriod Period { get; set; }

        // Dashboard day start and day end times --------------------
        public TimeSpan? DayStartTime { get; set; }
        /// <summary>
        /// Null means no time is set; in Equals two nulls compare equal, and null never equals a
        /// set value.
        /// </summary>
        public TimeSpan? DayEndTime { get; set; }


        public CameraScriptDashboardSummaryAction()
            : base()
        {
        }


        protected CameraScriptDashboardSummaryAction(CameraScriptDashboardSummaryAction action)
            : base(action)
        {
            ObjectName = action.ObjectName;
            Period = action.Period;
            DayStartTime = action.DayStartTime;
            DayEndTime = action.DayEndTime;
        }


        public override object Clone()
        {
            return new CameraScriptDashboardSummaryAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptDashboardSummaryAction action = (CameraScriptDashboardSummaryAction)obj;
            // Reached only after base.Equals returns true; the cast throws InvalidCastException
            // for any other action type.
            return ObjectName == action.ObjectName && Period == action.Period && DayStartTime == action.DayStartTime && DayEndTime == action.DayEndTime;
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(System.Collections.Generic.List<CameraScriptVariableValue> variables)
        {
            CameraScriptDashboardSummaryAction action = (CameraScriptDashboardSummaryAction)Clone();
            // The clone is changed, not this instance, so the template name with its variables
            // survives for the next run.
            action.ObjectName = ReplaceVariablesWithValues(action.ObjectName, variables);
            return (action);
        }


        public override String GetUserParamsDescription()
        {
            // Period is rendered through its own ToUserString; the day start and end times do not
            // appear in the description.
            return (String.Format("{0} {1}", ObjectName, Period.ToUserString()));
        }


        private String _objectName = String.Empty;
    }
}
