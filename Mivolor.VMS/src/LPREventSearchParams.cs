/*
 * Extends the generic camera event search with licence-plate filters: plate text, owner, groups,
 * direction and passage. The setters turn null into an empty string or an empty list. An empty
 * group list means no group filter, which AllGroups reports. AreExtendedParamsEmpty is true only
 * when none of these filters is set, and GetPlateWithoutSpaces supplies the plate text used for
 * searching.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class LPREventSearchParams : CameraEventSearchParams
    {
        public string Plate
        {
            get { return _plate; }

            set { _plate = value ?? string.Empty; }
        }

        public string Owner
        {
            get { return _owner; }

            set { _owner = value ?? string.Empty; }
        }

        public List<Guid> GroupIDs
        {
            get
            {
                // This returns the live list, so adding IDs to it directly also flips AllGroups to
                // false.
                return _groupIds;
            }

            set
            {
                _groupIds = value ?? new List<Guid>();
            }
        }

        public LPRMovementDirection? Direction { get; set; }

        public LPRPassage? Passage { get; set; }

        public bool AllGroups
        {
            get { return GroupIDs.Count == 0; }
        }

        private List<Guid> _groupIds = new List<Guid>();

        private string _plate = string.Empty;

        private string _owner = string.Empty;

        public LPREventSearchParams()
        {
        }

        public LPREventSearchParams(LPREventSearchParams searchParams)
            : base(searchParams)
        {
            Plate = searchParams.Plate;
            Owner = searchParams.Owner;
            // The list is taken through CreateItemsCopy instead of assigning the source's list
            // reference.
            GroupIDs = searchParams.GroupIDs.CreateItemsCopy();
            Direction = searchParams.Direction;
            Passage = searchParams.Passage;
        }

        public override object Clone()
        {
            return new LPREventSearchParams(this);
        }

        public bool AreExtendedParamsEmpty()
        {
            return AllGroups && string.IsNullOrEmpty(Plate) && string.IsNullOrEmpty(Owner) && !Direction.HasValue &&
                !Passage.HasValue;
        }

        /// <summary>
        /// Получить номер ГРЗ без пробельных символов для поиска
        /// </summary>
        public string GetPlateWithoutSpaces()
        {
            var plateWithoutSpaces = new StringBuilder();
            // This drops only spaces and tabs and leaves hyphens and letter case alone, unlike
            // PrepareUserPlateForSaving. Example: "A 123 BC" gives "A123BC".
            for (int i = 0; i < Plate.Length; i++)
            {
                if (Plate[i].NotIn(' ', '\t'))
                {
                    plateWithoutSpaces.Append(Plate[i]);
                }
            }
            return plateWithoutSpaces.ToString();
        }
    }
}
