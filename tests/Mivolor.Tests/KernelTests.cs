/*
 * Checks Kernel's static helpers: reading named values from a semicolon-separated settings string
 * with fallbacks and clamping, converting disk sizes, detecting a text file's encoding from its
 * first bytes, summing directory sizes, and appending crash text beside the library. The
 * file-based tests work in uniquely named temporary folders and delete them in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class KernelTests
	{
		[Fact]
		public void SettingsStringValuesAreExtractedByName()
		{
			const string settings = "fps=25;Res=640x480;scale=1.5;start=2024-01-02 03:04:05;last=tail";

			// Keys match regardless of case, so "res=" finds "Res=" and "FPS=" finds "fps=". The
			// last value has no ";" after it and runs to the end of the string.
			Assert.Equal( "640x480", Kernel.ExtractValueFromString( settings, "res=" ) );
			Assert.Equal( "tail", Kernel.ExtractValueFromString( settings, "last=" ) );
			Assert.Equal( 25, Kernel.ExtractIntValueFromString( settings, "FPS=" ) );
			// The three numbers after the separator are the default 1, the minimum 0.5 and the
			// maximum 2; 1.5 lies between them.
			Assert.Equal( 1.5f, Kernel.ExtractFloatValueFromString( settings, "scale=", ";", 1f, 0.5f, 2f ) );
			Assert.Equal( new DateTime( 2024, 1, 2, 3, 4, 5 ), Kernel.ExtractDateTimeValueFromString( settings, "start=", ";", DateTime.MinValue ) );
		}

		[Fact]
		public void MissingOrUnreadableValuesFallBack()
		{
			// A missing key or a null source gives an empty string, and a null key gives the whole
			// source. A null separator returns everything after the key, here "1;b=2".
			Assert.Equal( string.Empty, Kernel.ExtractValueFromString( "a=1", "b=" ) );
			Assert.Equal( string.Empty, Kernel.ExtractValueFromString( null, "a=" ) );
			Assert.Equal( "a=1;b=2", Kernel.ExtractValueFromString( "a=1;b=2", null ) );
			Assert.Equal( "1;b=2", Kernel.ExtractValueFromString( "a=1;b=2", "a=", null ) );
			// Text that cannot be parsed gives the supplied default. Out-of-range floats are
			// clamped: 9.5 down to 2 and 0.1 up to 0.5.
			Assert.Equal( 7, Kernel.ExtractIntValueFromString( "fps=many", "fps=", ";", 7 ) );
			Assert.Equal( 2f, Kernel.ExtractFloatValueFromString( "scale=9.5", "scale=", ";", 1f, 0.5f, 2f ) );
			Assert.Equal( 0.5f, Kernel.ExtractFloatValueFromString( "scale=0.1", "scale=", ";", 1f, 0.5f, 2f ) );
			Assert.Equal( DateTime.MaxValue, Kernel.ExtractDateTimeValueFromString( "start=soon", "start=", ";", DateTime.MaxValue ) );
		}

		[Fact]
		public void SizesConvertInStepsOf1024()
		{
			// Each unit step is a factor of 1024: 3 × 1024 × 1024 bytes is 3 MB, and 512 GB is 512
			// / 1024 = 0.5 TB.
			Assert.Equal( 1024, Kernel.ConvertSize( 1, DiskSizeUnit.GByte, DiskSizeUnit.MByte ) );
			Assert.Equal( 3, Kernel.ConvertSize( 3 * 1024 * 1024, DiskSizeUnit.Byte, DiskSizeUnit.MByte ) );
			Assert.Equal( 0.5, Kernel.ConvertSize( 512, DiskSizeUnit.GByte, DiskSizeUnit.TByte ) );
			Assert.Equal( 42, Kernel.ConvertSize( 42, DiskSizeUnit.KByte, DiskSizeUnit.KByte ) );
		}

		[Fact]
		public void TextFileEncodingIsTakenFromItsByteOrderMark()
		{
			string folder = Path.Combine( Path.GetTempPath(), "mivolor-enc-" + Guid.NewGuid().ToString( "N" ) );
			Directory.CreateDirectory( folder );
			try
			{
				// Writes the given leading bytes, then "A" and three zero bytes, to a new file and
				// asks Kernel for its encoding.
				Encoding Detect( params byte[] start )
				{
					string file = Path.Combine( folder, Guid.NewGuid().ToString( "N" ) );
					File.WriteAllBytes( file, start.Concat( new byte[] { 0x41, 0, 0, 0 } ).ToArray() );
					return Kernel.DetectTextFileEncoding( file );
				}

				Assert.Equal( Encoding.UTF8, Detect( 0xEF, 0xBB, 0xBF ) );
				// FF FE 00 00 begins with the two-byte UTF-16 mark FF FE, yet it must be read as
				// UTF-32, so the four-byte mark wins over its prefix.
				Assert.Equal( Encoding.UTF32, Detect( 0xFF, 0xFE, 0, 0 ) );
				Assert.Equal( Encoding.Unicode, Detect( 0xFF, 0xFE ) );
				Assert.Equal( Encoding.BigEndianUnicode, Detect( 0xFE, 0xFF ) );
				Assert.Equal( new UTF32Encoding( true, true ), Detect( 0, 0, 0xFE, 0xFF ) );
				Assert.Equal( Encoding.UTF7, Detect( 0x2B, 0x2F, 0x76 ) );
				// With no mark at all, the system default encoding is returned. A null path
				// throws.
				Assert.Equal( Encoding.Default, Detect( 0x41 ) );
				Assert.Throws<ArgumentNullException>( () => Kernel.DetectTextFileEncoding( null ) );
			}
			finally
			{
				Directory.Delete( folder, true );
			}
		}

		[Fact]
		public void DirectorySizeSumsNestedFilesUnlessCancelled()
		{
			string folder = Path.Combine( Path.GetTempPath(), "mivolor-size-" + Guid.NewGuid().ToString( "N" ) );
			Directory.CreateDirectory( Path.Combine( folder, "a", "b" ) );
			try
			{
				File.WriteAllBytes( Path.Combine( folder, "top.bin" ), new byte[ 100 ] );
				File.WriteAllBytes( Path.Combine( folder, "a", "mid.bin" ), new byte[ 20 ] );
				File.WriteAllBytes( Path.Combine( folder, "a", "b", "deep.bin" ), new byte[ 3 ] );

				// The nested files total 100 + 20 + 3 = 123 bytes. A FileInfo that points at
				// folder "a" is sized as a directory, 20 + 3 = 23, while a real file gives its own
				// length. A token that is already cancelled gives 0.
				Assert.Equal( 123, Kernel.GetDirectorySize( new DirectoryInfo( folder ) ) );
				Assert.Equal( 23, Kernel.GetFileOrDirectorySize( new FileInfo( Path.Combine( folder, "a" ) ) ) );
				Assert.Equal( 100, Kernel.GetFileOrDirectorySize( new FileInfo( Path.Combine( folder, "top.bin" ) ) ) );
				Assert.Equal( 0, Kernel.GetDirectorySize( new DirectoryInfo( folder ), new SimpleCancelToken( true ) ) );
			}
			finally
			{
				Directory.Delete( folder, true );
			}
		}

		[Fact]
		public void CrashTextIsAppendedNextToTheLibrary()
		{
			string file = Path.Combine( Kernel.Directory, "Mivolor.crash" );
			// Only the bytes added after this length are matched, so earlier content in the crash
			// file does not affect the test.
			long before = File.Exists( file ) ? new FileInfo( file ).Length : 0;
			string marker = Guid.NewGuid().ToString( "N" );

			Kernel.WriteCrashSafe( new InvalidOperationException( "outer " + marker, new ArgumentException( "inner " + marker, new Exception( "inner " + marker ) ) ) );
			Kernel.WriteCrashSafe( new Exception( "next " + marker ) );

			byte[] all = File.ReadAllBytes( file );
			string added = Encoding.UTF8.GetString( all, (int)before, all.Length - (int)before );
			// Each entry ends its line; a message an inner exception repeats is written once.
			Assert.Matches( $@"^[^\n]+: outer {marker}\r?\ninner {marker}\r?\n[^\n]+: next {marker}\r?\n$", added );
			// The file is deleted only when this test created it, so any earlier content stays in
			// place.
			if( before == 0 )
				File.Delete( file );
		}
	}
}
