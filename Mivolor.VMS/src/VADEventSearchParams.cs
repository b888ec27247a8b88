/*
 * Adds VAD-specific criteria to the general camera event filter. Each list holds IDs to match, and
 * an empty list means no restriction for that criterion, as the All properties report. Setters
 * turn null into an empty list or string, and AreExtendedParamsEmpty tells whether only the base
 * criteria apply.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class VADEventSearchParams : CameraEventSearchParams
	{
		#region Fields
		private List<Guid> _deviceIds = new List<Guid>();
		private List<Guid> _departmentIds = new List<Guid>();
		private List<Guid> _positionIds = new List<Guid>();
		private List<Guid> _zoneIds = new List<Guid>();
		private string _employerName = string.Empty;
		#endregion Fields

		#region Properties
		public string EmployerName
		{
			get { return _employerName; }
			set { _employerName = value ?? string.Empty; }
		}

		public List<Guid> DeviceIDs
		{
			get { return _deviceIds; }
			set { _deviceIds = value ?? new List<Guid>(); }
		}

		public List<Guid> DepartmentIDs
		{
			get { return _departmentIds; }
			set { _departmentIds = value ?? new List<Guid>(); }
		}

		public List<Guid> PositionIDs
		{
			get { return _positionIds; }
			set { _positionIds = value ?? new List<Guid>(); }
		}

		public List<Guid> ZoneIDs
		{
			get { return _zoneIds; }
			set { _zoneIds = value ?? new List<Guid>(); }
		}

		public VADEventType? EventType { get; set; }
		#endregion Properties

		#region Extended object properties
		public bool AllDevices
		{
			get { return (DeviceIDs.Count == 0); }
		}

		public bool AllDepartments
		{
			get { return (DepartmentIDs.Count == 0); }
		}

		public bool AllPositions
		{
			get { return (PositionIDs.Count == 0); }
		}

		public bool AllZones
		{
			get { return (ZoneIDs.Count == 0); }
		}
		#endregion Extended object properties

		#region Constructors
		public VADEventSearchParams()
		{
		}

		/// <summary>
		/// Lists pass through CreateItemsCopy instead of taking the source's references; EventType
		/// is a nullable value and is copied directly.
		/// </summary>
		public VADEventSearchParams(VADEventSearchParams searchParams)
			: base(searchParams)
		{
			EmployerName = searchParams.EmployerName;
			DeviceIDs = searchParams.DeviceIDs.CreateItemsCopy();
			DepartmentIDs = searchParams.DepartmentIDs.CreateItemsCopy();
			PositionIDs = searchParams.PositionIDs.CreateItemsCopy();
			ZoneIDs = searchParams.ZoneIDs.CreateItemsCopy();
			EventType = searchParams.EventType;
		}
		#endregion Constructors

		#region ICloneable
		public override object Clone()
		{
			return new VADEventSearchParams(this);
		}
		#endregion ICloneable

		#region Methods
		/// <summary>
		/// True only when EmployerName is empty, all four ID lists are empty and no event type is
		/// chosen; a single department ID, for instance, makes it false.
		/// </summary>
		public bool AreExtendedParamsEmpty()
		{
			return (
				string.IsNullOrEmpty(EmployerName) &&
				AllDevices &&
				AllDepartments &&
				AllPositions &&
                AllZones &&
				(EventType == null)
				);
		}
		#endregion Methods
	}
}
