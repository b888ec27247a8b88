using System;
using System.Drawing;
using System.IO;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// L1: the settings the server reads at start from config/ beside the library. Each test runs
	/// the library in its own AppDomain over a private copy (see IsolatedLibrary), since every
	/// settings class reads its file once per domain.
	/// </summary>
	public class SettingsTests
	{
		[Fact]
		public void SettingsAreReadFromTheConfigFolder()
		{
			using( var lib = new IsolatedLibrary() )
			{
				lib.Write( "config/Mivolor.flags", "+MaxAnalyticsWorkerCount=20", "+EnableReceiveTasks=no", "+DebugLogLevel=Warning",
					"+PPEModuleServerAddress=http://127.0.0.1:9000", "+LPRRegionFix:A1", "+LPRRegionFix:B2" );
				// The file beside the binaries is only a fallback and is ignored while config/ has one.
				lib.Write( "Mivolor.flags", "+MaxAnalyticsWorkerCount=30" );
				lib.Write( "config/Mivolor.config", "<configuration><appSettings>",
					"<add key='InterfaceLanguage' value='English'/>", "<add key='RemotingPort' value='12011'/>",
					"<add key='BindTo' value='127.0.0.1'/>", "<add key='HttpPort' value='8080'/>",
					"<add key='RtspPort' value='8554'/>", "<add key='MobileHighResolution' value='640x360'/>",
					"<add key='UsePostgreSQL' value='yes'/>", "</appSettings></configuration>" );
				lib.Write( "config/Postgre.config", "<configuration><serverName>127.0.0.1</serverName><serverPort>5433</serverPort>",
					"<userName>vms</userName><password>pg-secret</password></configuration>" );
				lib.Write( "config/Firebird.config", "<configuration><serverName>127.0.0.1</serverName><serverPort>3051</serverPort>",
					"<userName>fb</userName><password>fb-secret</password></configuration>" );

				var values = lib.Run( () => new[] {
					Brand.FlagsFileName, Brand.ConfigFileName, Brand.IsDefault.ToString(),
					GlobalAppFlags.MaxAnalyticsWorkerCount.ToString(), GlobalAppFlags.EnableReceiveTasks.ToString(),
					GlobalAppFlags.DebugLogLevel.ToString(), GlobalAppFlags.PPEModuleServerAddress, string.Join( "|", GlobalAppFlags.LPRRegionFixes ),
					GlobalAppConfig.InterfaceCulture.TwoLetterISOLanguageName, GlobalAppConfig.RemotingPort + " " + GlobalAppConfig.IsRemotingEnabled,
					GlobalAppConfig.BindType + " " + GlobalAppConfig.BindToAddress, GlobalAppConfig.HttpPort.ToString(),
					GlobalAppConfig.RtspPort + " " + GlobalAppConfig.IsRtspEnabled, GlobalAppConfig.MobileHighResolution.ToString(),
					GlobalAppConfig.UsePostgreSQL.ToString(),
					$"{PostgresConfig.Main.ServerName}:{PostgresConfig.Main.ServerPort} {PostgresConfig.Main.UserName}/{PostgresConfig.Main.Password}",
					$"{FirebirdConfig.Main.ServerName}:{FirebirdConfig.Main.ServerPort} {FirebirdConfig.Main.UserName}/{FirebirdConfig.Main.Password}" } );

				Assert.Equal( new[] {
					"Mivolor.flags", "Mivolor.config", "True",
					"20", "False", "Warning", "http://127.0.0.1:9000", "A1|B2",
					"en", "12011 True", "SpecifiedAddress 127.0.0.1", "8080", "8554 True", "{Width=640, Height=360}", "True",
					"127.0.0.1:5433 vms/pg-secret", "127.0.0.1:3051 fb/fb-secret" }, values );
			}
		}

		[Fact]
		public void UpdateConfigNoReloadIsReadBackByTheNextStart()
		{
			using( var lib = new IsolatedLibrary() )
			{
				lib.Write( "config/Mivolor.config", "<configuration><appSettings>", "<add key='BindTo' value='Auto'/>",
					"<add key='HttpsCertificate' value='server.pfx'/>", "<add key='RtspPort' value='8554'/>", "</appSettings></configuration>" );
				var oldFile = lib.Write( "Mivolor.config", "<configuration/>" );

				lib.Run( () => {
					GlobalAppConfig.UpdateConfigNoReload( 12011, 8080, 8443, null, true, new Size( 4000, 100 ), 20, new Size( 320, 240 ), 5, 30 );
					return true;
				} );
				lib.Restart();
				var values = lib.Run( () => new[] {
					GlobalAppConfig.RemotingPort + " " + GlobalAppConfig.IsRemotingEnabled, GlobalAppConfig.HttpPort.ToString(),
					GlobalAppConfig.HttpsPort + " " + GlobalAppConfig.IsHttpsEnabled, GlobalAppConfig.HttpsCertificate,
					GlobalAppConfig.RtspPort + " " + GlobalAppConfig.IsRtspEnabled, GlobalAppConfig.RtspNoAuth.ToString(),
					GlobalAppConfig.BindType.ToString(), GlobalAppConfig.MobileHighResolution.ToString(),
					GlobalAppConfig.MobileHighFps.ToString(), GlobalAppConfig.AnalyticsArchiveDays.ToString() } );

				// No RTSP port turns RTSP off; the resolution is kept within 1920x1080 .. 160x120.
				Assert.Equal( new[] { "12011 True", "8080", "8443 True", "server.pfx", "554 False", "True", "Auto",
					"{Width=1920, Height=120}", "20", "30" }, values );
				Assert.False( File.Exists( oldFile ) );
			}
		}

		[Fact]
		public void FlagValuesAreBoundedAndDefaulted()
		{
			using( var lib = new IsolatedLibrary() )
			{
				lib.Write( "config/Mivolor.flags", "+MaxAnalyticsWorkerCount=500", "+AllowMultipleInstances",
					"+DebugLogLevel=Loud", "+LPRTreeLetterRegionPriorityFactor=2.5", "+FRCameraServicePort=port" );

				var values = lib.Run( () => new[] {
					GlobalAppFlags.MaxAnalyticsWorkerCount.ToString(),
					GlobalAppFlags.AllowMultipleInstances.ToString(), GlobalAppFlags.EnableCSPETasks.ToString(),
					GlobalAppFlags.DebugLogLevel.ToString(), GlobalAppFlags.LPRTreeLetterRegionPriorityFactor.ToString( System.Globalization.CultureInfo.InvariantCulture ),
					GlobalAppFlags.FRCameraServicePort.ToString(), GlobalAppFlags.LPRRegionFixes.Length.ToString() } );

				// Out of range is clamped, a bare name turns a flag on, an absent flag keeps its
				// default, an unknown level means Error, the older "Tree" spelling still counts, an
				// unparsable number keeps the default.
				Assert.Equal( new[] { "100", "True", "True", "Error", "2.5", "8011", "0" }, values );
			}
		}

		[Fact]
		public void MissingOrBrokenConfigFilesFallBackToDefaults()
		{
			using( var lib = new IsolatedLibrary() )
			{
				lib.Write( "config/Mivolor.config", "not xml" );
				lib.Write( "config/Postgre.config", "<configuration><serverName>db</serverName><serverPort>5433</serverPort><userName>u</userName></configuration>" );
				lib.Write( "config/Firebird.config", "<configuration><serverName> </serverName><serverPort>-1</serverPort>",
					"<userName>fb</userName><password></password></configuration>" );

				var values = lib.Run( () => new[] {
					GlobalAppConfig.InterfaceCulture.Name, GlobalAppConfig.HttpPort + " " + GlobalAppConfig.IsHttpEnabled,
					GlobalAppConfig.RemotingPort + " " + GlobalAppConfig.IsRemotingEnabled, GlobalAppConfig.BindType.ToString(),
					$"{PostgresConfig.Main.ServerName}:{PostgresConfig.Main.ServerPort} {PostgresConfig.Main.UserName}/{PostgresConfig.Main.Password}",
					$"{FirebirdConfig.Main.ServerName}:{FirebirdConfig.Main.ServerPort} {FirebirdConfig.Main.UserName}/{FirebirdConfig.Main.Password}",
					( PostgresConfig.LoadConfig( Path.Combine( Kernel.Directory, "config", "absent.config" ) ) == null ).ToString() } );

				// A broken file gives the built-in values; a missing element drops the whole
				// Postgres file, while blank or invalid Firebird values fall back one by one.
				Assert.Equal( new[] { "ru-RU", "11012 True", "11011 False", "Dns",
					"localhost:5432 postgres/postgres", "localhost:3050 fb/masterkey", "True" }, values );
			}
		}
	}
}
