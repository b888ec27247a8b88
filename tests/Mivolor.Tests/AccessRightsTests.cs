/*
 * Checks through xUnit how a user's actual rights are combined from the user's own entries, the
 * user-group chain above the user, and the camera-group tree built in the constructor. Each test
 * builds its own user groups, calls ActualAccessRights.Build or AccessRights directly, and asserts
 * which cameras and roles result. xUnit creates a new instance for every test, so the camera
 * fixture starts fresh each time. Rewiring _yard in one test therefore touches no other test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// L11: a user's actual rights are built from the user's own rights and those of the user's
	/// groups up the chain; the nearest entry wins, for cameras through their camera groups.
	/// </summary>
	public class AccessRightsTests
	{
		/// <summary>
		/// Yard is the top camera group and Gates sits inside it. Gate is reached through Gates and
		/// then Yard, Fence and Lamp through Yard alone, and Office through no group.
		/// </summary>
		private readonly CameraGroup _yard = new CameraGroup { ID = Guid.NewGuid(), Name = "Yard" };
		private readonly CameraGroup _gates;
		private readonly Camera _gate, _fence, _office, _lamp;
		private readonly List<Camera> _cameras;
		private readonly List<CameraGroup> _groups;

		public AccessRightsTests()
		{
			_gates = new CameraGroup { ID = Guid.NewGuid(), Name = "Gates", GroupID = _yard.ID };
			_gate = new Camera { ID = Guid.NewGuid(), Name = "Gate", GroupID = _gates.ID };
			_fence = new Camera { ID = Guid.NewGuid(), Name = "Fence", GroupID = _yard.ID };
			_office = new Camera { ID = Guid.NewGuid(), Name = "Office" };
			_lamp = new Camera { ID = Guid.NewGuid(), Name = "Lamp", GroupID = _yard.ID };
			_cameras = new List<Camera> { _gate, _fence, _office, _lamp };
			_groups = new List<CameraGroup> { _yard, _gates };
		}

		private static AccessRights Rights( params AccessControlEntry[] entries ) => new AccessRights { AccessControlList = entries.ToList() };

		[Fact]
		public void ActualRightsComeFromTheGroupChain()
		{
			// Operators may watch the yard and the fence live and use FR; the guards' group adds the
			// gates' archive and denies the fence (the nearer entry wins); the user adds a role.
			var operators = new UserGroup { ID = Guid.NewGuid(), Rights = Rights( new AccessControlEntry( _yard.ID, AccessPermissions.LifeView ), new AccessControlEntry( _fence.ID, AccessPermissions.LifeView ) ) };
			operators.Rights.SetRole( SecurityRole.FR, true );
			var guards = new UserGroup { ID = Guid.NewGuid(), GroupID = operators.ID,
				Rights = Rights( new AccessControlEntry( _gates.ID, AccessPermissions.LifeView | AccessPermissions.ArchiveView ), new AccessControlEntry( _fence.ID, AccessPermissions.None ) ) };
			var user = new User { Rights = Rights(), GroupID = guards.ID };
			user.Rights.SetRole( SecurityRole.Heatmap, true );

			// Chain traced: the user (no entries) goes to guards, then to operators. Gate takes
			// the guards' Gates entry. Fence takes the guards' None before the operators'
			// LifeView. Lamp takes the operators' Yard entry, and Office matches nothing.
			var actual = ActualAccessRights.Build( user.Rights, user.GroupID, new List<UserGroup> { operators, guards }, _cameras, _groups );

			Assert.True( actual.CanAccessCamera( _gate.ID, AccessPermissions.LifeView | AccessPermissions.ArchiveView, _cameras, _groups ) );
			Assert.False( actual.CanAccessCamera( _fence.ID, AccessPermissions.LifeView, _cameras, _groups ) );
			Assert.False( actual.CanAccessCamera( _office.ID, AccessPermissions.LifeView, _cameras, _groups ) );
			// Only Gate carries ArchiveView, from the guards' Gates entry; Lamp gets only LifeView
			// through Yard.
			Assert.Equal( new[] { _gate }, actual.GetAllowedCameras( _cameras, _groups, AccessPermissions.ArchiveView ) );
			// Lamp counts through Yard, Fence is dropped by its None entry, and Office is dropped
			// for having no entry at all.
			Assert.Equal( new[] { _gate, _lamp }, actual.GetAllowedToBrowseCameras( _cameras, _groups ) );
			// FR comes from operators two steps up and Heatmap from the user's own rights; no
			// level sets Administration.
			Assert.True( actual.GetRole( SecurityRole.FR ) );
			Assert.True( actual.GetRole( SecurityRole.Heatmap ) );
			Assert.False( actual.GetRole( SecurityRole.Administration ) );
		}

		[Fact]
		public void AdministrationAnywhereUpTheChainGrantsEverything()
		{
			var admins = new UserGroup { ID = Guid.NewGuid() };
			admins.Rights.SetRole( SecurityRole.Administration, true );
			// The user's own None on Gate is nearer than the group. The test still expects Gate
			// among all cameras, so the Administration role outweighs any entry.
			var user = new User { Rights = Rights( new AccessControlEntry( _gate.ID, AccessPermissions.None ) ), GroupID = admins.ID };

			var actual = ActualAccessRights.Build( user.Rights, user.GroupID, new List<UserGroup> { admins }, _cameras, _groups );

			Assert.Equal( _cameras, actual.GetAllowedCameras( _cameras, _groups, AccessPermissions.Full ) );
			Assert.All( Enum.GetValues( typeof( SecurityRole ) ).Cast<SecurityRole>(), role => Assert.True( actual.GetRole( role ) ) );
		}

		[Fact]
		public void CyclicGroupsStopTheSearch()
		{
			var a = new UserGroup { ID = Guid.NewGuid() };
			var b = new UserGroup { ID = Guid.NewGuid(), GroupID = a.ID };
			// Now a and b name each other as parent, so a walk up from a never ends unless it
			// notices the repeat.
			a.GroupID = b.ID;
			Assert.Throws<GroupSearchException>( () => ActualAccessRights.Build( new AccessRights(), a.ID, new List<UserGroup> { a, b }, _cameras, _groups ) );

			// This makes the camera groups a loop too, with Yard inside Gates and Gates inside
			// Yard. The test expects the check on Gate to throw when it meets that loop.
			_yard.GroupID = _gates.ID;
			var rights = new ActualAccessRights { AccessControlList = { new AccessControlEntry( Guid.Empty, AccessPermissions.Full ) } };
			Assert.Throws<GroupSearchException>( () => rights.CanAccessCamera( _gate.ID, AccessPermissions.LifeView, _cameras, _groups ) );
		}

		[Fact]
		public void RolesAreEntriesThatSurviveCleanup()
		{
			var rights = AccessRights.CreateDefaultUserRights();
			// On plain AccessRights an unset role reads as null, not false.
			Assert.Null( rights.GetRole( SecurityRole.Administration ) );
			Assert.True( rights.GetRole( SecurityRole.ArchiveExport ) );

			// Cleanup drops entries of cameras and groups that are gone; role entries stay.
			var dead = Guid.NewGuid();
			var kept = new AccessRights { AccessControlList = { new AccessControlEntry( _gate.ID, AccessPermissions.LifeView ),
				new AccessControlEntry( dead, AccessPermissions.LifeView ), new AccessControlEntry( _gates.ID, AccessPermissions.LifeView ) } };
			// Setting a role to false still adds an entry, which is why Queue's id appears last in
			// the expected list.
			kept.SetRole( SecurityRole.Queue, false );
			kept.DeleteDeadEntries( _cameras, _groups );
			// Surviving entries keep their order, and the dead id is removed. The role entry stays
			// even though no camera or group has its id.
			Assert.Equal( new[] { _gate.ID, _gates.ID, SecurityRole.Queue.ToId() }, kept.AccessControlList.Select( e => e.ID ) );
		}
	}
}
