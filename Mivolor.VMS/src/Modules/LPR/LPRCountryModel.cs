/*
 * Holds one licence-plate country setting: its ID, whether the model is enabled, and its priority.
 * It also maps country IDs to display names taken from the project resources. Clone goes through
 * the copy constructor, and all three values are copied, so a clone can be changed without
 * affecting its source. Name lookup ignores case and returns a question mark for IDs it does not
 * know.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS.Modules.LPR
{
	/// <summary>
	/// Информация о стране.
	/// </summary>
	[Serializable]
	public class LPRCountryModel : ICloneable
	{
		#region Поля

		/// <summary>
		/// Идентификатор страны (Uppercase).
		/// </summary>
		private String _id = String.Empty;

		#endregion
		#region Свойства

		/// <summary>
		/// Идентификатор страны (Uppercase).
		/// </summary>
		public String ID
		{
			get { return _id; }
			// A null assignment is stored as an empty string, which keeps GetCountryName() from
			// throwing. No case conversion happens here; the lookup upper-cases the ID itself.
			set { _id = value ?? String.Empty; }
		}

		/// <summary>
		/// Флаг использования модели при распознавании.
		/// </summary>
		public Boolean IsEnabled { get; set; }

		/// <summary>
		/// Приоритет страны (чем он выше - тем скорее начнём поиск с этой модели).
		/// </summary>
		public Int32 Priority { get; set; }

		#endregion
		#region Конструктор

		/// <summary>
		/// Конструктор.
		/// </summary>
		public LPRCountryModel() { }

		/// <summary>
		/// Конструктор копии.
		/// </summary>
		public LPRCountryModel(LPRCountryModel info)
		{
			// A null source throws instead of producing a default model.
			if (info == null)
				throw new ArgumentNullException();

			// Copies the backing field directly. Strings are immutable, so sharing the reference
			// does not tie the two copies together.
			_id = info._id;
			IsEnabled = info.IsEnabled;
			Priority = info.Priority;
		}

		#endregion
		#region ICloneable

		/// <summary>
		/// Копирование объекта.
		/// </summary>
		public Object Clone()
		{
			// Returns a new instance built by the copy constructor. Callers must cast the Object
			// result back to LPRCountryModel.
			return new LPRCountryModel(this);
		}

		#endregion
		#region Методы

		/// <summary>
		/// Получить имя страны.
		/// </summary>
		public String GetCountryName()
		{
			// Passes the current ID to the static lookup. The setter and the constructors keep ID
			// non-null, so the null check there is normally not hit.
			return GetCountryName(ID);
		}


		/// <summary>
		/// Получить имя страны по ID.
		/// </summary>
		public static String GetCountryName(String id)
		{
			// Only null is rejected; any other string, however short, is looked up.
			if (id == null)
				throw new ArgumentNullException();

			// Upper-casing with the invariant culture makes the match case-insensitive and
			// independent of the current culture. For example, "ru" and "Ru" both reach the RU
			// case.
			switch (id.ToUpperInvariant())
			{
				case "ABH": return Resources.LPRCountryModel_ABH;
				case "AE": return Resources.LPRCountryModel_AE;
				case "AM": return Resources.LPRCountryModel_AM;
				case "AZ": return Resources.LPRCountryModel_AZ;
				case "BE": return Resources.LPRCountryModel_BE;
				case "BG": return Resources.LPRCountryModel_BG;
				case "BY": return Resources.LPRCountryModel_BY;
				case "CH": return Resources.LPRCountryModel_CH;
				case "CZ": return Resources.LPRCountryModel_CZ;
				case "DE": return Resources.LPRCountryModel_DE;
				case "DNR": return Resources.LPRCountryModel_DNR;
				case "ES": return Resources.LPRCountryModel_ES;
				case "EST": return Resources.LPRCountryModel_EST;
				case "EU": return Resources.LPRCountryModel_EU;
				case "FI": return Resources.LPRCountryModel_FI;
				case "FR": return Resources.LPRCountryModel_FR;
				case "GB": return Resources.LPRCountryModel_GB;
				case "GE": return Resources.LPRCountryModel_GE;
				case "GR": return Resources.LPRCountryModel_GR;
				case "HK": return Resources.LPRCountryModel_HK;
				case "HU": return Resources.LPRCountryModel_HU;
				case "IE": return Resources.LPRCountryModel_IE;
				case "ISR": return Resources.LPRCountryModel_ISR;
				case "ITA": return Resources.LPRCountryModel_ITA;
				case "KG": return Resources.LPRCountryModel_KG;
				case "KR": return Resources.LPRCountryModel_KR;
				case "KW": return Resources.LPRCountryModel_KW;
				case "KZ": return Resources.LPRCountryModel_KZ;
				case "LT": return Resources.LPRCountryModel_LT;
				case "LU": return Resources.LPRCountryModel_LU;
				case "LV": return Resources.LPRCountryModel_LV;
				case "MAR": return Resources.LPRCountryModel_MAR;
				case "MD": return Resources.LPRCountryModel_MD;
				case "ME": return Resources.LPRCountryModel_ME;
				case "MNG": return Resources.LPRCountryModel_MNG;
				case "NL": return Resources.LPRCountryModel_NL;
				case "OS": return Resources.LPRCountryModel_OS;
				case "PL": return Resources.LPRCountryModel_PL;
				case "PT": return Resources.LPRCountryModel_PT;
				case "QA": return Resources.LPRCountryModel_QA;
				case "RKS": return Resources.LPRCountryModel_RKS;
				case "RO": return Resources.LPRCountryModel_RO;
				case "RU": return Resources.LPRCountryModel_RU;
				case "SE": return Resources.LPRCountryModel_SE;
				case "TH": return Resources.LPRCountryModel_TH;
				case "TJ": return Resources.LPRCountryModel_TJ;
				case "TM": return Resources.LPRCountryModel_TM;
				case "TR": return Resources.LPRCountryModel_TR;
				case "UA": return Resources.LPRCountryModel_UA;
				case "UG": return Resources.LPRCountryModel_UG;
				case "UZ": return Resources.LPRCountryModel_UZ;
				case "VN": return Resources.LPRCountryModel_VN;

				// IDs without a case return a question mark instead of throwing, so callers always
				// get a string.
				default: return "?";
			}
		}

		#endregion
	}
}
