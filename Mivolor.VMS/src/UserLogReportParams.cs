/*
 * Collects the filters for a user log report: a time window, user IDs, message types and
 * description text. Each filter has an "all" property: an empty list or blank description means
 * that field is not filtered. The setters replace null with an empty value, so these checks never
 * see null. Clone uses the protected copy constructor, which copies both lists through
 * CreateItemsCopy.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
	public class UserLogReportParams
	{
		public DateTime TimeFrom { get; set; }

		public DateTime TimeTo { get; set; }

		public List<Guid> UserIDs
		{
			get { return _userIds; }

			set { _userIds = value ?? new List<Guid> (); }
		}

		public List<UserLogMessageType> Types
		{
			get { return _types; }

			set { _types = value ?? new List<UserLogMessageType> (); }
		}

		public String Description
		{
			get { return _description; }

			set { _description = value ?? String.Empty; }
		}


		public bool AllUsers
		{
			get { return UserIDs.Count == 0; }
		}

		public bool AllTypes
		{
			get { return Types.Count == 0; }
		}

		public bool AllDescriptions
		{
			// Whitespace-only text such as "  " also counts as no filter, whereas the lists have
			// to be empty to count as all.
			get { return String.IsNullOrWhiteSpace (Description); }
		}


        private List<Guid> _userIds = new List<Guid> ();
        private List<UserLogMessageType> _types = new List<UserLogMessageType> ();
        private String _description = String.Empty;

        public UserLogReportParams () {
        }

        protected UserLogReportParams (UserLogReportParams reportParams)
        {
            Kernel.ThrowIfNull (reportParams);

            TimeFrom = reportParams.TimeFrom;
            TimeTo = reportParams.TimeTo;
            UserIDs = CollectionExtensions.CreateItemsCopy (reportParams.UserIDs);
            Types = CollectionExtensions.CreateItemsCopy (reportParams.Types);
            Description = reportParams.Description;
        }

        public virtual object Clone ()
        {
            return new UserLogReportParams (this);
        }
    }
}
