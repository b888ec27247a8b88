/*
 * Defines the choices for face recognition matcher and detector algorithms, ethnicity and gender,
 * each paired with an extension class that maps a value to its localized display text and back.
 * The reverse lookups walk every enum value, compare its display text to the input ignoring case,
 * and fall back to the first value (Alg1 or Unknown) when nothing matches.
 */
using System;

using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	public enum FRMatcherAlgorithm
	{
		Alg1,
		Alg2,
		Precise
	}

	public enum FRDetectorAlgorithm
	{
		Alg1,
		Alg2
	}

	public enum FREthnicity
	{
		Unknown,
		Asian,
		Black,
		Caucasian,
		EastIndian
	}

	public enum FRGender
	{
		Unknown,
		Male,
		Female
	}

	public static class FRMatcherAlgorithmExtension
	{
		public static string ToUserString( this FRMatcherAlgorithm type )
		{
			if( type == FRMatcherAlgorithm.Alg2 )
				return Resources.FRMatcherAlgorithm_Alg2;
			if( type == FRMatcherAlgorithm.Precise )
				return Resources.FRMatcherAlgorithm_Precise;
			// Alg1, and any value cast from an undefined number, gets the Alg1 text.
			return Resources.FRMatcherAlgorithm_Alg1;
		}

		public static FRMatcherAlgorithm FromUserString( string userString )
		{
			// Values are tried in declaration order, so if two share the same display text the
			// earlier one wins. Null or unmatched input returns Alg1.
			foreach( FRMatcherAlgorithm type in Enum.GetValues( typeof( FRMatcherAlgorithm ) ) )
				if( string.Compare( ToUserString( type ), userString, true ) == 0 )
					return type;
			return FRMatcherAlgorithm.Alg1;
		}
	}

	public static class FRDetectorAlgorithmExtension
	{
		public static string ToUserString( this FRDetectorAlgorithm type )
		{
			if( type == FRDetectorAlgorithm.Alg2 )
				return Resources.FRDetectorAlgorithm_Alg2;
			// Every value other than Alg2 maps to the Alg1 text.
			return Resources.FRDetectorAlgorithm_Alg1;
		}

		public static FRDetectorAlgorithm FromUserString( string userString )
		{
			foreach( FRDetectorAlgorithm type in Enum.GetValues( typeof( FRDetectorAlgorithm ) ) )
				if( string.Compare( ToUserString( type ), userString, true ) == 0 )
					return type;
			return FRDetectorAlgorithm.Alg1;
		}
	}

	public static class FREthnicityExtension
	{
		public static string ToUserString( this FREthnicity type )
		{
			if( type == FREthnicity.Asian )
				return Resources.FREthnicity_Asian;
			if( type == FREthnicity.Black )
				return Resources.FREthnicity_Black;
			if( type == FREthnicity.Caucasian )
				return Resources.FREthnicity_Caucasian;
			if( type == FREthnicity.EastIndian )
				return Resources.FREthnicity_EastIndian;
			// Undefined values also get the Unknown text, so a round trip through FromUserString
			// turns them into Unknown.
			return Resources.FREthnicity_Unknown;
		}

		public static FREthnicity FromUserString( string userString )
		{
			foreach( FREthnicity type in Enum.GetValues( typeof( FREthnicity ) ) )
				if( string.Compare( ToUserString( type ), userString, true ) == 0 )
					return type;
			return FREthnicity.Unknown;
		}
	}

	public static class FRGenderExtension
	{
		public static string ToUserString( this FRGender type )
		{
			if( type == FRGender.Male)
				return Resources.FRGender_Male;
			if( type == FRGender.Female )
				return Resources.FRGender_Female;
			// Undefined values map to the Unknown text as well.
			return Resources.FRGender_Unknown;
		}

		public static FRGender FromUserString( string userString )
		{
			foreach( FRGender type in Enum.GetValues( typeof( FRGender ) ) )
				if( string.Compare( ToUserString( type ), userString, true ) == 0 )
					return type;
			return FRGender.Unknown;
		}
	}
}
