using System;
using System.Text;

namespace Mivolor.VMS
{
	/// <summary>
	/// Методы-расширения для типа String
	/// </summary>
	public static class StringExtension
	{
		/// <summary>
		/// Заменяет все вхождения заданной подстроки string в текущей строке string на 
		/// указанную.
		/// </summary>
		/// <param name="oldValue">Удаляемая подстрока</param>
		/// <param name="newValue">Подстрока, заменяющая oldValue</param>
		/// <param name="comparison">Правила поиска: с учетом и без учета регистра и т.д.</param>
		/// <returns>Новая строка, эквивалентная текущей, но с заменой указанных подстрок</returns>
		public static string Replace(this string str, string oldValue, string newValue, StringComparison comparison) 
		{
			if (oldValue == null || newValue == null)
				throw new ArgumentNullException();

			// An empty oldValue would make IndexOf return 0 forever and loop without end, so the
			// string is returned unchanged.
			if (oldValue.Length == 0)
				return str;

			StringBuilder sb = new StringBuilder();

			int previousIndex = 0;
			int index = str.IndexOf(oldValue, comparison);
			while (index != -1) 
			{
				sb.Append(str.Substring(previousIndex, index - previousIndex));
				sb.Append(newValue);
				// The search continues after the replaced text, so newValue containing oldValue is
				// not replaced again and matches do not overlap.
				index += oldValue.Length;

				previousIndex = index;
				index = str.IndexOf(oldValue, index, comparison);
			}
			sb.Append(str.Substring(previousIndex));

			return sb.ToString();
		}
	}
}
