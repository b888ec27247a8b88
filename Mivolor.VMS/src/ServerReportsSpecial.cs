/*
 * Defines data types for camera test reports: the feature switches, one result line per camera and
 * source, and the report query. Each type copies itself through a copy constructor.
 * CameraTestReportParams copies its camera list, so a clone does not share that list with the
 * original.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraTestConfig : System.ICloneable
	{
		public bool IsEnabled { get; set; }

		public bool IsIRControlEnabled { get; set; }

		public CameraTestConfig() { }

		public CameraTestConfig(bool isEnabled, bool isIRControlEnabled)
		{
			IsEnabled = isEnabled;
			IsIRControlEnabled = isIRControlEnabled;
		}

		public CameraTestConfig(CameraTestConfig config)
		{
			if (config == null) throw new ArgumentNullException(); // config is null

			IsEnabled = config.IsEnabled;
			IsIRControlEnabled = config.IsIRControlEnabled;
		}

		public object Clone()
		{
			return new CameraTestConfig(this);
		}
	}

	[Serializable]
	public class CameraTestReportLine : System.ICloneable
	{
		public Guid CameraID { get; set; }
		public bool BaseSource { get; set; }
		public int ConnectionErrorCount { get; set; }
		public int PacketLossCount { get; set; }
		public double MinimumBitrate { get; set; }
		public double MaximumBitrate { get; set; }
		public double AverageBitrate { get; set; }

		public CameraTestReportLine() { }

		public CameraTestReportLine(CameraTestReportLine line)
		{
			if (line == null) throw new ArgumentNullException(); // is null

			CameraID = line.CameraID;
			BaseSource = line.BaseSource;
			ConnectionErrorCount = line.ConnectionErrorCount;
			PacketLossCount = line.PacketLossCount;
			MinimumBitrate = line.MinimumBitrate;
			MaximumBitrate = line.MaximumBitrate;
			AverageBitrate = line.AverageBitrate;
		}

		public virtual object Clone()
		{
			return new CameraTestReportLine(this);
		}

		public void Append(CameraTestReportLine line)
		{
			if (line == null) throw new ArgumentNullException();

			// Adds every counter and bitrate, minimum and maximum included, and leaves CameraID
			// and BaseSource unchanged. For example, a minimum of 2 appended to a minimum of 3
			// gives 5, so after Append the min and max fields hold sums rather than extremes.
			ConnectionErrorCount += line.ConnectionErrorCount;
			PacketLossCount += line.PacketLossCount;
			MinimumBitrate += line.MinimumBitrate;
			MaximumBitrate += line.MaximumBitrate;
			AverageBitrate += line.AverageBitrate;
		}
	}

	[Serializable]
	public class CameraTestReportParams
	{
		public DateTime TimeFrom { get; set; }

		public DateTime TimeTo { get; set; }

		private List<Guid> _cameraIds = new List<Guid>();

		public List<Guid> CameraIDs
		{
			get { return _cameraIds; }
			// Null becomes an empty list, which AllCameras reads as a request for every camera.
			set { _cameraIds = value != null ? value : new List<Guid>(); }
		}

		/// <summary>
		/// An empty ID list means no filter, so the report covers all cameras.
		/// </summary>
		public bool AllCameras { get { return CameraIDs.Count == 0; } }

		public CameraTestReportParams() { }

		/// <summary>
		/// This constructor is protected, so outside code copies through Clone.
		/// </summary>
		protected CameraTestReportParams(CameraTestReportParams reportParams)
		{
			if (reportParams == null) throw new ArgumentNullException(); // reportParams is null

			TimeFrom = reportParams.TimeFrom;
			TimeTo = reportParams.TimeTo;
			CameraIDs = reportParams.CameraIDs.CreateItemsCopy();
		}

		public virtual object Clone()
		{
			return new CameraTestReportParams(this);
		}
	}
}
