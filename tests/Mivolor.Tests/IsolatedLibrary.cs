using System;
using System.IO;

namespace Mivolor.Tests
{
	/// <summary>
	/// A private copy of the test output folder, loaded in its own AppDomain. The library finds its
	/// config/ and modules/ folders beside its own assembly and reads them once per AppDomain (static
	/// constructors), so a test writes those folders here and then runs probes in the fresh domain,
	/// leaving the test process and the other tests untouched. Probes are static lambdas (no
	/// captures); one argument may be passed.
	/// </summary>
	public sealed class IsolatedLibrary : IDisposable
	{
		public readonly string Directory;
		private AppDomain _domain;

		public IsolatedLibrary()
		{
			Directory = Path.Combine( Path.GetTempPath(), "mivolor-" + Guid.NewGuid().ToString( "N" ) );
			System.IO.Directory.CreateDirectory( Directory );
			foreach( var file in System.IO.Directory.GetFiles( AppDomain.CurrentDomain.BaseDirectory, "*.dll" ) )
				File.Copy( file, Path.Combine( Directory, Path.GetFileName( file ) ) );
		}

		/// <summary>Writes the lines, ended by the platform's line ending, to a file under the copy.</summary>
		public string Write( string relativePath, params string[] lines )
		{
			var path = Path.Combine( Directory, relativePath );
			System.IO.Directory.CreateDirectory( Path.GetDirectoryName( path ) );
			File.WriteAllText( path, string.Join( Environment.NewLine, lines ) + Environment.NewLine );
			return path;
		}

		public T Run<T>( Func<T> probe )
		{
			return (T) Runner().Run( probe );
		}

		public T Run<TArg, T>( Func<TArg, T> probe, TArg arg )
		{
			return (T) Runner().Run( probe, arg );
		}

		/// <summary>Drops the current domain; the next probe starts a new process-like run.</summary>
		public void Restart()
		{
			if( _domain != null )
				AppDomain.Unload( _domain );
			_domain = null;
		}

		public void Dispose()
		{
			Restart();
			try { System.IO.Directory.Delete( Directory, true ); } catch { }
		}

		private ProbeRunner Runner()
		{
			if( _domain == null )
				_domain = AppDomain.CreateDomain( "mivolor-" + Guid.NewGuid().ToString( "N" ), null, new AppDomainSetup { ApplicationBase = Directory } );
			return (ProbeRunner) _domain.CreateInstanceAndUnwrap( typeof( ProbeRunner ).Assembly.FullName, typeof( ProbeRunner ).FullName );
		}
	}

	public sealed class ProbeRunner : MarshalByRefObject
	{
		public object Run( Delegate probe, params object[] args )
		{
			try {
				return probe.DynamicInvoke( args );
			}
			catch( System.Reflection.TargetInvocationException ex ) {
				throw new InvalidOperationException( ex.InnerException.ToString() );
			}
		}
	}
}
