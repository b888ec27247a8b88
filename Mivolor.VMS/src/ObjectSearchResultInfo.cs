using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	/// <summary>
	/// Результат выполения поиска объектов в архиве
	/// </summary>
	[Serializable]
	public class ObjectSearchResultInfo
	{
		/// <summary>
		/// Список результатов поиска
		/// </summary>
		public readonly List<ObjectSearchResult> Results;
		/// <summary>
		/// Дескриптор следующей страницы поиска. null, если следующей страницы нет
		/// </summary>
		public readonly ObjectSearchPageDescriptor NextPageDescriptor;

		#region Constructors

		/// <summary>
		/// Конструктор для результата без дескриптора следующей страницы
		/// </summary>
		/// <param name="results">Результаты</param>
		public ObjectSearchResultInfo(List<ObjectSearchResult> results)
			: this(results, null)
		{
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="results">Результаты</param>
		/// <param name="nextPageDescriptor">Дескриптор следующей страницы</param>
		public ObjectSearchResultInfo(List<ObjectSearchResult> results, ObjectSearchPageDescriptor nextPageDescriptor)
		{
			if( results == null ) {
				throw new ArgumentNullException();
			}
			// The list is stored as given and not copied, so later changes made by the caller show
			// up in Results.
			Results = results;
			// A null descriptor means there is no next page.
			NextPageDescriptor = nextPageDescriptor;
		}

		#endregion
	}
}
