/*
 * Holds the whole configuration snapshot of the video server — lists of disks, cameras, users,
 * profiles, recognition data, hosts and more — together with the current user's rights and
 * information about this server and its domain. Most lists are created up front and their setters
 * replace null with an empty list. A few optional lists are created lazily by their getters
 * instead; before serialization they are set back to null when empty. After deserialization the
 * eager lists are rebuilt if missing, and data from versions without host support is assigned to
 * this server's host. Lookup, access checks, name sorting and deep cloning all work over these
 * same fields.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	/// <summary>
	/// Коллекция конфигурации сервера видеонаблюдения.
	/// </summary>
	[Serializable]
	public class ServerConfiguration : ICloneable
	{
		//------------------

		#region Private Fields

		List<Disk> _disks = new List<Disk>();
		/// <summary>
		/// Eager lists: field initializers, coalescing setters and OnDeserialized together keep
		/// these from ever being seen as null through the properties.
		/// </summary>
		List<RecProfile> _recProfiles = new List<RecProfile>();
		List<CameraModel> _cameraModels = new List<CameraModel>();
		List<CameraGroup> _cameraGroups = new List<CameraGroup>();
		List<Camera> _cameras = new List<Camera>();
		List<UserGroup> _userGroups = new List<UserGroup>();
		List<User> _users = new List<User>();
		List<ViewProfile> _viewProfiles = new List<ViewProfile>();
		List<ViewProfileSet> _viewProfileSets = new List<ViewProfileSet>();
		/// <summary>
		/// Rights of the current user; CanAccessCamera delegates to this object.
		/// </summary>
		ActualAccessRights _userActualRights = new ActualAccessRights();
		User _user = new User();

		ServerInfo _serverInfo = new ServerInfo();
		/// <summary>
		/// The only reference that stays null by default: it has no initializer, and both its
		/// setter and Clone keep null as is.
		/// </summary>
		DomainInfo _domainInfo;

		List<CameraScript> _cameraScripts = new List<CameraScript>();
		List<InteractiveMap> _interactiveMaps = new List<InteractiveMap>();
		List<LPRGroup> _lprGroups = new List<LPRGroup>();
		List<LPROwner> _lprOwners = new List<LPROwner>();
		List<FRGroup> _frGroups = new List<FRGroup>();
		List<FRPerson> _frPersons = new List<FRPerson>();
		/// <summary>
		/// Lazy lists: null until a getter first runs, and reset to null by OnSerializingMethod
		/// whenever they are empty.
		/// </summary>
		List<FRField> _frFields;
		List<WNRGroup> _wnrGroups = new List<WNRGroup>();
		List<WNROwner> _wnrOwners = new List<WNROwner>();
		List<PosTerminal> _posTerminals = new List<PosTerminal>();
		List<UserAction> _userActions = new List<UserAction>();
		List<Host> _hosts = new List<Host>();
		List<Schedule> _schedules;
		List<ExternalActionDesc> _externalActionDescs;
		List<ExternalModuleDesc> _externalModuleDescs;
		List<PPEClassifierTypeNaming> _ppeClassifierTypeNamings;

		List<RelayDevice> _relayDevices;
		List<PasswordPolicy> _passwordPolicies;
		#endregion
		//-----------------

		#region Public Properties

		//----------

		/// <summary>
		/// Информация о сервере.
		/// </summary>
		public ServerInfo ServerInfo
		{
			get { return _serverInfo; }
			// Null is replaced with an empty ServerInfo, because GetServerInfo,
			// GetModuleEnabledOnHostOrDomain and OnDeserialized read it without a null check.
			set { _serverInfo = value ?? new ServerInfo(); }
		}

		public DomainInfo DomainInfo
		{
			get { return _domainInfo; }
			set { _domainInfo = value; }
		}

		//----------

		/// <summary>
		/// Коллекция объектов Disk, задействованных в видеонаблюдении.
		/// </summary>
		public List<Disk> Disks
		{
			get { return _disks; }
			set { _disks = value ?? new List<Disk>(); }
		}

		public List<RecProfile> RecProfiles
		{
			get { return _recProfiles; }
			set { _recProfiles = value ?? new List<RecProfile>(); }
		}

		public List<CameraModel> CameraModels
		{
			get { return _cameraModels; }
			set { _cameraModels = value ?? new List<CameraModel>(); }
		}

		public List<CameraGroup> CameraGroups
		{
			get { return _cameraGroups; }
			set { _cameraGroups = value ?? new List<CameraGroup>(); }
		}

		public List<Camera> Cameras
		{
			get { return _cameras; }
			set { _cameras = value ?? new List<Camera>(); }
		}

		public List<UserGroup> UserGroups
		{
			get { return _userGroups; }
			set { _userGroups = value ?? new List<UserGroup>(); }
		}

		/// <summary>
		/// Коллекция объектов User, задействованных в видеонаблюдении.
		/// </summary>
		public List<User> Users
		{
			get { return _users; }
			set { _users = value ?? new List<User>(); }
		}

		//---------------

		/// <summary>
		/// Права использования агентом объектов видеонаблюдения.
		/// </summary>
		public ActualAccessRights UserActualRights
		{
			get { return _userActualRights; }
			set { _userActualRights = value ?? new ActualAccessRights(); }
		}

		//----------------


		/// <summary>
		/// Текущий пользователь.
		/// </summary>
		public User User
		{
			get { return _user; }
			set { _user = value ?? new User(); }
		}

		//---------------


		public List<ViewProfile> ViewProfiles
		{
			get { return _viewProfiles; }
			set { _viewProfiles = value ?? new List<ViewProfile>(); }
		}

		public List<ViewProfileSet> ViewProfileSets
		{
			get { return _viewProfileSets; }
			set { _viewProfileSets = value ?? new List<ViewProfileSet>(); }
		}

		//----------------

		public List<CameraScript> CameraScripts
		{
			get { return _cameraScripts; }
			set { _cameraScripts = value ?? new List<CameraScript>(); }
		}

		public List<InteractiveMap> InteractiveMaps
		{
			get { return _interactiveMaps; }
			set { _interactiveMaps = value ?? new List<InteractiveMap>(); }
		}

		public List<LPRGroup> LPRGroups
		{
			get { return _lprGroups; }
			set { _lprGroups = value ?? new List<LPRGroup>(); }
		}

		public List<LPROwner> LPROwners
		{
			get { return _lprOwners; }
			set { _lprOwners = value ?? new List<LPROwner>(); }
		}

		public List<FRGroup> FRGroups
		{
			get { return _frGroups; }
			set { _frGroups = value ?? new List<FRGroup>(); }
		}

		public List<FRPerson> FRPersons
		{
			get { return _frPersons; }
			set { _frPersons = value ?? new List<FRPerson>(); }
		}

		public List<FRField> FRFields
		{
			get
			{
				if ( _frFields == null )
					_frFields = new List<FRField>();
				return _frFields;
			}
			// Unlike the eager setters, null is stored here, but the getter replaces it with a new
			// empty list on its next call.
			set { _frFields = value; }
		}

		public List<WNRGroup> WNRGroups
		{
			get { return _wnrGroups; }
			set { _wnrGroups = value ?? new List<WNRGroup>(); }
		}

		public List<WNROwner> WNROwners
		{
			get { return _wnrOwners; }
			set { _wnrOwners = value ?? new List<WNROwner>(); }
		}

		public List<PosTerminal> PosTerminals
		{
			get { return _posTerminals; }
			set { _posTerminals = value ?? new List<PosTerminal>(); }
		}

		public List<UserAction> UserActions
		{
			get { return _userActions; }
			set { _userActions = value ?? new List<UserAction>(); }
		}

		public List<Host> Hosts
		{
			get { return _hosts; }
			set { _hosts = value ?? new List<Host>(); }
		}

		public List<Schedule> Schedules
		{
			get
			{
				if ( _schedules == null )
					_schedules = new List<Schedule>();
				return _schedules;
			}
			set { _schedules = value; }
		}

		public List<ExternalActionDesc> ExternalActionDescs
		{
			get
			{
				if ( _externalActionDescs == null )
					_externalActionDescs = new List<ExternalActionDesc>();
				return _externalActionDescs;
			}
			// Coalesces to an empty list, unlike the FRFields and Schedules setters; the getter
			// would cover null either way.
			set { _externalActionDescs = value ?? new List<ExternalActionDesc>(); }
		}

		public List<ExternalModuleDesc> ExternalModuleDescs
		{
			get
			{
				if ( _externalModuleDescs == null )
					_externalModuleDescs = new List<ExternalModuleDesc>();
				return _externalModuleDescs;
			}
			set { _externalModuleDescs = value ?? new List<ExternalModuleDesc>(); }
		}

		public List<PPEClassifierTypeNaming> PPEClassifierTypeNamings
		{
			get
			{
				if ( _ppeClassifierTypeNamings == null )
					_ppeClassifierTypeNamings = new List<PPEClassifierTypeNaming>();
				return _ppeClassifierTypeNamings;
			}
			set { _ppeClassifierTypeNamings = value ?? new List<PPEClassifierTypeNaming>(); }
		}

		public List<RelayDevice> RelayDevices
		{
			get
			{
				if (_relayDevices == null)
					_relayDevices = new List<RelayDevice>();
				return _relayDevices;
			}
			set { _relayDevices = value; }
		}

		public List<PasswordPolicy> PasswordPolicies
		{
			get
			{
				if (_passwordPolicies == null)
					_passwordPolicies = new List<PasswordPolicy>();
				return _passwordPolicies;
			}
			set { _passwordPolicies = value; }
		}

		//----------------

		/// <summary>
		/// Возвращает ServerInfo для сервера с указанным ID, если такого сервера с указанным ID нет, то возвращает null.
		/// </summary>
		public ServerInfo GetServerInfo( Guid hostId )
		{
			// Checks this server's own HostID first, then searches the neighbour host list. The
			// result is null when DomainInfo is null or no neighbour has that ID.
			return hostId == ServerInfo.HostID ? ServerInfo : DomainInfo?.NeighbourHostInfos.Find( x => x.HostID == hostId );
		}

		/// <summary>
		/// Упорядочение объектов в коллекциях конфигурации.
		/// </summary>
		public void Sort()
		{
			// Orders every list by name. The owner and person lists compare GetName results with
			// ordinal, case-sensitive order.
			_disks.Sort( Kernel.CompareObjectsByName );
			_recProfiles.Sort( Kernel.CompareObjectsByName );
			_cameraModels.Sort( Kernel.CompareObjectsByName );
			_cameraGroups.Sort( Kernel.CompareObjectsByName );
			_cameras.Sort( Kernel.CompareObjectsByName );
			_userGroups.Sort( Kernel.CompareObjectsByName );
			_users.Sort( Kernel.CompareObjectsByName );
			_viewProfiles.Sort( Kernel.CompareObjectsByName );
			_viewProfileSets.Sort( Kernel.CompareObjectsByName );
			_cameraScripts.Sort( Kernel.CompareObjectsByName );
			_interactiveMaps.Sort( Kernel.CompareObjectsByName );
			_lprGroups.SortByName();
			_lprOwners.Sort( ( x, y ) => string.Compare( x.GetName(), y.GetName(), StringComparison.Ordinal ) );
			_frGroups.SortByName();
			_frPersons.Sort( ( x, y ) => string.Compare( x.GetName(), y.GetName(), StringComparison.Ordinal ) );
			_wnrGroups.SortByName();
			_wnrOwners.Sort( ( x, y ) => string.Compare( x.GetName(), y.GetName(), StringComparison.Ordinal ) );
			_posTerminals.SortByName();
			_userActions.SortByName();
			_hosts.SortByName();
			// Goes through the getters, so a null lazy list is created empty here rather than
			// causing an error.
			FRFields.SortByName();
			Schedules.SortByName();
			RelayDevices.SortByName();
			PasswordPolicies.SortByName();
		}

		/// <summary>
		/// Возвращает копию.
		/// </summary>
		public object Clone()
		{
			// Deep copy: each list is rebuilt with cloned items and each single object is cloned,
			// except a null DomainInfo, which stays null. Reading lazy lists through their getters
			// here also creates them on this instance.
			return new ServerConfiguration
			{
				Disks = Disks.CloneAllItems(),
				RecProfiles = RecProfiles.CloneAllItems(),
				CameraModels = CameraModels.CloneAllItems(),
				CameraGroups = CameraGroups.CloneAllItems(),
				Cameras = Cameras.CloneAllItems(),
				UserGroups = UserGroups.CloneAllItems(),
				Users = Users.CloneAllItems(),
				ViewProfiles = ViewProfiles.CloneAllItems(),
				ViewProfileSets = ViewProfileSets.CloneAllItems(),
				UserActualRights = (ActualAccessRights)UserActualRights.Clone(),
				User = (User)User.Clone(),
				ServerInfo = (ServerInfo)ServerInfo.Clone(),
				DomainInfo = DomainInfo != null ? (DomainInfo)DomainInfo.Clone() : null,
				CameraScripts = CameraScripts.CloneAllItems(),
				InteractiveMaps = InteractiveMaps.CloneAllItems(),
				LPRGroups = LPRGroups.CloneAllItems(),
				LPROwners = LPROwners.CloneAllItems(),
				FRGroups = FRGroups.CloneAllItems(),
				FRFields = FRFields.CloneAllItems(),
				FRPersons = FRPersons.CloneAllItems(),
				WNRGroups = WNRGroups.CloneAllItems(),
				WNROwners = WNROwners.CloneAllItems(),
				PosTerminals = PosTerminals.CloneAllItems(),
				UserActions = UserActions.CloneAllItems(),
				Hosts = Hosts.CloneAllItems(),
				Schedules = Schedules.CloneAllItems(),
				ExternalActionDescs = ExternalActionDescs.CloneAllItems(),
				ExternalModuleDescs = ExternalModuleDescs.CloneAllItems(),
				PPEClassifierTypeNamings = PPEClassifierTypeNamings.CloneAllItems(),
				RelayDevices = RelayDevices.CloneAllItems(),
				PasswordPolicies = PasswordPolicies.CloneAllItems()
			};
		}

		public T SearchByObjectId<T>( Guid id ) where T : BaseObject
		{
			// Picks the list by exact type equality with T, so a T derived from one of these types
			// matches nothing. Any type not listed, including the external-action, external-module
			// and classifier-naming lists, falls through to null.
			var type = typeof( T );
			if ( type == typeof( Disk ) )
				return _disks.Search( id ) as T;
			if ( type == typeof( RecProfile ) )
				return _recProfiles.Search( id ) as T;
			if ( type == typeof( CameraModel ) )
				return _cameraModels.Search( id ) as T;
			if ( type == typeof( CameraGroup ) )
				return _cameraGroups.Search( id ) as T;
			if ( type == typeof( Camera ) )
				return _cameras.Search( id ) as T;
			if ( type == typeof( UserGroup ) )
				return _userGroups.Search( id ) as T;
			if ( type == typeof( User ) )
				return _users.Search( id ) as T;
			if ( type == typeof( ViewProfile ) )
				return _viewProfiles.Search( id ) as T;
			if ( type == typeof( ViewProfileSet ) )
				return _viewProfileSets.Search( id ) as T;
			if ( type == typeof( CameraScript ) )
				return _cameraScripts.Search( id ) as T;
			if ( type == typeof( InteractiveMap ) )
				return _interactiveMaps.Search( id ) as T;
			if ( type == typeof( LPRGroup ) )
				return _lprGroups.Search( id ) as T;
			if ( type == typeof( LPROwner ) )
				return _lprOwners.Search( id ) as T;
			if ( type == typeof( FRGroup ) )
				return _frGroups.Search( id ) as T;
			if ( type == typeof( FRPerson ) )
				return _frPersons.Search( id ) as T;
			if ( type == typeof( WNRGroup ) )
				return _wnrGroups.Search( id ) as T;
			if ( type == typeof( WNROwner ) )
				return _wnrOwners.Search( id ) as T;
			if ( type == typeof( PosTerminal ) )
				return _posTerminals.Search( id ) as T;
			if ( type == typeof( UserAction ) )
				return _userActions.Search( id ) as T;
			if ( type == typeof( Host ) )
				return _hosts.Search( id ) as T;
			if ( type == typeof( FRField ) )
				return FRFields.Search( id ) as T;
			if ( type == typeof( Schedule ) )
				return Schedules.Search( id ) as T;
			if (type == typeof(RelayDevice))
				return RelayDevices.Search(id) as T;
			if (type == typeof(PasswordPolicy))
				return PasswordPolicies.Search(id) as T;

			// For a reference type T, default(T) is null, the same as a failed search.
			return default(T);
		}

		public bool CanAccessCamera( Guid cameraId, AccessPermissions permissions )
		{
			// Passes the camera and group lists along, so rights granted through a camera group
			// can be resolved.
			return UserActualRights.CanAccessCamera( cameraId, permissions, Cameras, CameraGroups );
		}

		public bool GetModuleEnabledOnHostOrDomain( Guid moduleId )
		{
			// && binds tighter than ||: this server is asked first, and the domain only when this
			// server says no and DomainInfo exists.
			return ServerInfo.GetModuleEnabled( moduleId ) || DomainInfo != null && DomainInfo.GetModuleEnabled( moduleId );
		}

		#endregion
		//------------------

		#region Serialization

		[System.Runtime.Serialization.OnDeserialized]
		void OnDeserialized( System.Runtime.Serialization.StreamingContext context )
		{
			// Only the eager lists are repaired here; the lazy ones are handled by their getters.
			// This repair must come before the host reassignment below, which calls ForEach on
			// these lists.
			if ( _disks == null )
				_disks = new List<Disk>();
			if ( _recProfiles == null )
				_recProfiles = new List<RecProfile>();
			if ( _cameraModels == null )
				_cameraModels = new List<CameraModel>();
			if ( _cameraGroups == null )
				_cameraGroups = new List<CameraGroup>();
			if ( _cameras == null )
				_cameras = new List<Camera>();
			if ( _userGroups == null )
				_userGroups = new List<UserGroup>();
			if ( _users == null )
				_users = new List<User>();
			if ( _viewProfiles == null )
				_viewProfiles = new List<ViewProfile>();
			if ( _viewProfileSets == null )
				_viewProfileSets = new List<ViewProfileSet>();
			if ( _cameraScripts == null )
				_cameraScripts = new List<CameraScript>();
			if ( _interactiveMaps == null )
				_interactiveMaps = new List<InteractiveMap>();
			if ( _lprGroups == null )
				_lprGroups = new List<LPRGroup>();
			if ( _lprOwners == null )
				_lprOwners = new List<LPROwner>();
			if ( _frGroups == null )
				_frGroups = new List<FRGroup>();
			if ( _frPersons == null )
				_frPersons = new List<FRPerson>();
			if ( _wnrGroups == null )
				_wnrGroups = new List<WNRGroup>();
			if ( _wnrOwners == null )
				_wnrOwners = new List<WNROwner>();
			if ( _posTerminals == null )
				_posTerminals = new List<PosTerminal>();
			if ( _userActions == null )
				_userActions = new List<UserAction>();
			if ( _hosts == null )
				_hosts = new List<Host>();

			// For data written by a version without host support, every host-bound object is
			// assigned to this server's own host.
			if ( !OldVersionSupportHelper.AreHostsSupported( ServerInfo.Version ) )
			{
				Cameras.ForEach( c => c.MainHostID = ServerInfo.HostID );
				Disks.ForEach( d => d.HostID = ServerInfo.HostID );
				UserActions.ForEach( a => a.HostID = ServerInfo.HostID );
				CameraScripts.ForEach( s => s.HostID = ServerInfo.HostID );
				Schedules.ForEach( s => s.HostID = ServerInfo.HostID );
				RelayDevices.ForEach( s => s.HostID = ServerInfo.HostID );
			}
		  // Runs on every deserialization, whatever the version; the helper receives the stored
		  // version to decide what to adjust.
		  OldVersionSupportHelper.FixActualUserRights( UserActualRights, ServerInfo.Version );
		}


		[System.Runtime.Serialization.OnSerializing]
		void OnSerializingMethod( System.Runtime.Serialization.StreamingContext context )
		{
			// Changes the live object: empty lazy lists are written as null, and the getters
			// recreate them on next use. The eager lists are always written as they are.
			if ( _frFields != null && _frFields.Count == 0 )
				_frFields = null;
			if ( _schedules != null && _schedules.Count == 0 )
				_schedules = null;
			if ( _externalActionDescs != null && _externalActionDescs.Count == 0 )
				_externalActionDescs = null;
			if ( _externalModuleDescs != null && _externalModuleDescs.Count == 0 )
				_externalModuleDescs = null;
			if ( _ppeClassifierTypeNamings != null && _ppeClassifierTypeNamings.Count == 0 )
				_ppeClassifierTypeNamings = null;
		  if (_relayDevices != null && _relayDevices.Count == 0)
		    _relayDevices = null;
		  if (_passwordPolicies != null && _passwordPolicies.Count == 0)
		    _passwordPolicies = null;
		}
		#endregion
		//------------------
	}
}
