/*
 * Registered vehicle owner record: name parts, plate, vehicle and workplace details, group
 * memberships and an optional pass. Each string setter turns null into empty and passes the value
 * through Kernel.CutString with a limit of 128, or 1024 for Description; GroupIDs is never null.
 * The copy constructor goes through those same setters, rebuilds the group list with
 * CreateItemsCopy and clones the pass. Equals compares every field, while GetHashCode uses only
 * ID. GetName, GetGroupsString and GetGroupColors build display text and colors by matching
 * GroupIDs against a group list supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

namespace Mivolor.VMS
{
	[Serializable]
	public class LPROwner: BaseObject, INamedObject
	{
		private string _firstName = String.Empty;
		private string _familyName = String.Empty;
		private string _middleName = String.Empty;
		private string _plate = String.Empty;
		private string _model = String.Empty;
		private string _vinCode = String.Empty;
		private string _workPlace = String.Empty;
		private string _position = String.Empty;
		private string _phone = String.Empty;
		private string _description = String.Empty;
		private List<Guid> _groupIds = new List<Guid>();

		public string FirstName { get { return _firstName; } set { _firstName = Kernel.CutString(value ?? String.Empty, 128); } }
		public string FamilyName { get { return _familyName; } set { _familyName = Kernel.CutString(value ?? String.Empty, 128); } }
		public string MiddleName { get { return _middleName; } set { _middleName = Kernel.CutString(value ?? String.Empty, 128); } }
		public string Plate { get { return _plate; } set { _plate = Kernel.CutString(value ?? String.Empty, 128); } }
		public string Model { get { return _model; } set { _model = Kernel.CutString(value ?? String.Empty, 128); } }
		public string VinCode { get { return _vinCode; } set { _vinCode = Kernel.CutString(value ?? String.Empty, 128); } }
		public string WorkPlace { get { return _workPlace; } set { _workPlace = Kernel.CutString(value ?? String.Empty, 128); } }
		public string Position { get { return _position; } set { _position = Kernel.CutString(value ?? String.Empty, 128); } }
		public string Phone { get { return _phone; } set { _phone = Kernel.CutString(value ?? String.Empty, 128); } }
		public string Description { get { return _description; } set { _description = Kernel.CutString(value ?? String.Empty, 1024); } }
		public List<Guid> GroupIDs { get { return _groupIds; } set { _groupIds = value ?? new List<Guid>(); } }
		public LPRPass Pass { get; set; }

		public LPROwner()
		{
		}

		public LPROwner(LPROwner owner): base(owner)
		{
			FirstName = owner.FirstName;
			FamilyName = owner.FamilyName;
			MiddleName = owner.MiddleName;
			Plate = owner.Plate;
			Model = owner.Model;
			VinCode = owner.VinCode;
			WorkPlace = owner.WorkPlace;
			Position = owner.Position;
			Phone = owner.Phone;
			Description = owner.Description;
			GroupIDs = owner.GroupIDs.CreateItemsCopy();
			// Pass is cloned from the source, so each owner has its own pass
			// object.
			Pass = owner.Pass != null ? (LPRPass)owner.Pass.Clone() : null;
		}

		public override Boolean Equals(Object obj)
		{
			if (!base.Equals(obj))
				return false;
			var owner = (LPROwner)obj;
			// Passes count as equal when both are null, or when both are present and Equals
			// agrees; one null and one present are unequal.
			var equalPass = Pass == null && owner.Pass == null || Pass != null && owner.Pass != null && Pass.Equals(owner.Pass);
			return FirstName == owner.FirstName && FamilyName == owner.FamilyName && MiddleName == owner.MiddleName && Plate == owner.Plate && Model == owner.Model && VinCode == owner.VinCode &&
			       WorkPlace == owner.WorkPlace && Position == owner.Position && Phone == owner.Phone && Description == owner.Description && GroupIDs.AreItemsEqual(owner.GroupIDs) && equalPass;
		}

		public override Int32 GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override Object Clone()
		{
			return new LPROwner(this);
		}

		/// <summary>
		/// Joins FamilyName, FirstName and MiddleName with single spaces and skips empty parts,
		/// e.g. "A", "" and "C" give "A C".
		/// </summary>
		public String GetName()
		{
			var sb = new StringBuilder();
			if (!String.IsNullOrEmpty(FamilyName))
				sb.Append(FamilyName);
			if (!String.IsNullOrEmpty(FirstName)) {
				if (sb.Length > 0)
					sb.Append(" ");
				sb.Append(FirstName);
			}
			if (!String.IsNullOrEmpty(MiddleName)) {
				if (sb.Length > 0)
					sb.Append(" ");
				sb.Append(MiddleName);
			}
			return sb.ToString();
		}

		public String Name { get { return GetName(); } }

		/// <summary>
		/// Names come out in allGroups order, joined by ", "; allGroups must not be null, because
		/// foreach over null throws.
		/// </summary>
		public String GetGroupsString(List<LPRGroup> allGroups)
		{
			var sb = new StringBuilder();
			foreach (var group in allGroups)
				if (GroupIDs.Contains(group.ID)) {
					if (sb.Length > 0)
						sb.Append(", ");
					sb.Append(group.Name);
				}
			return sb.ToString();
		}

		/// <summary>
		/// Each color is listed once, even when several groups share it; a maxCount of 0 or less
		/// means no limit, and 2 stops after the second distinct color.
		/// </summary>
		public List<Color> GetGroupColors(List<LPRGroup> allGroups, Int32 maxCount = -1)
		{
			var colors = new List<Color>();
			foreach (var group in allGroups)
				if (GroupIDs.Contains(group.ID) && !colors.Contains(group.Color)) {
					colors.Add(group.Color);
					if (maxCount > 0 && colors.Count == maxCount)
						break;
				}
			return colors;
		}
	}
}
