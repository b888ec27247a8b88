/*
 * Turns a password into a reversible string and back. Both directions build a TripleDES key from
 * the MD5 digest of the same constant and use ECB mode, so DecryptPassword recovers text only from
 * strings that EncryptPassword produced. The results carry a leading '$', and that character is
 * all IsAlternatePassword checks.
 */
using System;
using System.Security.Cryptography;

using CryptSys		= System.Security.Cryptography;


namespace Mivolor.VMS
{
	[System.Serializable]
	public static class AlternatePasswordHasher
	{
		private const string	SECRET_KEY 		= "<SECRET_KEY>";
		private const char	STARTER_CHAR	= '$';

		public static string EncryptPassword(string password)
		{
			if (password == null) { throw new ArgumentNullException(); }

			using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider())
			using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
			{
				// MD5 yields 16 bytes, which TripleDES accepts as a two-part key; encryption and
				// decryption must derive it the same way.
				tdes.Key	= md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(SECRET_KEY));
				tdes.Mode	= CryptSys.CipherMode.ECB;
				using (System.Security.Cryptography.ICryptoTransform encryptor = tdes.CreateEncryptor())
				{
					byte[] buffer	=  System.Text.Encoding.UTF8.GetBytes(password);
					byte[] encrypted=  encryptor.TransformFinalBlock(buffer, 0, buffer.Length);
					return string.Format("{0}{1}", STARTER_CHAR, Convert.ToBase64String(encrypted));
				}
			}
		}

		public static string DecryptPassword(string passwordHash)
		{
			if (passwordHash == null) { throw new ArgumentNullException(); }

			// TrimStart strips every leading '$', and Base64 text never contains '$'; malformed
			// Base64 throws FormatException.
			byte[]	buffer	= Convert.FromBase64String(passwordHash.TrimStart(STARTER_CHAR));
			using (TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider())
			using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
			{
				tdes.Key	= md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(SECRET_KEY));
				tdes.Mode	= System.Security.Cryptography.CipherMode.ECB;
				using (System.Security.Cryptography.ICryptoTransform decryptor = tdes.CreateDecryptor())
				{
					byte[] decrypted= decryptor.TransformFinalBlock(buffer, 0, buffer.Length);
					return System.Text.Encoding.UTF8.GetString(decrypted);
				}
			}
		}

		public static bool IsAlternatePassword(string password)
		{
			// Null or empty input counts as a plain password.
			return !string.IsNullOrEmpty(password) && (password[0] == STARTER_CHAR);
		}
	}
}
