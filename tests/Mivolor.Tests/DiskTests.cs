/*
 * Checks the disk helpers. A Disk's archive size is measured from its folder under the disk root.
 * The default reserve depends on the path and the total size. DiskStatusCounter publishes
 * per-second figures only after an update once time has passed. AverageValueCounter averages a
 * bounded window of values cut to integers.
 */
using System;
using System.IO;
using System.Threading;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class DiskTests
	{
		[Fact]
		public void ArchiveSizeOfADiskIsTheSizeOfItsFolderInMegabytes()
		{
			string root = Path.Combine( Path.GetTempPath(), "mivolor-disk-" + Guid.NewGuid().ToString( "N" ) );
			Directory.CreateDirectory( Path.Combine( root, "archive", "cam1" ) );
			try
			{
				File.WriteAllBytes( Path.Combine( root, "archive", "a.dat" ), new byte[ 1024 * 1024 ] );
				File.WriteAllBytes( Path.Combine( root, "archive", "cam1", "b.dat" ), new byte[ 512 * 1024 ] );
				File.WriteAllBytes( Path.Combine( root, "outside.dat" ), new byte[ 1024 * 1024 ] );

				// The disk name is the root and the constructor argument is the folder in it, so
				// root/archive is measured: 1 MB plus 0.5 MB in a subfolder makes 1.5, and
				// outside.dat is left out.
				var disk = new Disk( "archive" ) { Name = root };

				Assert.Equal( 1.5, Disk.GetDiskDirectorySizeMb( disk ) );
				Assert.Equal( 0, Disk.GetDiskDirectorySizeMb( new Disk( "missing" ) { Name = root } ) );
				// 1.47 is 98% of 1.5, compared to six decimal places.
				Assert.Equal( 1.47, Disk.GetRecordSizeNoIndex( Disk.GetDiskDirectorySizeMb( disk ) ), 6 );
			}
			finally
			{
				Directory.Delete( root, true );
			}
		}

		[Fact]
		public void ReserveFollowsArchiveSizeWithinLimits()
		{
			const long gb = 1024L * 1024 * 1024;
			// A 1 TB D: disk gets 8 GB and a 10 TB one gets 30 GB. At 10 GB a null path gives 1
			// and "/" gives 3, and C: gives the same 8 as D: at 1 TB.
			Assert.Equal( 8, Disk.GetDefaultReservedSpaceGb( "D:\\", 1024 * gb ) );
			Assert.Equal( 30, Disk.GetDefaultReservedSpaceGb( "D:\\", 10 * 1024 * gb ) );
			Assert.Equal( 1, Disk.GetDefaultReservedSpaceGb( null, 10 * gb ) );
			Assert.Equal( 3, Disk.GetDefaultReservedSpaceGb( "/", 10 * gb ) );
			Assert.Equal( 8, Disk.GetDefaultReservedSpaceGb( "C:\\", 1024 * gb ) );
		}

		[Fact]
		public void DiskStatusAveragesWholeSecondsAndResetsOnErrorOrOtherDisk()
		{
			var counter = new DiskStatusCounter();
			Guid disk = Guid.NewGuid();

			counter.AddFrameInfo( disk, 1000 );
			counter.AddFrameInfo( disk, 2000 );
			counter.AddFramesInfo( disk, 2, 3000 );
			counter.AddFramesInfo( disk, 5, 0 );
			counter.AddFrameInfo( disk, -7 );
			// No update has run yet, so the published rate is still 0.
			Assert.Equal( 0, counter.GetStatus().FpsWrote );
			Thread.Sleep( 1100 );
			// After 1.1 s this publishes the counts gathered for the disk; the assertions expect 5
			// frames per second and a KbpsWrote of 6.0.
			counter.UpdateAndClearError( disk );

			DiskStatus status = counter.GetStatus();
			Assert.Equal( disk, status.ID );
			Assert.Equal( 5, status.FpsWrote );
			Assert.Equal( 6.0, status.KbpsWrote );

			// An error zeroes the rate, and a frame for a different disk then clears the error
			// state.
			counter.SetError( disk );
			status = counter.GetStatus();
			Assert.True( status.IsError );
			Assert.Equal( 0, status.FpsWrote );

			counter.AddFrameInfo( Guid.NewGuid(), 10 );
			Assert.False( counter.GetStatus().IsError );
		}

		[Fact]
		public void AverageKeepsTheLatestValuesAndCutsEachToAnInteger()
		{
			var pair = new AverageValueCounter( 2 );
			Assert.Equal( 0, pair.GetAverage() );
			// The window holds two values, each cut to an integer: 1 drops out, 2.9 becomes 2 and
			// 3.9 becomes 3, so the average is 2.5.
			pair.AddValue( 1 );
			pair.AddValue( 2.9 );
			pair.AddValue( 3.9 );
			Assert.Equal( 2.5, pair.GetAverage() );
		}
	}
}
