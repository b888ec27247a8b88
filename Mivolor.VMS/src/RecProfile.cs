/*
 * Describes a recording profile as a named object with a description and an ordered list of
 * schedule lines, and supplies preset profile lists. Cloning deep-copies the lines, equality
 * compares them pairwise in order, and GetActualLine picks the first line whose schedule covers a
 * given moment.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	#region Class RecProfile

	/// <summary>
	/// Класс, описывающий профиль записи
	/// </summary>
	[Serializable]
	public class RecProfile : NamedObject
	{
		#region Fields

        private string					_description	= String.Empty;
		private System.Collections.Generic.List<RecProfileLine>	_lines			= new System.Collections.Generic.List<RecProfileLine>();

		#endregion

		#region Properties

        /// <summary>
		/// Описание
		/// </summary>
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = Kernel.CutString(value, 1024);
			}
		}

        /// <summary>
		/// Коллекция линий (расписаний записи)
		/// </summary>
		public System.Collections.Generic.List<RecProfileLine> Lines
		{
			get
			{
				return _lines;
			}
			set
			{
				// Assigning null stores an empty list, so code that enumerates Lines, such as the
				// copy constructor and GetActualLine, does not get a null from this setter.
				_lines = value ?? new System.Collections.Generic.List<RecProfileLine>();
			}
		}
        #endregion

        #region Constructors

        /// <summary>
		/// Создает объект типа <c>RecProfile</c>
		/// </summary>
		public RecProfile()
		{
		}

		/// <summary>
		/// Создает объект типа <c>RecProfile</c> на основе заранее созданного
		/// </summary>
		/// <param name="recProfile">Объект типа <c>RecProfile</c>, на основе которого создается новый</param>
		protected RecProfile(RecProfile recProfile)
			: base(recProfile)
		{
			Description = recProfile.Description;

			// Each line is cloned so that editing the copy's schedule leaves the source profile
			// unchanged.
			foreach (RecProfileLine line in recProfile.Lines)
			{
				Lines.Add((RecProfileLine)line.Clone());
			}
		}
		
        #endregion

        #region Overrides

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			RecProfile	b	= (RecProfile)obj;

			// The count check comes before the pairwise loop so that b.Lines[i] stays in range.
			// Lines are matched by position, so the same lines in a different order make two
			// profiles unequal.
			if (	Description != b.Description
				||	Lines.Count != b.Lines.Count)
			{
				return false;
			}

			for (int i = 0; i < _lines.Count; i++)
			{
				if (!_lines[i].Equals(b.Lines[i]))
				{
					return false;
				}
			}

			return true;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			return new RecProfile(this);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Creates three profiles, Constant, Motion and Demand, each with a fresh ID, a name taken
		/// from resources and one line of that type at 60 fps. Each line keeps its defaults: all
		/// week days, and StartTime equal to EndTime, which RecProfileLine.SupportsTime treats as
		/// the whole day.
		/// </summary>
		public static System.Collections.Generic.List<RecProfile> CreateDefaultProfiles()
		{
			RecProfileWriteType[]	writeTypes	= new RecProfileWriteType[] { RecProfileWriteType.Constant, RecProfileWriteType.Motion, RecProfileWriteType.Demand };
			System.Collections.Generic.List<RecProfile>			defaultProfiles = new System.Collections.Generic.List<RecProfile>();

			foreach (RecProfileWriteType wt in writeTypes)
			{
                RecProfile rp = new RecProfile();

                rp.ID	= Guid.NewGuid();
                if (wt == RecProfileWriteType.Constant)
				{
					rp.Name	= Resources.RecProfile_ConstantProfileName;
                }
                else if (wt == RecProfileWriteType.Motion)
                {
                    rp.Name = Resources.RecProfile_MotionProfileName;
                }
                else
                {
                    rp.Name = Resources.RecProfile_DemandProfileName;
                }

                defaultProfiles.Add(rp);

                // создаем для профиля линию записи, соответствующую режиму записи и скоростью записи по-умолчанию
                RecProfileLine rpLine  = new RecProfileLine();

                rpLine.Fps				= 60;
				rpLine.Type				= wt;

				rp.Lines.Add(rpLine);
			}

			return defaultProfiles;
		}

		/// <summary>
		/// Creates six Demand profiles at 5, 10, 15, 20, 25 and 30 fps. The fps is formatted with
		/// D2, so 5 appears as "05" in the name. Each call makes new IDs, so profiles from repeated
		/// calls are not equal to earlier ones.
		/// </summary>
		public static System.Collections.Generic.List<RecProfile> CreateDefaultProfilesForUpdateTo_1_7_8_0()
        {
			int[] defaultFpsFixes = new int[] { 5, 10, 15, 20, 25, 30 };
            System.Collections.Generic.List<RecProfile> defaultProfiles = new System.Collections.Generic.List<RecProfile>();

            for (int i = 0; i < defaultFpsFixes.Length; i++)
            {
                RecProfile rp	= new RecProfile();

                rp.ID			= Guid.NewGuid();
                rp.Name			= String.Format(Resources.RecProfile_DemandProfileNameX1, defaultFpsFixes[i].ToString("D2"));

                defaultProfiles.Add(rp);

                RecProfileLine rpLine	= new RecProfileLine();

                rpLine.Fps				= defaultFpsFixes[i];
				rpLine.Type				= RecProfileWriteType.Demand;

				rp.Lines.Add(rpLine);
            }

            return defaultProfiles;
        }
        

        /// <summary>
        /// Returns the first line in list order whose days and time window contain time, so earlier
        /// lines win when windows overlap; returns null when no line matches or Lines is empty.
        /// </summary>
        public RecProfileLine GetActualLine(DateTime time)
        {
            foreach (RecProfileLine line in Lines)
            {
                if (line.SupportsTime(time))
                {
                    return line;
                }
            }

            return null;
        }

        #endregion
    }

    #endregion
}
