/*
 * Carries the filters for a server health report: a time window, host IDs and three nullable
 * flags. An empty host list means all hosts. The setter turns null into an empty list, so AllHosts
 * is true both when no IDs are given and after null is assigned. Clone goes through the protected
 * copy constructor, which copies the host list through CreateItemsCopy.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
	public class ServerHealthReportParams
	{
		public DateTime TimeFrom { get; set; }

		public DateTime TimeTo { get; set; }

		public List<Guid> HostIDs
		{
			get { return _hostIds; }

            set { _hostIds = value ?? new List<Guid> (); }
		}

		public bool? IsAvailable { get; set; }

		public bool? IsArchiveOk { get; set; }

		public bool? HasCameraErrors { get; set; }


		public bool AllHosts
		{
			// Derived each time from the current list, so adding an ID later switches this to
			// false without further steps.
			get { return HostIDs.Count == 0; }
		}


        private List<Guid> _hostIds = new List<Guid> ();

        public ServerHealthReportParams () {
        }

        protected ServerHealthReportParams (ServerHealthReportParams reportParams)
        {
            Kernel.ThrowIfNull (reportParams);

            TimeFrom = reportParams.TimeFrom;
            TimeTo = reportParams.TimeTo;
            HostIDs = CollectionExtensions.CreateItemsCopy (reportParams.HostIDs);
            IsAvailable = reportParams.IsAvailable;
            IsArchiveOk = reportParams.IsArchiveOk;
            HasCameraErrors = reportParams.HasCameraErrors;
        }

        public virtual object Clone ()
        {
            return new ServerHealthReportParams (this);
        }
    }
}
