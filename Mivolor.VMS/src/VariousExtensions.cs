using System;

namespace Mivolor.VMS
{

	//*********************************************************************
	/// <summary>
	/// Различные методы-расширения
	/// </summary>
	public static class VariousExtensions
	{		
		//*********************************************************************
		public static bool In<T>(this T thisObject, params T[] objectList)
		{
			if(objectList == null)
				return false;
			foreach (T item in objectList)
			{
				// A null thisObject throws here when objectList is not empty.
				if (thisObject.Equals(item))
					return true;
			}
			return false;
		}
		
		//*********************************************************************
		public static bool NotIn<T>(this T thisObject, params T[] objectList)
		{
			return !In(thisObject, objectList);
		}
		
		//*********************************************************************
		public static bool In(this string thisObject, StringComparison comparision, params string[] objectList)
		{
			if(objectList == null)
				return false;
			foreach (string item in objectList)
			{
				if (thisObject.Equals(item, comparision))
					return true;
			}
			return false;
		}
		
		//*********************************************************************
		public static bool NotIn(this string thisObject, StringComparison comparision, params string[] objectList)
		{
			return !In(thisObject, comparision, objectList);
		}
		
		//*********************************************************************
		/// <remarks>
		/// Проверка обязательно должна быть через string.IsNullOrEmpty(str), потому что VisualStudio
		/// почему-то подчеркивает нечеловечески корявым образом 
		/// если стоит просто string.IsNullOrEmpty(str).
		/// Разница в том, что у метода string.IsNullOrEmpty должен быть параметр типа string.<br/>
		/// Больше таких расширений типом string-а не делаем, т.к. выше будет точно так же некрасиво выглядеть.
		/// </remarks>
		public static bool IsEmptyOrWhiteSpace(this string str)
		{
			if (string.IsNullOrEmpty(str))
				return true; 
			
			// A null or empty string, or one made only of whitespace, counts as empty.
			return str.Trim().Length == 0;
		}
		
		//*********************************************************************
		public static bool BetweenEE<T>(this T thisObject, T fromValue, T toValue) where T: IComparable
		{
			return thisObject.CompareTo(fromValue) > 0 && thisObject.CompareTo(toValue) < 0;
		}
		
		//*********************************************************************
		public static bool BetweenEI<T>(this T thisObject, T fromValue, T toValue) where T: IComparable
		{
			return thisObject.CompareTo(fromValue) > 0 && thisObject.CompareTo(toValue) <= 0;
		}
		
		//*********************************************************************
		public static bool BetweenIE<T>(this T thisObject, T fromValue, T toValue) where T: IComparable
		{
			return thisObject.CompareTo(fromValue) >= 0 && thisObject.CompareTo(toValue) < 0;
		}
		
		//*********************************************************************
		public static bool BetweenII<T>(this T thisObject, T fromValue, T toValue) where T: IComparable
		{
			return thisObject.CompareTo(fromValue) >= 0 && thisObject.CompareTo(toValue) <= 0;
		}
		
		//*********************************************************************
		public static bool Contains(this string str, string value, StringComparison comparisonType)
		{
			return (str.IndexOf(value, comparisonType) != -1) ;
		}
		
		//*********************************************************************
		public static bool ContainsOrdinalIgnoreCase(this string str, string value)
		{
			return str.IndexOf(value, StringComparison.OrdinalIgnoreCase) != -1;
		}
		
		//*********************************************************************
		public static bool ContainsCurrentCultureIgnoreCase(this string str, string value)
		{
			return str.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) != -1;
		}
		
		//*********************************************************************
		/// <summary>
		/// Возвращает значение, ограниченное указанным минимумом и указанным максимумом.
		/// </summary>
		public static T LimitToRange<T>(this T value, T min, T max) where T : IComparable<T>
		{
			// If min is greater than max, a value below min returns min. This check comes before
			// the max check, so it takes priority.
			if (value.CompareTo(min) < 0) 
				return min;

			return value.CompareTo(max) > 0 ? max : value;
		}
		
		//*********************************************************************
		/// <summary>
		/// Проверяет, является ли значение либо пустым (NULL), либо истинным (TRUE)
		/// </summary>
		/// <param name="value">Любой логический (двоичный) тип</param>
		public static bool IsNullOrTrue(this bool? value)
		{
		    return value == null || value.GetValueOrDefault();
		}
		
		//*********************************************************************
		/// <summary>
		/// Проверяет, является ли значение либо пустым (NULL), либо ложным (FALSE)
		/// </summary>
		/// <param name="value">Любой логический (двоичный) тип</param>
		public static bool IsNullOrFalse(this bool? value)
		{
		    return value == null || value.GetValueOrDefault() == false;
		}
	}
}
