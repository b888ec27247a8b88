using System;
using System.IO;
using System.Linq;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// L2: DebugLog writes one file per source under the common data folder, in a folder per run
	/// named after the service; the flags file chooses the sources and the level. The library
	/// insists on that folder, so the test names the run after a fresh service name and deletes
	/// the run folder afterwards.
	/// </summary>
	public class DebugLogTests
	{
		[Fact]
		public void EnabledSourcesAreWrittenToFilesPerSource()
		{
			using( var lib = new IsolatedLibrary() )
			{
				// No +DebugLogLevel line: the level is Information.
				lib.Write( "config/Mivolor.flags", "+DebugLog:Net,Client", "+DebugLog:Disk" );
				var service = "mivolor-log-" + Guid.NewGuid().ToString( "N" );
				string runFolder = null;
				try
				{
					runFolder = lib.Run( ( string serviceName ) => {
						DebugLog.SetServiceName( serviceName );
						new DebugLog( "Net", "Client7" ).WriteInfo( "connected" );
						new DebugLog( "Net", "Server" ).WriteInfo( "not enabled" );
						new DebugLog( "Disk", "D1", "Writer", true ).WriteWarning( "first row" + Environment.NewLine + Environment.NewLine + "second row" );
						DebugLog.WriteDebug( "Disk", null, "below the level" );
						DebugLog.WriteError( "Cameras", null, "source not enabled", new Exception( "x" ) );
						return Path.Combine( Kernel.GetCommonDataFolderSafe(), Brand.ProductShortName, "DebugLog" );
					}, service );
					var run = Directory.GetDirectories( runFolder, "*-" + service ).Single();

					var files = Directory.GetFiles( run, "*.log", SearchOption.AllDirectories ).Select( f => f.Substring( run.Length + 1 ) ).OrderBy( f => f ).ToArray();
					Assert.Equal( new[] { Path.Combine( "Disk", "D1", "Writer.log" ), "Net_Client7.log" }, files );
					Assert.Matches( @"^\[\d\d\.\d\d\.\d{4} \d\d:\d\d:\d\d\.\d{3} INFO\] connected\r?\n$", File.ReadAllText( Path.Combine( run, "Net_Client7.log" ) ) );
					var rows = File.ReadAllLines( Path.Combine( run, "Disk", "D1", "Writer.log" ) );
					Assert.EndsWith( "WARNING]", rows[ 0 ] );
					Assert.Equal( new[] { "  first row", "  second row", "" }, rows.Skip( 1 ) );
				}
				finally
				{
					if( runFolder != null )
						foreach( var dir in Directory.GetDirectories( runFolder, "*-" + service ) )
							Directory.Delete( dir, true );
					DeleteIfEmpty( runFolder );
					DeleteIfEmpty( runFolder == null ? null : Path.GetDirectoryName( runFolder ) );
				}
			}
		}

		[Fact]
		public void SourceRulesMatchSourceAndSubSources()
		{
			using( var lib = new IsolatedLibrary() )
			{
				lib.Write( "config/Mivolor.flags", "+DebugLog:Rtsp,Cli", "+DebugLog:Disk", "+DebugLog:Net,,Send", " +DebugLog:Indented" );

				var enabled = lib.Run( () => new[] {
					GlobalAppFlags.IsLogSourceEnabled( "rtsp", "MyClient" ),
					GlobalAppFlags.IsLogSourceEnabled( "Rtsp", "Server" ),
					GlobalAppFlags.IsLogSourceEnabled( "Rtsp", null ),
					GlobalAppFlags.IsLogSourceEnabled( "Disk", "Any" ),
					GlobalAppFlags.IsLogSourceEnabled( "Disk", "Any", strictSubsource: true ),
					GlobalAppFlags.IsLogSourceEnabled( "Net", "Any", subSubSource: "Sender" ),
					GlobalAppFlags.IsLogSourceEnabled( "Net", "Any", subSubSource: "Receiver" ),
					GlobalAppFlags.IsLogSourceEnabled( "Indented" ),
					GlobalAppFlags.IsLogSourceEnabled( null ) } );

				// The source is matched whole, sub-sources by part; "*" admits any sub-source unless
				// strict; an empty part is "*"; a rule must begin its line.
				Assert.Equal( new[] { true, false, true, true, false, true, false, false, false }, enabled );
			}
		}

		private static void DeleteIfEmpty( string dir )
		{
			if( dir != null && Directory.Exists( dir ) && !Directory.EnumerateFileSystemEntries( dir ).Any() )
				Directory.Delete( dir );
		}
	}
}
