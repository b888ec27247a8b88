using System.Collections.Generic;
using System.Text;

namespace Mivolor.VMS
{
	/// <summary>
	/// Turns Russian (Cyrillic) letters into Latin ones so a name can be used in file paths and
	/// URLs. Other characters are kept as they are; a capital letter gives a capitalised Latin
	/// group, for example "Щука" gives "Shchuka".
	/// </summary>
	public static class RuTransliterator
	{
		private static readonly Dictionary<char, string> _letters = new Dictionary<char, string>
		{
			{ 'а', "a" }, { 'б', "b" }, { 'в', "v" }, { 'г', "g" }, { 'д', "d" }, { 'е', "e" },
			{ 'ё', "e" }, { 'ж', "zh" }, { 'з', "z" }, { 'и', "i" }, { 'й', "y" }, { 'к', "k" },
			{ 'л', "l" }, { 'м', "m" }, { 'н', "n" }, { 'о', "o" }, { 'п', "p" }, { 'р', "r" },
			{ 'с', "s" }, { 'т', "t" }, { 'у', "u" }, { 'ф', "f" }, { 'х', "kh" }, { 'ц', "ts" },
			{ 'ч', "ch" }, { 'ш', "sh" }, { 'щ', "shch" }, { 'ъ', "" }, { 'ы', "y" }, { 'ь', "" },
			{ 'э', "e" }, { 'ю', "yu" }, { 'я', "ya" }
		};

		public static string RussianToEnglish(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			StringBuilder result = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				char lower = char.ToLowerInvariant(c);
				string latin;
				if (!_letters.TryGetValue(lower, out latin))
					result.Append(c);
				else if (lower != c && latin.Length > 0)
					result.Append(char.ToUpperInvariant(latin[0])).Append(latin, 1, latin.Length - 1);
				else
					result.Append(latin);
			}
			return result.ToString();
		}
	}
}
