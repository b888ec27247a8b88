/*
 * Defines reference data and raw readings for the VAD subsystem: positions, zones, departments,
 * employees, devices and received packets. Each type is serializable and cloneable through a copy
 * constructor, compares its own fields only after the base Equals has accepted the object, and
 * hashes by ID alone. Text setters replace null with an empty string, except the descriptions of
 * positions, zones and departments, which go through Kernel.CutString with a limit of 1024.
 */
using System;
using System.Linq;
using System.Text;

namespace Mivolor.VMS
{
	/// <summary>
	/// The copy constructor also sets Description through the property, so copied text passes the
	/// same 1024 limit.
	/// </summary>
	[Serializable]
	public class VADPosition : NamedObject
	{
		#region Fields
		private string _description = string.Empty;
		#endregion Fields

		#region Properties
		public string Description
		{
			get { return _description; }
			set { _description = Kernel.CutString(value, 1024); }
		}
		#endregion Properties

		#region Constructors
		public VADPosition()
		{
		}

		public VADPosition(VADPosition position)
			: base(position)
		{
			Description = position.Description;
		}
		#endregion Constructors

		#region Object override
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			// The cast runs only once base.Equals has returned true for obj.
			var refObj = (VADPosition)obj;
			return (Description == refObj.Description);
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}
		#endregion Object override

