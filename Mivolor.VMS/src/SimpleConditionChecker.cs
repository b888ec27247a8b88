using System;
using System.Reflection;

namespace Mivolor.VMS
{
	/// <summary>
	/// Compares a named public field or property, or a plain value, with the string value of a
	/// SimpleCondition. Null means the check could not be made.
	/// </summary>
	public static class SimpleConditionChecker
	{
		#region Public methods
		/// <summary>
		/// Возращает сравнивает указанное поле объекта с заданным условием.
		/// </summary>
		/// <param name="someObject">Объект с полем, значение которого следует проверить.</param>
		/// <param name="condition">Условие, с которым необходимо сравнить значение поля.</param>
		/// <returns>Результат проверки или null, если проверить не удалось.</returns>
		public static bool? CheckField(object someObject, SimpleCondition condition)
		{
			if (someObject == null || condition == null)
			{
				return null;
			}

			// Only public instance fields are searched. The name match ignores case and the first
			// match wins.
			foreach (FieldInfo field in someObject.GetType().GetFields())
			{
				if (field.Name.Equals(condition.Variable, StringComparison.OrdinalIgnoreCase))
				{
					return CheckValues(field.GetValue(someObject), condition.Value, condition.Operator);
				}
			}

			// No field with that name exists, so the check cannot be made.
			return null;
		}

		/// <summary>
		/// Возращает сравнивает указанное значение объекта с заданным условием.
		/// </summary>
		/// <param name="someObject">Объект со значением, которое следует проверить.</param>
		/// <param name="condition">Условие, с которым необходимо сравнить значение.</param>
		/// <returns>Результат проверки или null, если проверить не удалось.</returns>
		public static bool? CheckProperty(object someObject, SimpleCondition condition)
		{
			if (someObject == null || condition == null)
			{
				return null;
			}

			// Public properties are read with no index arguments; an indexer whose name matched
			// would throw when read.
			foreach (PropertyInfo property in someObject.GetType().GetProperties())
			{
				if (property.Name.Equals(condition.Variable, StringComparison.OrdinalIgnoreCase))
				{
					return CheckValues(property.GetValue(someObject, null), condition.Value, condition.Operator);
				}
			}

			return null;
		}

		/// <summary>
		/// Возращает сравнивает указанное значение с заданным условием.
		/// </summary>
		/// <param name="value">Проверяемое значение.</param>
		/// <param name="condition">Условие, с которым необходимо сравнить значение.</param>
		/// <returns>Результат проверки или null, если проверить не удалось.</returns>
		public static bool? CheckValue(object value, SimpleCondition condition)
		{
			// A null value gives null here, unlike CheckValues, where a null against a null
			// condition value counts as a match.
			if (value == null || condition == null)
			{
				return null;
			}

			return CheckValues(value, condition.Value, condition.Operator);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Сравнивает значение с эталонным (строковым представлением) в соответствии с указанным оператором.
		/// </summary>
		private static bool? CheckValues(object fieldValue, string value, SimpleConditionOperator oper)
		{
			// The three null checks come first so that the type branches below can call GetType on
			// fieldValue. A null on only one side is a mismatch, and null on both sides is a
			// match.
			if (fieldValue == null && value != null)
			{
				return false;
			}
			
			if (fieldValue != null && value == null)
			{
				return false;
			}

			if (fieldValue == null && value == null)
			{
				return true;
			}

			if (fieldValue.GetType() == typeof(Int32))
			{
				int valueInt;
				
				// A condition value that cannot be parsed makes the check false rather than null,
				// so the condition counts as not met.
				if (!Int32.TryParse(value, out valueInt))
				{
					return false;
				}

				return Compare((int)fieldValue, valueInt, oper);
			}

			// An enum is compared by its numeric value, so the condition must hold a number; "3"
			// matches the member whose value is 3, and a member name fails to parse. The unboxing
			// cast to int works only for enums whose underlying type is int.
			if (fieldValue.GetType().IsEnum)
			{
				int valueInt;
				
				if (!Int32.TryParse(value, out valueInt))
				{
					return false;
				}

				return Compare((int)fieldValue, valueInt, oper);
			}

			if (fieldValue.GetType() == typeof(Decimal))
			{
				decimal valueDecimal;
				
				// Parsing uses the current culture, so the decimal separator in the condition has
				// to match that culture.
				if (!Decimal.TryParse(value, out valueDecimal))
				{
					return false;
				}

				return Compare((decimal)fieldValue, valueDecimal, oper);
			}

			if (fieldValue.GetType() == typeof(Single))
			{
				float valueSingle;
				
				if (!Single.TryParse(value, out valueSingle))
				{
					return false;
				}

				return Compare((float)fieldValue, valueSingle, oper);
			}

			if (fieldValue.GetType() == typeof(Double))
			{
				double valueDouble;
				
				if (!Double.TryParse(value, out valueDouble))
				{
					return false;
				}

				return Compare((double)fieldValue, valueDouble, oper);
			}

			if (fieldValue.GetType() == typeof(bool))
			{
				bool fieldBool = (bool)fieldValue;

				// Any string other than true, 1, yes or y (ignoring case) is read as false, so a
				// bool check never fails to parse.
				bool valueBool = value.In(StringComparison.OrdinalIgnoreCase, "true", "1", "yes", "y");

				return Compare(fieldBool, valueBool, oper);
			}

			if (fieldValue.GetType() == typeof(Guid))
			{
				Guid fieldGuid = (Guid)fieldValue;
			
				Guid valueGuid;
				if (!Guid.TryParse(value, out valueGuid))
				{
					return false;
				}

				return Compare(fieldGuid, valueGuid, oper);
			}

			if (fieldValue.GetType() == typeof(String))
			{
				string fieldStr = fieldValue.ToString();

				// Strings are compared with the default CompareTo, which uses the current culture
				// and is case-sensitive.
				string valueStr = value;

				return Compare(fieldStr, valueStr, oper);
			}

			// Types not handled above, such as DateTime or long, cannot be checked.
			return null;
		}

		/// <summary>
		/// Выполняет сравнение двух объектов,
		/// реализующих интерфейс IComparable с заданным оператором.
		/// </summary>
		private static bool? Compare<T>(T value1, T value2, SimpleConditionOperator oper)
			where T : IComparable<T>
		{
			// An operator outside the six listed falls through and gives null, meaning the check
			// could not be made.
			switch (oper)
			{
				case SimpleConditionOperator.Equal:
					{
						return value1.CompareTo(value2) == 0;
					}

				case SimpleConditionOperator.NotEqual:
					{
						return value1.CompareTo(value2) != 0;
					}

				case SimpleConditionOperator.Greater:
					{
						return value1.CompareTo(value2) > 0;
					}

				case SimpleConditionOperator.GreaterOrEqual:
					{
						return value1.CompareTo(value2) >= 0;
					}

				case SimpleConditionOperator.Less:
					{
						return value1.CompareTo(value2) < 0;
					}

				case SimpleConditionOperator.LessOrEqual:
					{
						return value1.CompareTo(value2) <= 0;
					}
			}

			return null;
		}
		#endregion
	}
}
