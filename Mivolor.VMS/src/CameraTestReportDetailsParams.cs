/*
 * Carries the query for a detailed camera test report: camera, source flag, time range and data
 * type. Clone copies all five values through the protected copy constructor, and since they are
 * value types the copy shares nothing with the original.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraTestReportDetailsParams
	{
		public Guid CameraID { get; set; }

		public bool BaseSource { get; set; }

		public DateTime TimeFrom { get; set; }

		public DateTime TimeTo { get; set; }
		
		public CameraTestDataType DataType { get; set; }

		public CameraTestReportDetailsParams() { }

		protected CameraTestReportDetailsParams(CameraTestReportDetailsParams reportParams)
		{
			if (reportParams == null) throw new ArgumentNullException(); // reportParams is null

			CameraID = reportParams.CameraID;
			BaseSource = reportParams.BaseSource;
			TimeFrom = reportParams.TimeFrom;
			TimeTo = reportParams.TimeTo;
			DataType = reportParams.DataType;
		}

		public virtual object Clone()
		{
			return new CameraTestReportDetailsParams(this);
		}
	}
}
