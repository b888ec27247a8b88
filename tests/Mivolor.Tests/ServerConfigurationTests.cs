/*
 * Round-trips a ServerConfiguration through Kernel's byte serialization and its XML conversion,
 * and exercises Sort, Clone and SearchByObjectId on it. Each test builds its own configuration
 * with the shared builder, so the tests share no state. The builder gives the cameras and the
 * script a host other than ServerInfo.HostID. Only the version passed in differs between the two
 * round-trip tests, so the reassignment of hosts and roles can be tied to the older stored
 * version.
 */
using System;
using System.Linq;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// L14: the server keeps and sends its configuration serialized; clients sort it, copy it and
	/// look objects up in it.
	/// </summary>
	public class ServerConfigurationTests
	{
		/// <summary>
		/// The given version goes into ServerInfo.Version. It is the only input that differs
		/// between the two round-trip tests.
		/// </summary>
		private static ServerConfiguration Configuration( Version serverVersion )
		{
			var configuration = new ServerConfiguration { ServerInfo = { HostID = Guid.NewGuid(), Version = serverVersion } };
			var otherHost = Guid.NewGuid();
			// Both cameras and the script point at otherHost, not at ServerInfo.HostID, so any
			// rewrite to the server's own host shows after deserializing. Yard is added before
			// Gate so that Sort has something to reorder.
			configuration.Cameras.Add( new Camera { ID = Guid.NewGuid(), Name = "Yard", Address = "127.0.0.1", MainHostID = otherHost } );
			configuration.Cameras.Add( new Camera { ID = Guid.NewGuid(), Name = "Gate", MainHostID = otherHost } );
			// The single action lets SortCloneAndSearch check that Clone copies nested action
			// lists and does not share them.
			configuration.CameraScripts.Add( new CameraScript { ID = Guid.NewGuid(), Name = "Night", HostID = otherHost, Actions = { new CameraScriptSmsAction { Message = "%CameraName%" } } } );
			configuration.PasswordPolicies.Add( new PasswordPolicy { ID = Guid.NewGuid(), Name = "Strict", RequiredLength = 8 } );
			configuration.Users.Add( new User { ID = Guid.NewGuid(), Name = "operator" } );
			return configuration;
		}

		[Fact]
		public void ConfigurationReadsBackFromItsBytes()
		{
			var configuration = Configuration( new Version( 2, 5, 0, 0 ) );

			// Assert.Equal compares the lists element by element, using each element type's own
			// equality.
			var restored = (ServerConfiguration) Kernel.DeserializeObject( Kernel.SerializeObject( configuration ) );

			Assert.Equal( configuration.Cameras, restored.Cameras );
			Assert.Equal( configuration.CameraScripts, restored.CameraScripts );
			Assert.Equal( configuration.PasswordPolicies, restored.PasswordPolicies );
			Assert.Equal( configuration.ServerInfo.HostID, restored.ServerInfo.HostID );
			// Empty lists left out of the bytes come back empty, not null.
			Assert.Empty( restored.Schedules );
			Assert.Empty( restored.ExternalActionDescs );
			// A null input yields null rather than an exception.
			Assert.Null( Kernel.DeserializeObject( null ) );
		}

		[Fact]
		public void DataFromServersWithoutHostsIsGivenToThisServer()
		{
			var configuration = Configuration( new Version( 1, 9, 13, 0 ) );

			// This is the same round trip as above, but with 1.9.13 stored as the version. Every
			// camera's MainHostID and every script's HostID are expected to come back as
			// ServerInfo.HostID.
			var restored = (ServerConfiguration) Kernel.DeserializeObject( Kernel.SerializeObject( configuration ) );

			var host = configuration.ServerInfo.HostID;
			Assert.All( restored.Cameras, camera => Assert.Equal( host, camera.MainHostID ) );
			Assert.All( restored.CameraScripts, script => Assert.Equal( host, script.HostID ) );
			// Rights saved before the analytics roles existed get them.
			Assert.True( restored.UserActualRights.GetRole( SecurityRole.AlarmJournal ) );
			// The source object lacks the role, so the role is granted while reading back, not by
			// default.
			Assert.False( configuration.UserActualRights.GetRole( SecurityRole.AlarmJournal ) );
		}

		[Fact]
		public void SortCloneAndSearch()
		{
			var configuration = Configuration( new Version( 2, 5, 0, 0 ) );
			configuration.PasswordPolicies.Add( new PasswordPolicy { ID = Guid.NewGuid(), Name = "Basic" } );

			// Sorting is by name. Yard, Gate becomes Gate, Yard, and Strict, Basic becomes Basic,
			// Strict.
			configuration.Sort();
			Assert.Equal( new[] { "Gate", "Yard" }, configuration.Cameras.Select( c => c.Name ) );
			Assert.Equal( new[] { "Basic", "Strict" }, configuration.PasswordPolicies.Select( p => p.Name ) );

			// The copy must be deep. Renaming its camera and clearing its script's actions leaves
			// the original's name and its one action untouched.
			var copy = (ServerConfiguration) configuration.Clone();
			Assert.Equal( configuration.Cameras, copy.Cameras );
			Assert.NotSame( configuration.Cameras[ 0 ], copy.Cameras[ 0 ] );
			copy.Cameras[ 0 ].Name = "Renamed";
			copy.CameraScripts[ 0 ].Actions.Clear();
			Assert.Equal( "Gate", configuration.Cameras[ 0 ].Name );
			Assert.Single( configuration.CameraScripts[ 0 ].Actions );
			Assert.Null( copy.DomainInfo );

			// After Sort, index 1 holds Yard.
			var yard = configuration.Cameras[ 1 ];
			Assert.Same( yard, configuration.SearchByObjectId<Camera>( yard.ID ) );
			Assert.Same( configuration.PasswordPolicies[ 1 ], configuration.SearchByObjectId<PasswordPolicy>( configuration.PasswordPolicies[ 1 ].ID ) );
			Assert.Null( configuration.SearchByObjectId<Camera>( Guid.NewGuid() ) );
			// The list is chosen by the exact type asked for.
			Assert.Null( configuration.SearchByObjectId<NamedObject>( yard.ID ) );
		}

		[Fact]
		public void ObjectsReadBackFromXml()
		{
			var policy = new PasswordPolicy { ID = Guid.NewGuid(), Name = "Strict", Description = "for operators", RequiredLength = 10, RequireDigits = true, MaxFailedAttempts = 3 };

			var xml = Kernel.ObjectToXml( policy );

			// Each property is written as an element named after it.
			Assert.Contains( "<RequiredLength>10</RequiredLength>", xml );
			Assert.Equal( policy, Kernel.XmlToObject( xml, typeof( PasswordPolicy ) ) );
		}
	}
}
