/*
 * A named set of view profile ids that belongs to one user, with a switch interval in seconds. The
 * interval defaults to 10 and is never below 1. The copy constructor and Clone duplicate the id
 * list. Equality adds the user, the interval and the list items to the base comparison.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class ViewProfileSet : NamedObject
	{
		#region ================== PUBLIC ==================

		public Guid UserID { get; set; }

		public int SwitchTimeSec
		{
			get { return _switchTimeSec; }
			// Values below 1 become 1, so 0 stores 1 and 30 stays 30.
			set { _switchTimeSec = (value < 1 ? 1 : value); }
		}

		public List<Guid> ViewProfileIds
		{
			get { return _viewProfileIds; }
			// A null assignment becomes an empty list, so ViewProfileIds is never null.
			set { _viewProfileIds = value ?? new List<Guid>(); }
		}

		#endregion

		#region ================== PRIVATE ==================

		private List<Guid> _viewProfileIds = new List<Guid>();
		private int _switchTimeSec = 10;

		#endregion

		#region ================== PUBLIC ==================

		public ViewProfileSet()
		{
		}

		public ViewProfileSet(ViewProfileSet set)
			: base(set)
		{
			this.UserID = set.UserID;
			this.SwitchTimeSec = set.SwitchTimeSec;
			// The copy gets its own list from CreateItemsCopy instead of sharing the source's
			// list.
			this.ViewProfileIds = set.ViewProfileIds.CreateItemsCopy();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var temp = (ViewProfileSet)obj;
			return
				UserID == temp.UserID &&
				SwitchTimeSec == temp.SwitchTimeSec &&
				ViewProfileIds.AreItemsEqual(temp.ViewProfileIds);
		}

		public override int GetHashCode()
		{
			// The hash depends only on ID, so changing the user, interval or ids does not change
			// it while the object sits in a hashed collection.
			return this.ID.GetHashCode();
		}

		public override object Clone()
		{
			return new ViewProfileSet(this);
		}

		#endregion
	}
}