		#region ICloneable
		public override object Clone()
		{
			return new VADPosition(this);
		}
		#endregion ICloneable
	}

	[Serializable]
	public class VADZone : NamedObject
	{
		#region Fields
		private string _description = string.Empty;
		#endregion Fields

		#region Properties
		public string Description
		{
			get { return _description; }
			set { _description = Kernel.CutString(value, 1024); }
		}
		#endregion Properties

		#region Constructors
		public VADZone()
		{
		}

		public VADZone(VADZone zone)
			: base(zone)
		{
			Description = zone.Description;
		}
		#endregion Constructors

		#region Object override
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			var refObj = (VADZone)obj;
			return Description == refObj.Description;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}
		#endregion Object override

		#region ICloneable
		public override object Clone()
		{
			return new VADZone(this);
		}
		#endregion ICloneable
	}

	[Serializable]
	public class VADDepartment : GroupedObject
	{
		#region Fields
		private string _description = string.Empty;
		#endregion Fields

		#region Properties
		public string Description
		{
			get { return _description; }
			set { _description = Kernel.CutString(value, 1024); }
		}
		#endregion Properties

		#region Constructors
		public VADDepartment()
		{
		}

		public VADDepartment(VADDepartment department)
			: base(department)
		{
			Description = department.Description;
		}
		#endregion Constructors

		#region Object override
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			var refObj = (VADDepartment)obj;
			return Description == refObj.Description;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}
		#endregion Object override

		#region ICloneable
		public override object Clone()
		{
			return new VADDepartment(this);
		}
		#endregion ICloneable
	}

	/// <summary>
	/// GroupID fulfils IGroupedObject; PositionID and CardID are stored as plain values, not as
	/// loaded objects.
	/// </summary>
	[Serializable]
	public class VADEmployee : BaseObject, IGroupedObject
	{
		#region Fields
		private string _firstName = string.Empty;
		private string _familyName = string.Empty;
		private string _middleName = string.Empty;
		private string _phone = string.Empty;
		private string _description = string.Empty;
		#endregion Fields

		#region Properties
		public Guid GroupID { get; set; }

		public string FirstName
		{
			get { return _firstName; }
			set { _firstName = value ?? string.Empty; }
		}

		public string FamilyName
		{
			get { return _familyName; }
			set { _familyName = value ?? string.Empty; }
		}

		public string MiddleName
		{
			get { return _middleName; }
			set { _middleName = value ?? string.Empty; }
		}

		public Guid PositionID { get; set; }

		public int CardID { get; set; }

		public string Phone
		{
			get { return _phone; }
			set { _phone = value ?? string.Empty; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value ?? string.Empty; }
		}

		/// <summary>
		/// Recomputed by GetName on every read, so it always follows the current name parts.
		/// </summary>
		public string Name
		{
			get { return GetName(); }
		}
		#endregion Properties

		#region Constructors
		public VADEmployee()
		{
		}

		public VADEmployee(VADEmployee employee)
			: base(employee)
		{
			GroupID = employee.GroupID;
			FirstName = employee.FirstName;
			FamilyName = employee.FamilyName;
			MiddleName = employee.MiddleName;
			PositionID = employee.PositionID;
			CardID = employee.CardID;
			Phone = employee.Phone;
			Description = employee.Description;
		}
		#endregion Constructors

		#region Object override
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			// Compares every stored field; Name is left out because it derives from the three name
			// parts.
			var refObj = (VADEmployee)obj;
			return (
				(GroupID == refObj.GroupID) &&
				(FirstName == refObj.FirstName) &&
				(FamilyName == refObj.FamilyName) &&
				(MiddleName == refObj.MiddleName) &&
				(PositionID == refObj.PositionID) &&
				(CardID == refObj.CardID) &&
				(Phone == refObj.Phone) &&
				(Description == refObj.Description)
				);
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}
		#endregion Object override

		#region ICloneable
		public override object Clone()
		{
			return new VADEmployee(this);
		}
		#endregion ICloneable

		#region Methods
		/// <summary>
		/// Joins FamilyName, FirstName and MiddleName in that order with single spaces, skipping
		/// empty parts so no leading, doubled or trailing space appears; parts "A", "" and "C" give
		/// "A C", and all empty gives an empty string.
		/// </summary>
		public string GetName()
		{
			var builder = new StringBuilder();

			if (!string.IsNullOrEmpty(FamilyName))
			{
				builder.Append(FamilyName);
			}

			if (!string.IsNullOrEmpty(FirstName))
			{
				if (builder.Length > 0)
				{
					builder.Append(' ');
				}

				builder.Append(FirstName);
			}

			if (!string.IsNullOrEmpty(MiddleName))
			{
				if (builder.Length > 0)
				{
					builder.Append(' ');
				}

				builder.Append(MiddleName);
			}

			return builder.ToString();
		}
		#endregion Methods
	}

	[Serializable]
	public class VADDevice : NamedObject
	{
		#region Constants
		public const int DefaultServerPort = 1000;
		#endregion Constants

		#region Fields
		private string _address = string.Empty;
		/// <summary>
		/// Starts at DefaultServerPort, so a new device has a port before anything sets one.
		/// </summary>
		private int _serverPort = DefaultServerPort;
		private string _description = string.Empty;
		#endregion Fields

		#region Properties
		public string Address
		{
			get { return _address; }
			set { _address = value ?? string.Empty; }
		}

		public int ServerPort
		{
			get { return _serverPort; }
			// Passed through LimitToRange with bounds 1 and ushort.MaxValue (65535), the span of
			// nonzero 16-bit port numbers.
			set { _serverPort = value.LimitToRange(1, ushort.MaxValue); }
		}

		public Guid CameraID { get; set; }

		public string Description
		{
			get { return _description; }
			set { _description = value ?? string.Empty; }
		}
		#endregion Properties

		#region Constructors
		public VADDevice()
		{
		}

		public VADDevice(VADDevice device)
			: base(device)
		{
			Address = device.Address;
			ServerPort = device.ServerPort;
			CameraID = device.CameraID;
			Description = device.Description;
		}
		#endregion Constructors

		#region Object override
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			var refObj = (VADDevice)obj;
			return (
				(Address == refObj.Address) &&
				(ServerPort == refObj.ServerPort) &&
				(CameraID == refObj.CameraID) &&
				(Description == refObj.Description)
				);
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}
		#endregion Object override

		#region ICloneable
		public override object Clone()
		{
			return new VADDevice(this);
		}
		#endregion ICloneable
	}

	/// <summary>
	/// One reading received from a device: card, device, receive time, the device's own timestamp,
	/// packet type and sender address. VADExCardInfo collects these per card.
	/// </summary>
	[Serializable]
	public class VADPacket : ICloneable
	{
		#region Properties
		public Guid ID { get; set; }

		public int CardID { get; set; }

		public Guid DeviceID { get; set; }

		public DateTime ReceiveTime { get; set; }

		/// <summary>
		/// Kept apart from ReceiveTime; FirstPacketTime and LastPacketTime in VADExCardInfo use
		/// ReceiveTime only.
		/// </summary>
		public DateTime DeviceTime { get; set; }

		public VADPacketType Type { get; set; }

		public System.Net.IPAddress DeviceAddress { get; set; }
		#endregion Properties

		#region Constructors
		public VADPacket()
		{
		}

		public VADPacket(VADPacket packet)
		{
			ID = packet.ID;
			CardID = packet.CardID;
			DeviceID = packet.DeviceID;
			ReceiveTime = packet.ReceiveTime;
			DeviceTime = packet.DeviceTime;
			Type = packet.Type;
			// IPAddress is a class, so the copy refers to the same address object rather than a
			// duplicate.
			DeviceAddress = packet.DeviceAddress;
		}
		#endregion Constructors

		#region ICloneable
		public object Clone()
		{
			return new VADPacket(this);
		}
		#endregion ICloneable
	}
}
