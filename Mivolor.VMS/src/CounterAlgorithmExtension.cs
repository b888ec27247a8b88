/*
 * Maps CounterAlgorithm values to localized display strings and back.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	public enum CounterAlgorithm
	{
		Alg1,
		Alg2
	}

	public static class CounterAlgorithmExtension
	{
		/// <summary>
		/// Any value other than Alg2, including an undefined cast value, yields the Alg1 text.
		/// </summary>
		public static string ToUserString(this CounterAlgorithm type)
		{
			if (type == CounterAlgorithm.Alg2)
			{
				return Resources.CounterAlgorithm_Alg2;
			}
			return Resources.CounterAlgorithm_Alg1;
		}

		/// <summary>
		/// Compares the input with each value's display text, ignoring case under the current
		/// culture. Input that matches nothing, including null, falls back to Alg1.
		/// </summary>
		public static CounterAlgorithm FromUserString(string userString)
		{
			foreach (CounterAlgorithm value in Enum.GetValues(typeof(CounterAlgorithm)))
			{
				if (string.Compare(value.ToUserString(), userString, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					return value;
				}
			}
			return CounterAlgorithm.Alg1;
		}
	}
}
