using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Structure describing additional information necessary for AddHost method 
	/// </summary>
	[Serializable]
	public class AddHostAdditionalInfo
	{
		/// <summary>
		/// Gets user and password hash
		/// </summary>
		public readonly NamePasswordHashPair AuthPair;

		public AddHostAdditionalInfo(NamePasswordHashPair authPair)
		{
			// A credential pair is required, so a null argument throws.
			if (authPair == null) {
				throw new ArgumentNullException();
			}

			AuthPair = authPair;
		}
	}
}
