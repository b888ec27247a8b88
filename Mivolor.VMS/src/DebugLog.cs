/*
 * Writes plain-text log files under one run folder in the common application data folder, and can
 * also echo entries to a console. Static methods take a source, sub-source and sub-sub-source that
 * together choose the file. Instances store those names once, decide at construction whether their
 * source is enabled, and serialize their own writes with a per-instance lock before calling the
 * static methods. The static path checks the global log flags, builds the file path, which creates
 * the run folder on first use, then formats and appends the entry, swallowing any failure.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

using Mivolor.VMS;

namespace Mivolor.VMS
{
	/// <summary>
	/// Debug log into common application data
	/// </summary>
	public class DebugLog
	{
		/// <summary>
		/// The lock is per instance, so two instances writing to the same file are not serialized
		/// against each other by it.
		/// </summary>
		private object _syncRoot = new object();
		//

		private const string SUBFOLDER_NAME = "DebugLog";
		/// <summary>
		/// If source was null or empty or disabled - nothing will be written!
		/// </summary>
		private string _sourceName;
		private string _subSourceName;
		private string _subSubSourceName;
		private bool _splitSourcesByDirectories;
		/// <summary>
		/// Evaluated only in the constructor. A source switched on later stays off for this
		/// instance, but switching a source off still stops writes because the static Write checks
		/// the flags again.
		/// </summary>
		private bool _isEnabled;

		public bool IsEnabled
		{
			get { return _isEnabled; }
		}

		//

		// Myself
		public static readonly DebugLog Empty;
		// Errors
		public static readonly DebugLog Errors;
		// Diagnostics
		public static readonly DebugLog Diagnostics;

		//

		static DebugLog()
		{
			// Empty has a null source, so writes through it end at the static empty-source check
			// without touching any file.
			Empty = new DebugLog( null, null, null, false );
			Errors = new DebugLog( "Errors", null, null, false );
			Diagnostics = new DebugLog( "Diagnostics", null, null, false );
			// Read once here, before any write; CreateDirectoryIfNeed builds the run folder path
			// from it.
			_commonAppDataFolder = Kernel.GetCommonDataFolderSafe();
			PrepareConsole();
		}

		//

		private static object _staticSyncRoot = new object();
		/// <summary>
		/// Captured when the class initializes, so every entry of this process lands in the folder
		/// named after this moment.
		/// </summary>
		private static DateTime _startTime = DateTime.Now;
		/// <summary>
		/// Directory for single program run
		/// </summary>
		private static string _directory;
		private static string _serviceName;
		private static bool _isDirectoryCreated;
		private static string _commonAppDataFolder;

		//
		// Static

		public static bool SetServiceName( string serviceName )
		{
			// The service name is accepted only before the run folder exists, since it becomes
			// part of the folder name. After that the call returns false and changes nothing.
			lock( _staticSyncRoot )
			{
				if( !_isDirectoryCreated )
				{
					_serviceName = serviceName;
					return true;
				}
				return false;
			}
		}

		public static void WriteDebug( string source, string subSource, string message )
		{
			Write( LogMessageType.Debug, source, subSource, message, false );
		}
		public static void WriteDebug( string source, string subSource, string subSubSource, bool splitByDirectories, string message )
		{
			Write( LogMessageType.Debug, source, subSource, subSubSource, message, splitByDirectories, false );
		}

		public static void WriteInfo( string source, string subSource, string message )
		{
			Write( LogMessageType.Information, source, subSource, message, false );
		}

		public static void WriteWarning( string source, string subSource, string message )
		{
			Write( LogMessageType.Warning, source, subSource, message, false );
		}

		public static void WriteError( string source, string subSource, string message, Exception ex )
		{
			// The message and the full exception text are joined with a newline, so the formatter
			// writes them as indented rows of a single entry.
			var exText = Kernel.GetFullExceptionText( ex, true );
			var technicalText = $"{message}{Environment.NewLine}{exText}";
			Write( LogMessageType.Error, source, subSource, technicalText, false );
		}
		public static void WriteError( string source, string subSource, string subSubSource, string message, Exception ex, bool splitSourcesByDirectories, bool allowConsole )
		{
			var exText = Kernel.GetFullExceptionText( ex, true );
			var technicalText = $"{message}{Environment.NewLine}{exText}";
			Write( LogMessageType.Error, source, subSource, subSubSource, technicalText, splitSourcesByDirectories, allowConsole );
		}

		public static void Write( LogMessageType type, string source, string subSource, string message, bool allowConsole = false )
		{
			// The cast picks the seven-argument overload, with no sub-sub-source and flat file
			// naming.
			Write( type, source, subSource, (string)null, message, false, allowConsole );
		}

		public static void WriteNoFormating( string source, string subSource, string message )
		{
			WriteNoFormating( source, subSource, (string)null, message, false );
		}
		public static void WriteNoFormating( string source, string subSource, string subSubSource, string message, bool splitSourcesByDirectories )
		{
			try
			{
				if( string.IsNullOrWhiteSpace( source ) || string.IsNullOrEmpty( message ) )
					return;
				if( !GlobalAppFlags.IsLogSourceEnabled( source, subSource, false, subSubSource ) )
					return;
				// Raw writes pass only when the configured level is exactly Debug, whereas
				// formatted writes pass at any level at or above the configured one.
				if( GlobalAppFlags.DebugLogLevel != LogMessageType.Debug )
					return;

				var fileName = CreateDirectoryAndPrepareFileName( source, subSource, subSubSource, splitSourcesByDirectories );
				// Text is appended verbatim, with no timestamp, level tag or trailing newline.
				File.AppendAllText( fileName, message );

				if( GlobalAppFlags.DebugToConsole )
					Console.Write( message );
			}
			catch { }
		}
		public static void WriteNoFormating( string source, string subSource, byte[] messageBody )
		{
			WriteNoFormating( source, subSource, (string)null, messageBody, false );
		}
		public static void WriteNoFormating( string source, string subSource, string subSubSource, byte[] messageBody, bool splitSourcesByDirectories )
		{
			try
			{
				if( string.IsNullOrWhiteSpace( source ) || messageBody == null )
					return;
				if( !GlobalAppFlags.IsLogSourceEnabled( source, subSource, false, subSubSource ) )
					return;
				if( GlobalAppFlags.DebugLogLevel != LogMessageType.Debug )
					return;

				var fileName = CreateDirectoryAndPrepareFileName( source, subSource, subSubSource, splitSourcesByDirectories );
				// WriteAllBytes replaces the file on each call, so the file holds only the latest
				// body.
				File.WriteAllBytes( fileName, messageBody );

				if( GlobalAppFlags.DebugToConsole )
					Console.Write( (object)messageBody );
			}
			catch { }
		}

		//

		public static void Write( LogMessageType type, string source, string subSource, string subSubSource, string message, bool splitSourcesByDirectories, bool allowConsole )
		{
			try
			{
				if( string.IsNullOrWhiteSpace( source ) || string.IsNullOrEmpty( message ) )
					return;
				if( !GlobalAppFlags.IsLogSourceEnabled( source, subSource, false, subSubSource ) )
					return;
				// Levels are compared by enum order, and entries ordered below the configured
				// level are dropped.
				if( type < GlobalAppFlags.DebugLogLevel )
					return;

				string fileName = CreateDirectoryAndPrepareFileName( source, subSource, subSubSource, splitSourcesByDirectories );
				// Empty lines are dropped. A one-line message gives "[dd.MM.yyyy HH:mm:ss.fff
				// INFO] text" on one line. A message of rows "a" and "b" gives the header, then "
				// a" and "  b" on their own lines. A message made only of newlines gives zero rows
				// and writes just the header.
				string[] messageRows = message.Split( new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries );

				StringBuilder logMessage = new StringBuilder();
				logMessage.Append( "[" );
				logMessage.Append( DateTime.Now.ToString( "dd.MM.yyyy HH:mm:ss.fff" ) );
				logMessage.Append( " " );
				// Information is shortened to INFO, and every other type is written as its
				// upper-case enum name.
				logMessage.Append( type == LogMessageType.Information ? "INFO" : type.ToString().ToUpperInvariant() );
				logMessage.Append( "]" );

				if( messageRows.Length == 1 )
				{
					logMessage.Append( " " );
					logMessage.Append( messageRows[ 0 ] );
				}
				else
				{
					logMessage.Append( Environment.NewLine );
					foreach( string messageRow in messageRows )
					{
						logMessage.Append( "  " );
						logMessage.Append( messageRow );
						logMessage.Append( Environment.NewLine );
					}
				}

				// Single-row entries end with one line break; multi-row entries already end each
				// row with one, so a blank line follows them.
				logMessage.Append( Environment.NewLine );

				if( GlobalAppFlags.DebugToConsole )
					Console.Write( logMessage.ToString() );

				File.AppendAllText( fileName, logMessage.ToString() );
			}
			catch { }
		}

		//

		private static string CreateDirectoryAndPrepareFileName( string source, string subSource, string subSubSource, bool splitSourcesByDirectories )
		{
			// Names are stripped of invalid characters before use as file or folder names. Blank
			// sub-names are skipped, because Replace on a null string would throw.
			source = RemoveInvalidChars( source );
			if( !string.IsNullOrWhiteSpace( subSource ) )
				subSource = RemoveInvalidChars( subSource );
			if( !string.IsNullOrWhiteSpace( subSubSource ) )
				subSubSource = RemoveInvalidChars( subSubSource );

			CreateDirectoryIfNeed();
			string directoryPath = _directory;
			string finalFileName;
			// With splitting, source "Net", sub "Rtsp" and sub-sub "Cam1" give
			// run/Net/Rtsp/Cam1.log. Without splitting they give run/Net_Rtsp_Cam1.log. In both
			// modes a sub-sub-source is ignored when the sub-source is blank.
			if( splitSourcesByDirectories )
			{
				if( string.IsNullOrWhiteSpace( subSource ) )
				{
					finalFileName = source;
				}
				else
				{
					directoryPath = Path.Combine( directoryPath, source );
					if( string.IsNullOrWhiteSpace( subSubSource ) )
					{
						finalFileName = subSource;
					}
					else
					{
						directoryPath = Path.Combine( directoryPath, subSource );
						finalFileName = subSubSource;
					}
				}
				Directory.CreateDirectory( directoryPath );
			}
			else
			{
				finalFileName = source;
				if( !string.IsNullOrWhiteSpace( subSource ) )
				{
					finalFileName = $"{finalFileName}_{subSource}";
					if( !string.IsNullOrWhiteSpace( subSubSource ) )
						finalFileName = $"{finalFileName}_{subSubSource}";
				}
			}

			return Path.Combine( directoryPath, $"{finalFileName}.log" );
		}

		private static void CreateDirectoryIfNeed()
		{
			// Double-checked creation: the cheap unlocked test skips the lock after the first
			// success, and the recheck under the lock lets only one thread build and create the
			// folder.
			if( _isDirectoryCreated )
				return;
			if( !GlobalAppFlags.IsLogEnabled() )
				return;

			lock( _staticSyncRoot )
			{
				if( _isDirectoryCreated )
					return;

				// The path is the common data folder, the product short name, DebugLog, then the
				// start time as yyMMdd-HHmm, plus "-service" when a service name was set. Runs
				// that start in the same minute with the same service name share a folder.
				_directory = Path.Combine( _commonAppDataFolder, Brand.ProductShortName, SUBFOLDER_NAME, _startTime.ToString( "yyMMdd-HHmm" ) );
				if( !string.IsNullOrWhiteSpace( _serviceName ) )
					_directory = $"{_directory}-{_serviceName}";
				Directory.CreateDirectory( _directory );
				_isDirectoryCreated = true;
			}
		}

		//

		/// <summary>
		/// It's better to duplicate method here, because DebugLog class is presented into Kernel module, that's why no dependency from GlobalHelpersNew (For example FileManager)
		/// </summary>
		private static string RemoveInvalidChars( string fileName )
		{
			// Builds one string of every character invalid in file names or paths and removes each
			// occurrence from the name. The two sets overlap, which only repeats some Replace
			// calls.
			var invalidChars = $"{new string( Path.GetInvalidFileNameChars() )}{new string( Path.GetInvalidPathChars() )}";
			for( int i = 0; i < invalidChars.Length; i++ )
			{
				char ch = invalidChars[ i ];
				fileName = fileName.Replace( ch.ToString(), "" );
			}
			return fileName;
		}

		//

		private static void PrepareConsole()
		{
			// Attaches to the parent process console when there is one, and otherwise opens a new
			// console. Only Windows has these console calls; elsewhere the output already goes to
			// the process console.
			if( GlobalAppFlags.DebugToConsole && !PlatformHelper.IsRunningOnLinux )
				if( !Win32.AttachConsole( -1 ) )
					Win32.AllocConsole();
		}


		//------------------------------------------------------------
		//
		// Instance

		public DebugLog( string sourceName, string subSourceName = null, string subSubSourceName = null, bool splitSourcesByDirectories = false )
		{
			_sourceName = sourceName;
			_subSourceName = subSourceName;
			_subSubSourceName = subSubSourceName;
			_splitSourcesByDirectories = splitSourcesByDirectories;
			// The enabled state is computed once from the global flags for this exact source
			// triple.
			_isEnabled = GlobalAppFlags.IsLogSourceEnabled( _sourceName, _subSourceName, false, _subSubSourceName );
		}

		public void WriteConditional( bool flag, LogMessageType type, string message )
		{
			// The flag lets callers turn off a category of messages without wrapping each call in
			// an if.
			if( !flag )
				return;
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				Write( type, _sourceName, _subSourceName, _subSubSourceName, message, _splitSourcesByDirectories, false );
			}
		}
		public void WriteConditionalFormated( bool flag, LogMessageType type, string message, params object[] parameters )
		{
			if( !flag )
				return;
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				try
				{
					// A string.Format error, such as too few arguments, is caught here, so a bad
					// format string drops the entry instead of throwing to the caller.
					Write( type, _sourceName, _subSourceName, _subSubSourceName, string.Format( message, parameters ), _splitSourcesByDirectories, false );
				}
				catch { }
			}
		}

		//

		public void WriteDebug( string message )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				Write( LogMessageType.Debug, _sourceName, _subSourceName, _subSubSourceName, message, _splitSourcesByDirectories, false );
			}
		}
		public void WriteDebugFormated( string message, params object[] parameters )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				try
				{
					Write( LogMessageType.Debug, _sourceName, _subSourceName, _subSubSourceName, string.Format( message, parameters ), _splitSourcesByDirectories, false );
				}
				catch { }
			}
		}

		//

		public void WriteInfo( string message )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				Write( LogMessageType.Information, _sourceName, _subSourceName, _subSubSourceName, message, _splitSourcesByDirectories, false );
			}
		}
		public void WriteInfoFormated( string message, params object[] parameters )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				try
				{
					Write( LogMessageType.Information, _sourceName, _subSourceName, _subSubSourceName, string.Format( message, parameters ), _splitSourcesByDirectories, false );
				}
				catch { }
			}
		}

		public void WriteWarning( string message )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				Write( LogMessageType.Warning, _sourceName, _subSourceName, _subSubSourceName, message, _splitSourcesByDirectories, false );
			}
		}
		public void WriteWarningFormated( string message, params object[] parameters )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				try
				{
					Write( LogMessageType.Warning, _sourceName, _subSourceName, _subSubSourceName, string.Format( message, parameters ), _splitSourcesByDirectories, false );
				}
				catch { }
			}
		}

		public void WriteError( string message, Exception ex )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				var exText = Kernel.GetFullExceptionText( ex, true );
				var technicalText = message + Environment.NewLine + exText;
				Write( LogMessageType.Error, _sourceName, _subSourceName, _subSubSourceName, technicalText, _splitSourcesByDirectories, false );
			}
		}
		public void WriteErrorFormated( Exception ex, string message, params object[] parameters )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;

			lock( _syncRoot )
			{
				try
				{
					var exText = Kernel.GetFullExceptionText( ex, true );
					var technicalText = string.Format( message, parameters ) + Environment.NewLine + exText;
					Write( LogMessageType.Error, _sourceName, _subSourceName, _subSubSourceName, technicalText, _splitSourcesByDirectories, false );
				}
				catch { }
			}
		}

		//

		public void Write( LogMessageType type, string message, bool allowConsole = false )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;
			lock( _syncRoot )
			{

				Write( type, _sourceName, _subSourceName, _subSubSourceName, message, _splitSourcesByDirectories, allowConsole );
			}
		}
		public void Write( DebugLogTimedMessage message, bool allowConsole = false )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;
			lock( _syncRoot )
			{

				Write( message.Type, _sourceName, _subSourceName, _subSubSourceName, message.GetString(), _splitSourcesByDirectories, allowConsole );
			}
		}

		public void WriteNoFormating( string message )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;
			lock( _syncRoot )
			{
				WriteNoFormating( _sourceName, _subSourceName, _subSubSourceName, message, _splitSourcesByDirectories );
			}
		}
		public void WriteNoFormating( DebugLogTimedMessage message )
		{
			if( !_isEnabled )
				return;
			if( message == null )
				return;
			lock( _syncRoot )
			{
				// The trailing space keeps successive timed messages apart, since raw writes add
				// no separator.
				WriteNoFormating( _sourceName, _subSourceName, _subSubSourceName, message.GetString() + " ", _splitSourcesByDirectories );
			}
		}
	}
}
