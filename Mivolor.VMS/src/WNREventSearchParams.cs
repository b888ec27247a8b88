/*
 * Search filter for plate-recognition events that adds groups, plate, company, direction and
 * number to the base search parameters. An empty list, an empty string or a null optional means no
 * filter on that field. AreExtendedParamsEmpty reports whether all of them are unset, and
 * GetPlateWithoutSpaces gives the plate with blanks removed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Mivolor.VMS
{
	[Serializable]
    public class WNREventSearchParams : CameraEventSearchParams
	{
        private List<Guid> _groupIds = new List<Guid>();

        private string _plate = string.Empty;

        private string _company = string.Empty;

        public List<Guid> GroupIDs
        {
            get { return _groupIds; }
            set { _groupIds = value ?? new List<Guid>(); }
        }

		public string Plate
		{
			get { return _plate; }
			set { _plate = value ?? string.Empty; }
		}

		public string Company
		{
			get { return _company; }
			set { _company = value ?? string.Empty; }
		}

		public WNRMovementDirection? Direction { get; set; }

		public int? Number { get; set; }

		public bool AllGroups
		{
			// An empty group list means all groups; there is no separate flag.
			get { return GroupIDs.Count == 0; }
		}

		public WNREventSearchParams()
		{
		}

		public WNREventSearchParams(WNREventSearchParams searchParams)
			: base(searchParams)
		{
			Plate = searchParams.Plate;
			Company = searchParams.Company;
			// The list is copied so the clone's groups can change independently.
			GroupIDs = searchParams.GroupIDs.CreateItemsCopy();
			Direction = searchParams.Direction;
            Number = searchParams.Number;
		}

		public override object Clone()
		{
			return new WNREventSearchParams(this);
		}

		public bool AreExtendedParamsEmpty()
		{
            // Returns true only when the group list is empty, plate and company are empty, and
            // direction and number are null; any one of them being set gives false.
            if (AllGroups &&
                string.IsNullOrEmpty(Plate))
            {
                if (string.IsNullOrEmpty(Company))
                {
                if (!Direction.HasValue)
                {
                    if (!Number.HasValue)
                    return true;
	                }
	            }
	        }

			return false;
		}

        public string GetPlateWithoutSpaces()
        {
            var sb = new StringBuilder();

            // Removes only spaces and tabs; for example, "A 12\t3" gives "A123".
            for (var i = 0; i < Plate.Length; i++)
                if (Plate[i].NotIn(' ', '\t'))
                    sb.Append(Plate[i]);

            return sb.ToString();
        }
    }
}
