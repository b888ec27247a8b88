/*
 * Describes a user's multi-camera view as a grid of RowCount by ColumnCount. It holds a list of
 * cells, each with a row and column span, plus microphone states, an owner, a sharing flag and an
 * order index. Instances are built by the static factories, which create square grids and name
 * them through GenerateDefaultProfileName or GetUserDescription, or are copied through Clone.
 * GetCellsDescription turns the cell spans into a string that GetUserDescription matches against
 * known layouts. Equality compares the base object, owner, sizes, index, cells and mic states,
 * while the hash uses only ID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
	/// <summary>
	/// Определяет профиль сложного вида
	/// </summary>
	[Serializable]
	public sealed class ViewProfile : NamedObject
	{
		private List<ViewProfileCell> _cells = new List<ViewProfileCell>();

		private List<ViewProfileMicState> _micStates = new List<ViewProfileMicState>();

		private int _rowCount = 1;
		private int _columnCount = 1;

		private int _index;

		/// <summary>
		/// ID пользователя, которому принадлежит данный профиль
		/// </summary>
		public Guid UserID { get; set; }

		/// <summary>
		/// Признак, разделён ли данный вид с другими пользователями
		/// </summary>
		public bool IsShared { get; set; }

		/// <summary>
		/// Количество строк
		/// </summary>
		public int RowCount
		{
			get { return _rowCount; }
			set
			{
				// Values below 1 throw instead of being clamped, so a grid cannot be set to zero
				// rows; ColumnCount follows the same rule.
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException();
				}
				_rowCount = value;
			}
		}

		/// <summary>
		/// Количество столбцов
		/// </summary>
		public int ColumnCount
		{
			get { return _columnCount; }
			set
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException();
				}
				_columnCount = value;
			}
		}

		/// <summary>
		/// Ячейки в сложном виде
		/// </summary>
		public List<ViewProfileCell> Cells
		{
			get { return _cells; }
			// Null is replaced by an empty list, so callers can add cells without a null check.
			set { _cells = value ?? new List<ViewProfileCell>(); }
		}

		public List<ViewProfileMicState> MicStates
		{
			get { return _micStates; }
			set { _micStates = value ?? new List<ViewProfileMicState>(); }
		}

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

        public ViewProfile() { }

        private ViewProfile(ViewProfile view) : base(view)
        {
            UserID = view.UserID;
            IsShared = view.IsShared;
            RowCount = view.RowCount;
            ColumnCount = view.ColumnCount;
            Index = view.Index;

            // Cells and mic states are copied item by item through CloneAllItems instead of
            // sharing the lists.
            _cells = view.Cells.CloneAllItems();
            _micStates = view.MicStates.CloneAllItems();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            if(!base.Equals(obj))
            {
                return false;
            }

            ViewProfile view = (ViewProfile)obj;

            // Cell counts are compared before AreItemsEqual, so lists of different length fail
            // early.
            return UserID == view.UserID && IsShared == view.IsShared && RowCount == view.RowCount &&
                   ColumnCount == view.ColumnCount && Index == view.Index && Cells.Count == view.Cells.Count &&
                   Cells.AreItemsEqual(view.Cells) && MicStates.AreItemsEqual(view.MicStates);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

	    public override object Clone()
	    {
		    return new ViewProfile(this);
	    }

	    /// <summary>
        /// Возвращает строковую репрезентацию ячеек вида
        /// </summary>
        public string GetCellsDescription()
        {
            string result = string.Empty;

                foreach (ViewProfileCell cell in _cells)
                {
                    // Spans are joined with ';' in list order. For example, cells 2x2 and 1x1 give
                    // "2x2;1x1", and an empty list gives an empty string.
                    result += (result == string.Empty ? string.Empty : ";") + string.Format("{0}x{1}", cell.RowSpan, cell.ColSpan);
                }
            
                return result;
        }

        /// <summary>
        /// Возвращает описание профиля для отображения пользователю
        /// </summary>
        public string GetUserDescription()
        {
            string description = GetCellsDescription();

            // Matching depends on the exact cell order, not on the grid size. A layout with its
            // large cell in another position, such as "1x1;2x2;..." instead of "2x2;1x1;...",
            // falls to "n * m".
            switch (description)
            {
                case "1x1":
                    return "1 x 1";

                case "1x1;1x1":
                    return "1 x 2";

                case "1x1;1x1;1x1;1x1":
                    return "2 x 2";

                case "2x2;1x1;1x1;1x1;1x1;1x1":
                    return "5 + 1";

                case "2x2;2x2;1x1;1x1;2x2;1x1;1x1":
                    return "4 + 3";

                case "3x3;1x1;1x1;1x1;1x1;1x1;1x1;1x1":
                    return "7 + 1";

                case "1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1":
                    return "3 x 3";

                case "2x2;1x1;1x1;1x1;1x1;1x1;1x1;2x2;1x1;1x1":
                    return "8 + 2";

                case "1x1;1x1;1x1;1x1;1x1;2x2;1x1;1x1;1x1;1x1;1x1;1x1;1x1":
                    return "12 + 1";

                case "1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1":
                    return "4 x 4";

                case "1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1;1x1":
                    return "5 x 5";

                default:
                    return "n * m";
            }
        }

        public override string ToString()
        {
            return Name;
        }

		/// <summary>
		/// Создает профили по умолчанию для указанного пользователя
		/// </summary>
		public static List<ViewProfile> CreateDefaultProfiles(Guid userId)
		{
			// rc[i] is the side of the square grid for cells[i], whose entries are square spans.
			// Each layout's span areas sum to rc[i] squared: for example, index 2 has 4 + 5 × 1 =
			// 9 for a 3x3 grid. rc and cells must keep the same length.
			int[] rc = { 1, 2, 3, 4, 4, 3, 4, 4, 4, };

			int[][] cells = new int[][]
			{
				new int[] { 1, },
				new int[] { 1, 1, 1, 1, },
				new int[] { 2, 1, 1, 1, 1, 1, },
				new int[] { 2, 2, 1, 1, 2, 1, 1, },
				new int[] { 3, 1, 1, 1, 1, 1, 1, 1, },
				new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, },
				new int[] { 2, 1, 1, 1, 1, 1, 1, 2, 1, 1, },
				new int[] { 1, 1, 1, 1, 1, 2, 1, 1, 1, 1, 1, 1, 1, },
				new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, },
			};

			List<ViewProfile> result = new List<ViewProfile>();

			for (int i = 0; i < rc.Length; ++i)
			{
				var prof = new ViewProfile
				{
					ID = Guid.NewGuid(),
					RowCount = rc[i],
					ColumnCount = rc[i],
					UserID = userId,
					Index = i
				};

				// Each number n becomes an n-by-n cell, so the entry 3 in index 4 takes nine slots
				// of the 4x4 grid.
				foreach (var rowcol in cells[i])
				{
					prof.Cells.Add(new ViewProfileCell { RowSpan = rowcol, ColSpan = rowcol });
				}

				// Names come from the cell count, not the layout, so index 4 (eight cells) and
				// index 2 (six cells) get count-based names.
				prof.Name = GenerateDefaultProfileName(prof);
				result.Add(prof);
			}

			return result;
		}

		public static List<ViewProfile> CreateSimpleProfilesX5(Guid userId)
		{
			var profiles = new List<ViewProfile>();
			int index = 0;

			// Builds five plain grids, from 1x1 to 5x5, each filled with width squared single
			// cells; for example, width 3 gives nine cells. The profiles are indexed 0 to 4.
			for (int width = 1; width <= 5; width++)
			{
			    var profile = new ViewProfile
			    {
			        ID = Guid.NewGuid(),
			        RowCount = width,
			        ColumnCount = width,
			        UserID = userId,
			        Index = index++,
			    };

			    for (int j = 0; j < width*width; j++)
			    {
			        profile.Cells.Add(new ViewProfileCell {RowSpan = 1, ColSpan = 1});
			    }

                profile.Name = GenerateDefaultProfileName(profile);
			    profiles.Add(profile);
			}

			return profiles;
		}

		public static string GenerateDefaultProfileName(ViewProfile profile)
		{
			if (profile == null)
			{
				throw new ArgumentNullException();
			}

			int cnt = profile.Cells.Count;

			// A count of 1 uses its own resource. Counts 2 to 4 use one format, and every other
			// count, including 0, uses another; both formats receive the count as their argument.
			if (cnt == 1)
			{
				return Properties.Resources.ViewProfile_OneCamera;
			}
			else if (cnt.In(2, 3, 4))
			{
				return string.Format(Properties.Resources.ViewProfile_NCameryX1, cnt);
			}
			else
			{
				return string.Format(Properties.Resources.ViewProfile_NCamerX1, cnt);
			}
		}

		public static ViewProfile CreateOneCellProfile(Guid userId)
		{
			var prof = new ViewProfile
			{
				ID = Guid.NewGuid(),
				RowCount = 1,
				ColumnCount = 1,
				UserID = userId
			};
            prof.Cells.Add(new ViewProfileCell {RowSpan = 1, ColSpan = 1});
			// Unlike the other factories, the name comes from GetUserDescription, which yields "1
			// x 1" for this single cell. Index stays 0.
			prof.Name = prof.GetUserDescription();

			return prof;
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// A null mic state list after deserialization is replaced, so MicStates returns an
			// empty list; Cells gets no such check here.
			if (_micStates == null)
			{
				_micStates = new List<ViewProfileMicState>();
			}
		}
	}
}
