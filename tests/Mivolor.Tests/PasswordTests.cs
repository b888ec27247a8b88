using System;
using System.Text.RegularExpressions;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// L12: a new password is checked against the group's policy (and the user told why it fails);
	/// passwords are stored as hashes, or in the alternate reversible form marked by '$'.
	/// </summary>
	public class PasswordTests
	{
		private static PasswordPolicy StrictPolicy() => new PasswordPolicy
		{
			RequiredLength = 8, RequiredUniqueChars = 5,
			RequireDigits = true, RequireLowercase = true, RequireUppercase = true, RequireSpecial = true
		};

		[Fact]
		public void PolicyAcceptsOnlyPasswordsMeetingEveryRule()
		{
			var policy = StrictPolicy();

			Assert.True( policy.MeetsStrengthRequirements( "Passw0rd!" ) );
			Assert.Equal( string.Empty, policy.GetPasswordStrengthErrorMessage( "Passw0rd!" ) );

			Assert.False( policy.MeetsStrengthRequirements( "Pa0!xyz" ) );
			Assert.False( policy.MeetsStrengthRequirements( "Aa0!Aa0!" ) );
			Assert.False( policy.MeetsStrengthRequirements( "Password!" ) );
			Assert.False( policy.MeetsStrengthRequirements( "PASSW0RD!" ) );
			Assert.False( policy.MeetsStrengthRequirements( "passw0rd!" ) );
			Assert.False( policy.MeetsStrengthRequirements( "Passw0rds" ) );
			// Zero limits and no requirements: everything passes.
			Assert.True( new PasswordPolicy().MeetsStrengthRequirements( string.Empty ) );
			Assert.Throws<ArgumentNullException>( () => policy.MeetsStrengthRequirements( null ) );
		}

		[Fact]
		public void MessageListsEveryFailedRule()
		{
			var lengthOnly = new PasswordPolicy { RequiredLength = 8 }.GetPasswordStrengthErrorMessage( "abc" );
			var all = StrictPolicy().GetPasswordStrengthErrorMessage( "abc" );

			Assert.Contains( "8", lengthOnly );
			// "abc" fails length, unique characters, digits, upper case and special characters.
			Assert.Equal( Regex.Matches( lengthOnly, "\r\n" ).Count + 4, Regex.Matches( all, "\r\n" ).Count );
		}

		[Fact]
		public void PasswordsAreHashedOrReversiblyEncrypted()
		{
			// MD5 over the UTF-16 bytes, as lower-case hex.
			Assert.Equal( "19a2854144b63a8f7617a6f225019b12", Kernel.HashPassword( "admin" ) );

			var stored = AlternatePasswordHasher.EncryptPassword( "Passw0rd!" );
			Assert.True( AlternatePasswordHasher.IsAlternatePassword( stored ) );
			Assert.Equal( "Passw0rd!", AlternatePasswordHasher.DecryptPassword( stored ) );
			Assert.False( AlternatePasswordHasher.IsAlternatePassword( Kernel.HashPassword( "admin" ) ) );
			Assert.False( AlternatePasswordHasher.IsAlternatePassword( string.Empty ) );
		}
	}
}
