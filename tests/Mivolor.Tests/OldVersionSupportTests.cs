using System;
using System.Collections.Generic;
using System.Linq;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// L13: before the server sends configuration changes, events and health to a client, it strips
	/// what the client's version predates, on copies, so newer clients still get everything.
	/// </summary>
	public class OldVersionSupportTests
	{
		private static Camera CameraWith( params CameraModule[] modules )
		{
			var camera = new Camera { ID = Guid.NewGuid(), Name = "Gate" };
			// Clears whatever modules a new Camera starts with, so the camera holds exactly the
			// modules passed in.
			camera.Modules.Clear();
			foreach( var module in modules )
				camera.Modules.Set( module );
			return camera;
		}

		/// <summary>
		/// Casts the operation's object to Camera, so this helper is only usable on camera
		/// operations.
		/// </summary>
		private static Guid[] ModuleIds( ObjectOperation operation ) => ( (Camera) operation.Object ).Modules.ToList().Select( m => m.ID ).ToArray();

		[Fact]
		public void OlderClientsGetCamerasAndScriptsWithoutNewerParts()
		{
			var camera = CameraWith( new QueueCameraModule(), new TrackCameraModule(), new NNCameraModule() );
			var operation = new ObjectOperation( camera, ObjectOperationType.Change );

			var forOldClient = OldVersionSupportHelper.ProcessCameraOperation( operation, new Version( 1, 9, 5, 0 ) );

			Assert.Equal( new[] { TrackCameraModule.ModuleID }, ModuleIds( forOldClient ) );
			Assert.Equal( ObjectOperationType.Change, forOldClient.Type );
			// The original camera still has all three modules, so the stripping was done on a
			// copy.
			Assert.Equal( 3, camera.Modules.Count );

			var script = new CameraScript { ID = Guid.NewGuid(), Type = CameraEventType.External, Params = new CameraScriptExternalParams(),
				Actions = { new CameraScriptSmsAction(), new CameraScriptMessengerAction(), new CameraScriptExternalAction() } };
			var scriptOperation = new ObjectOperation( script, ObjectOperationType.Add );

			// The same scriptOperation is processed twice, which also shows that the first call
			// left it unchanged.
			var before2 = (CameraScript) OldVersionSupportHelper.ProcessScriptOperation( scriptOperation, new Version( 2, 1, 0, 0 ) ).Object;
			var before1998 = (CameraScript) OldVersionSupportHelper.ProcessScriptOperation( scriptOperation, new Version( 1, 9, 8, 0 ) ).Object;

			Assert.NotNull( before2.Params );
			Assert.Equal( new[] { CameraScriptActionType.SendSms, CameraScriptActionType.SendToMessenger }, before2.Actions.Select( a => a.Type ).ToArray() );
			Assert.Null( before1998.Params );
			Assert.Equal( new[] { CameraScriptActionType.SendSms }, before1998.Actions.Select( a => a.Type ).ToArray() );
			Assert.Equal( 3, script.Actions.Count );
			Assert.NotNull( script.Params );
		}

		[Fact]
		public void NeuralModulesWithPresenceZonesAreDroppedWhole()
		{
			var withPresence = new NNCameraModule();
			withPresence.Zones.Add( new NNZonePresence() );
			var client = new Version( 2, 1, 0, 0 );

			Assert.Empty( ModuleIds( OldVersionSupportHelper.ProcessCameraOperation( new ObjectOperation( CameraWith( withPresence ), ObjectOperationType.Add ), client ) ) );
			Assert.Equal( new[] { NNCameraModule.ModuleID },
				ModuleIds( OldVersionSupportHelper.ProcessCameraOperation( new ObjectOperation( CameraWith( new NNCameraModule() ), ObjectOperationType.Add ), client ) ) );
			// Objects that are no cameras pass as they are.
			var user = new ObjectOperation( new User(), ObjectOperationType.Add );
			// Assert.Same: a non-camera operation is returned as the same instance, not as a copy.
			Assert.Same( user, OldVersionSupportHelper.ProcessCameraOperation( user, client ) );
		}

		[Fact]
		public void EventsNewerThanTheClientAreDroppedOrStripped()
		{
			Func<CameraEventType, CameraAlarmLevel, CameraEvent> newEvent = ( type, level ) =>
				new CameraEvent( Guid.NewGuid(), Guid.Empty, type, Guid.NewGuid(), DateTime.Now, level, new ExternalEventInfo { ExternalType = "x" } );
			var queue = newEvent( CameraEventType.Queue, CameraAlarmLevel.Alarm );
			var device = newEvent( CameraEventType.Device, CameraAlarmLevel.Notification );
			var events = new List<CameraEvent> { queue, newEvent( CameraEventType.Fight, CameraAlarmLevel.Alarm ), newEvent( CameraEventType.Motion, CameraAlarmLevel.Error ), device };

			var sent = OldVersionSupportHelper.ProcessEvents( events, new Version( 1, 9, 11, 0 ) );

			Assert.Equal( new[] { queue.ID, device.ID }, sent.Select( e => e.ID ) );
			// The queue event passes as the same object. The device event arrives as a copy with
			// Info set to null, and the original keeps its Info.
			Assert.Same( queue, sent[ 0 ] );
			Assert.Null( sent[ 1 ].Info );
			Assert.NotNull( device.Info );
			// A null client version returns the input list itself.
			Assert.Same( events, OldVersionSupportHelper.ProcessEvents( events, null ) );
		}

		[Fact]
		public void HealthIsSentOnlyToClientsThatKnowIt()
		{
			var health = new ServerHealth { HostID = Guid.NewGuid() };
			health.AddValue( new ServerHealthValue() );

			// A null result means no health is sent to client 2.3.7.100.
			Assert.Null( OldVersionSupportHelper.ProcessServerHealth( health, new Version( 2, 3, 7, 100 ) ) );
			var withoutValues = OldVersionSupportHelper.ProcessServerHealth( health, new Version( 2, 3, 8, 0 ) );
			Assert.Empty( withoutValues.Values );
			Assert.Equal( health.HostID, withoutValues.HostID );
			Assert.Single( health.Values );
			Assert.Same( health, OldVersionSupportHelper.ProcessServerHealth( health, new Version( 2, 3, 10, 118 ) ) );
		}

		[Fact]
		public void ViewProfileSetsSkipTheBrokenBuildRange()
		{
			// Within 1.9.8 the answer flips: build 666 gives false, 667 true and 6510 false again,
			// so the rule is a range of 1.9.8 builds rather than a single cutoff. A null version
			// counts as unsupported.
			Assert.False( OldVersionSupportHelper.AreViewProfileSetsSupported( new Version( 1, 9, 8, 666 ) ) );
			Assert.True( OldVersionSupportHelper.AreViewProfileSetsSupported( new Version( 1, 9, 8, 667 ) ) );
			Assert.False( OldVersionSupportHelper.AreViewProfileSetsSupported( new Version( 1, 9, 8, 6510 ) ) );
			Assert.True( OldVersionSupportHelper.AreViewProfileSetsSupported( new Version( 1, 9, 9, 0 ) ) );
			Assert.False( OldVersionSupportHelper.AreViewProfileSetsSupported( null ) );
		}
	}
}
