/*
 * Defines a relay device configuration, with connection details, device type and flags, and the
 * event info raised by a relay input port for camera scripts. Both classes copy through copy
 * constructors that Clone uses. Each class's Equals compares every field the class declares.
 */
using System;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
	[Serializable]
	public class RelayDevice : NamedObject, IHosted
	{
		private string _address = string.Empty;
		private string _userName = string.Empty;
		private string _password = string.Empty;
		private string _description = string.Empty;
		
		public Guid HostID { get; set; }

		public string Address
		{
			get { return _address; }
			// Null becomes an empty string, as for UserName and Password, so Equals compares text
			// and never null.
			set { _address = value != null ? value : string.Empty; }
		}

		public string UserName
		{
			get { return _userName; }
			set { _userName = value != null ? value : string.Empty; }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value != null ? value : string.Empty; }
		}

		public RelayDeviceType DeviceType { get; set; }

		public bool MonitorInput { get; set; }

		public bool Disabled { get; set; }

		public string Description
		{
			get { return _description; }
			// The value is passed through Kernel.CutString with a limit of 1024.
			set { _description = Kernel.CutString(value, 1024); }
		}

		public RelayDevice() { }

		public RelayDevice(RelayDevice terminal)
			: base(terminal)
		{
			HostID = terminal.HostID;
			Address = terminal.Address;
			UserName = terminal.UserName;
			Password = terminal.Password;
			DeviceType = terminal.DeviceType;
			MonitorInput = terminal.MonitorInput;
			Disabled = terminal.Disabled;
			Description = terminal.Description;
		}

		public override bool Equals(object obj)
		{
			if(!base.Equals(obj))
				return false;

			RelayDevice other = (RelayDevice)obj;
			return
				HostID == other.HostID &&
				Address == other.Address &&
				UserName == other.UserName &&
				Password == other.Password &&
				DeviceType == other.DeviceType &&
				MonitorInput == other.MonitorInput &&
				Disabled == other.Disabled &&
				Description == other.Description;
		}

		public override int GetHashCode()
		{
			// The hash comes from ID alone, so devices with the same ID hash alike whatever their
			// other settings are.
			return ID.GetHashCode();
		}

		public override object Clone()
		{
			return new RelayDevice(this);
		}

		#region Serialization event handlers

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{

		}

		#endregion
	}

	[Serializable]
	public class RelayDeviceEventInfo : CameraEventInfo
	{
		private int _portNumber = 1;
		private bool _isSignaled = false;

		public Guid RelayDeviceID { get; set; }

		public int PortNumber
		{
			get { return _portNumber; }
			// Clamped to 1..16; for example, 0 is stored as 1 and 20 as 16.
			set { _portNumber = value.LimitToRange(1, 16); }
		}

		public bool IsSignaled
		{
			get { return _isSignaled; }
			set { _isSignaled = value; }
		}

		public RelayDeviceEventInfo() { }

		public RelayDeviceEventInfo(RelayDeviceEventInfo ei)
			: base(ei)
		{
			RelayDeviceID = ei.RelayDeviceID;
			PortNumber = ei.PortNumber;
			IsSignaled = ei.IsSignaled;
		}

		public override string GetShortUserDescription()
		{
			// The short and long descriptions format the same resource, using the port number and
			// the signal state as 1 or 0.
			return string.Format(Properties.Resources.CameraInputPortEventInfo_DescX2, PortNumber.ToString(), IsSignaled ? "1" : "0");
		}

		public override string GetLongUserDescription()
		{
			return string.Format(Properties.Resources.CameraInputPortEventInfo_DescX2, PortNumber.ToString(), IsSignaled ? "1" : "0");
		}

		public override string GetCsvDescription()
		{
			// For example, this gives RelayID=<guid>;PortNumber=3;IsSignaled=True, since
			// bool.ToString writes True or False.
			return "RelayID=" + RelayDeviceID.ToString() + ";PortNumber=" + PortNumber.ToString() + ";IsSignaled=" + IsSignaled.ToString();
		}

		public override object Clone()
		{
			return new RelayDeviceEventInfo(this);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;
			// The exact runtime type must match, so an instance of a subclass never equals an
			// instance of this class.
			if (obj is null || GetType() != obj.GetType())
				return false;

			RelayDeviceEventInfo eventInfo = (RelayDeviceEventInfo)obj;
			// Only the three fields declared here are compared; the inherited event fields are
			// not.
			return (
				RelayDeviceID == eventInfo.RelayDeviceID
				&& PortNumber == eventInfo.PortNumber
				&& IsSignaled == eventInfo.IsSignaled
			);
		}

		public override int GetHashCode()
		{
			return RelayDeviceID.GetHashCode();
		}
	}
}
