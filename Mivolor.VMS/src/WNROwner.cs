/*
 * Person record linked to a vehicle plate, with name parts, work details, contacts and group
 * membership by ID. Every string property turns null into empty, so GetName and Equals can test
 * and compare them without null checks. GetGroupsString and GetGroupColors resolve GroupIDs
 * against a caller-supplied list of groups, in that list's order, to produce display text and
 * colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Mivolor.VMS
{
	[Serializable]
    public class WNROwner : BaseObject, INamedObject
	{
		private string _firstName = string.Empty;

		public string FirstName
		{
			get { return _firstName; }
			// A null value becomes empty; the other string properties below follow the same rule.
			set { _firstName = value ?? string.Empty; }
		}

		private string _familyName = string.Empty;

		public string FamilyName
		{
			get { return _familyName; }
			set { _familyName = value ?? string.Empty; }
		}

		private string _middleName = string.Empty;

		public string MiddleName
		{
			get { return _middleName; }
			set { _middleName = value ?? string.Empty; }
		}

		private string _plate = string.Empty;

		public string Plate
		{
			get { return _plate; }
			set { _plate = value ?? string.Empty; }
		}

		private string _workPlace = string.Empty;

		public string WorkPlace
		{
			get { return _workPlace; }
			set { _workPlace = value ?? string.Empty; }
		}

		private string _position = string.Empty;

		public string Position
		{
			get { return _position; }
			set { _position = value ?? string.Empty; }
		}

		private string _phone = string.Empty;

		public string Phone
		{
			get { return _phone; }
			set { _phone = value ?? string.Empty; }
		}

		private string _description = string.Empty;

		public string Description
		{
			get { return _description; }
			set { _description = value ?? string.Empty; }
		}

        private List<Guid> _groupIds = new List<Guid>();

        public List<Guid> GroupIDs
        {
            get { return _groupIds; }
            // A null list becomes empty, so Contains in the group helpers never meets null.
            set { _groupIds = value ?? new List<Guid>(); }
        }

		public string Name
		{
			// Built anew from the current name parts on each read, which satisfies INamedObject.
			get { return GetName(); }
		}

		public WNROwner()
		{
		}

		public WNROwner(WNROwner owner)
			: base(owner)
		{
			FirstName = owner.FirstName;
			FamilyName = owner.FamilyName;
			MiddleName = owner.MiddleName;
            Plate = owner.Plate;
			WorkPlace = owner.WorkPlace;
			Position = owner.Position;
			Phone = owner.Phone;
			Description = owner.Description;
            // The group list is copied so the clone and the source do not share it.
            GroupIDs = owner.GroupIDs.CreateItemsCopy();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

            var other = (WNROwner)obj;
			// Strings use ordinal equality, and group lists are compared with AreItemsEqual.
			return
				FirstName == other.FirstName &&
                FamilyName == other.FamilyName &&
                MiddleName == other.MiddleName &&
                Plate == other.Plate &&
				WorkPlace == other.WorkPlace &&
				Position == other.Position &&
				Phone == other.Phone &&
                Description == other.Description &&
				GroupIDs.AreItemsEqual(other.GroupIDs);
		}

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

		public override object Clone()
		{
			return new WNROwner(this);
		}

		public string GetName()
		{
			var sb = new StringBuilder();

			// Family name comes first, then first name, then middle name, each separated by one
			// space and skipped when empty. For example, family "F", first "A" and an empty middle
			// name give "F A".
			if (!string.IsNullOrEmpty(FamilyName))
				sb.Append(FamilyName);

			if (!string.IsNullOrEmpty(FirstName))
			{
				if (sb.Length > 0)
					sb.Append(' ');
			    
				sb.Append(FirstName);
			}

			if (!string.IsNullOrEmpty(MiddleName))
			{
				if (sb.Length > 0)
					sb.Append(' ');
			    
				sb.Append(MiddleName);
			}

			return sb.ToString();
		}

		public string GetGroupsString(List<WNRGroup> allGroups)
		{
			var sb = new StringBuilder();

			// The order follows allGroups, not GroupIDs. IDs with no matching group are ignored,
			// and a group listed twice in allGroups appears twice.
			foreach (var group in allGroups)
			{
				if (GroupIDs.Contains(group.ID))
				{
					if (sb.Length > 0)
					    sb.Append(", ");

					sb.Append(group.Name);
				}
			}

			return sb.ToString();
		}

		public List<Color> GetGroupColors(List<WNRGroup> allGroups, int maxCount = -1)
		{
			var result = new List<Color>();

			foreach (var group in allGroups)
			{
				if (GroupIDs.Contains(group.ID))
				{
				    // A repeated color is added once. A maxCount of zero or below means no limit;
				    // with maxCount 2, the loop stops after two distinct colors.
				    if (!result.Contains(group.Color))
				    {
						result.Add(group.Color);

						if (maxCount > 0 && result.Count == maxCount)
						    break;
					}
				}
			}

			return result;
		}
	}
}
