/*
 * Builds a CultureInfo whose Parent chain runs through extra cultures. For example, new
 * FallbackCultureInfo("tr-TR", "en") gives tr-TR → tr → en → en's own parent.
 */
using System.Globalization;


namespace Mivolor.VMS
{
	public class FallbackCultureInfo : CultureInfo
	{
		public override CultureInfo Parent
		{
			get
			{
				return FallbackCulture ?? base.Parent;
			}
		}

		public FallbackCultureInfo FallbackCulture
		{
			get; private set;
		}

		public FallbackCultureInfo(string name, params string[] names) : base(name)
		{			
			if (names.Length > 0)
			{
				FallbackCulture	= new FallbackCultureInfo(this, names);
			}
		}

		/// <summary>
		/// Takes the neutral parent of sourceCulture and hangs the remaining names after it; names
		/// must be non-empty.
		/// </summary>
		private FallbackCultureInfo(CultureInfo sourceCulture, params string[] names) : base(sourceCulture.Parent.Name)
		{
			string[] namesOfFallbacks = new string[names.Length - 1];
			for (int i = 1; i < names.Length; i++)
			{
				namesOfFallbacks[i - 1] = names[i];
			}

			FallbackCulture	= new FallbackCultureInfo(names[0], namesOfFallbacks);
		}
	}
}
