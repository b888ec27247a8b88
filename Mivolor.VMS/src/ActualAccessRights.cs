using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
	/// <summary>
	/// Структура, описывающая фактические права доступа. Эта структура отличается от
	/// <see cref="AccessRights"/> тем, что список прав предоставляется с <b>учетом прав родительских
	/// групп пользователя</b>.
	/// </summary>
	[Serializable]
	public class ActualAccessRights : ICloneable
	{
		private AccessRights _rights = new AccessRights();

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ActualAccessRights()
		{
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="rights">Фактические права доступа.</param>
		public ActualAccessRights( ActualAccessRights rights )
		{
			if( rights == null )
				throw new ArgumentNullException();

			// The deep copy goes through AccessRights.Clone, so ACL entries are not shared with
			// the source.
			_rights = (AccessRights) rights._rights.Clone();
		}

		/// <summary>
		/// <para>
		/// Разрешенные камеры и группы камер.
		/// </para>
		/// <para>
		/// Устанавливаемое значение не должно быть нуллевой ссылкой.
		/// </para>
		/// </summary>
		public List<AccessControlEntry> AccessControlList
		{
			get { return _rights.AccessControlList; }
			// A null value becomes an empty list, matching the AccessRights setter.
			set { _rights.AccessControlList = value ?? new List<AccessControlEntry>(); }
		}

		/// <summary>
		/// Построение фактических прав доступа.
		/// </summary>
		/// <param name="accessRights">Список прав доступа текущей группы.</param>
		/// <param name="groupId">Текущая группа.</param>
		/// <param name="userGroups">Список всех групп.</param>
		/// <param name="cameras">Список камер.</param>
		/// <param name="cameraGroups">Список групп камер.</param>
		/// <returns>Построенные фактические права.</returns>
		public static ActualAccessRights Build( AccessRights accessRights, Guid groupId, List<UserGroup> userGroups,
			List<Camera> cameras, List<CameraGroup> cameraGroups )
		{
			if( accessRights == null || userGroups == null || cameras == null || cameraGroups == null )
				throw new ArgumentNullException();

			// Проходим по цепочке родительских групп
			AccessRights rights = new AccessRights(); // Построит права как суммы прав родительских групп

			AccessRights ar = accessRights;
			// This caps the walk up the parent chain, so a cyclic group structure throws
			// GroupSearchException instead of looping forever.
			int count = 10000;

			while( ar != null )
			{
				if( count-- < 0 )
					throw new GroupSearchException();

				// Administration found at any level replaces everything gathered so far with full
				// access, and the walk stops there.
				if( ar.GetRole( SecurityRole.Administration ) == true )
				{
					// rights is still empty of roles at this point unless an earlier level set
					// roles, so the reset only happens once.
					if( rights.GetRole( SecurityRole.Administration ) == null )
					{
						// Администратору разрешается полный доступ ко всем камерам и все роли
						rights.AccessControlList = new List<AccessControlEntry>
						{
							new AccessControlEntry
							{
								ID = Guid.Empty,
								Permissions = AccessPermissions.Full
							}
						};

						foreach( SecurityRole role in Enum.GetValues( typeof( SecurityRole ) ) )
							rights.SetRole( role, true );

						break;
					}
				}

				// Добавляем права, которые ещё не указаны
				foreach( AccessControlEntry entry in ar.AccessControlList )
				{
					// The first entry found for an ID wins, so a child group's setting overrides
					// its parents'.
					if( rights.AccessControlList.Search( entry.ID ) == null )
						rights.AccessControlList.Add( (AccessControlEntry) entry.Clone() );
				}

				// groupId is looked up, and then the walk moves to that group's GroupID (its
				// parent). Because of this, the first iteration uses accessRights, and the groupId
				// group's own Rights are processed on the next pass.
				UserGroup group = userGroups.Search( groupId );
				if( group == null ) // Группа не найдена
				{
					// A missing group ends the chain quietly instead of throwing.
					ar = null;
					continue;
				}

				ar = group.Rights;
				groupId = group.GroupID;
			}

			return new ActualAccessRights { _rights = rights };
		}

		/// <summary>
		/// Клонирование объекта.
		/// </summary>
		/// <returns>Новый объект с идентичным содержимым.</returns>
		public object Clone()
		{
			return new ActualAccessRights( this );
		}

		/// <summary>
		/// Получить право доступа на указанные действия.
		/// </summary>
		/// <param name="role">Действия.</param>
		/// <returns>
		/// True - указанные действия разрешены. False - указанные действия запрещены или не указаны.
		/// </returns>
		public bool GetRole( SecurityRole role )
		{
			// A role with no entry is treated as denied.
			return _rights.GetRole( role ) ?? false;
		}

		/// <summary>
		/// Указание прав доступа на указанные действия.
		/// </summary>
		/// <param name="role">Действия.</param>
		/// <param name="value">
		/// True - разрешить указанные действия. False - запретить указанные действий. 
		/// </param>
		public void SetRole( SecurityRole role, bool value )
		{
			_rights.SetRole( role, value );
		}

		/// <summary>
		/// Метод ищет права доступа к указанной группе камер, в том числе через её родительские группы.
		/// </summary>
		/// <param name="groupId">Идентификатор группы камер.</param>
		/// <param name="groups">Список групп камер.</param>
		/// <returns>Права доступа.</returns>
		public AccessControlEntry SearchCameraGroupAccess( Guid groupId, List<CameraGroup> groups )
		{
			if( groups == null )
				throw new ArgumentNullException();

			// This caps the climb up camera groups so that cyclic group references throw
			// GroupSearchException.
			int count = 10000;

			while( true )
			{
				if( count-- < 0 )
					throw new GroupSearchException();

				// Сначала ищем в списке прав
				AccessControlEntry entry = AccessControlList.Search( groupId );
				// The nearest explicit entry wins, so a child group's denial overrides a grant
				// given to its parent.
				if( entry != null )
					return entry;

				// Guid.Empty is the root; its entry, when present, was already returned above.
				if( groupId == Guid.Empty )
					// Если главная группа не содержит прав, то права не назначены
					break;

				CameraGroup group = groups.Search( groupId );
				// If an intermediate group is unknown, the search stops with no rights; it does
				// not jump to the root.
				if( group == null )
					break;

				groupId = group.GroupID;
			}

			return null;
		}

		/// <summary>
		/// <para>
		/// Поиск в списке прав доступа указанной камеры.
		/// </para>
		/// <para>
		/// Если права на камеру не указаны явно, они ищутся по её группе камер
		/// (см. <see cref="SearchCameraGroupAccess"/>).
		/// </para>
		/// </summary>
		/// <param name="cameraId">ID камеры.</param>
		/// <param name="cameras">Список камер.</param>
		/// <param name="groups">Список групп камер.</param>
		/// <returns>Права доступа.</returns>
		public AccessControlEntry SearchCameraAccess( Guid cameraId, List<Camera> cameras, List<CameraGroup> groups )
		{
			if( cameras == null || groups == null )
				throw new ArgumentNullException();

			// An explicit camera entry takes precedence over any group entry.
			AccessControlEntry entry = AccessControlList.Search( cameraId );
			if( entry != null )
				return entry;

			Camera camera = cameras.Search( cameraId );
			// For an unknown camera with no explicit entry, null is returned, which means no
			// access.
			if( camera == null )
				return null;

			return SearchCameraGroupAccess( camera.GroupID, groups );
		}

		/// <summary>
		/// <para>
		/// Проверка доступа для указанной камеры на указанные действия.
		/// </para>
		/// </summary>
		/// <param name="cameraId">ID камеры.</param>
		/// <param name="permissions">Права для проверки.</param>
		/// <param name="cameras">Список камер.</param>
		/// <param name="groups">Список групп камер.</param>
		/// <returns>True - указанные действия разрешены. False - указанные действия запрещены.</returns>
		public bool CanAccessCamera( Guid cameraId, AccessPermissions permissions, List<Camera> cameras,
			List<CameraGroup> groups )
		{
			if( cameras == null || groups == null )
				throw new ArgumentNullException();

			AccessControlEntry entry = SearchCameraAccess( cameraId, cameras, groups );
			// A missing entry denies access, and every requested flag must be present.
			return entry != null && entry.HasPermissions( permissions );
		}

		/// <summary>
		/// <para>
		/// Получить список камер, доступных по заданным правилам доступа.
		/// </para>
		/// </summary>
		/// <param name="cameras">Список камер.</param>
		/// <param name="groups">Список групп камер.</param>
		/// <param name="permissions">Права для проверки.</param>
		/// <returns>Список камер, доступных с указанными правами.</returns>
		public List<Camera> GetAllowedCameras( List<Camera> cameras, List<CameraGroup> groups,
			AccessPermissions permissions )
		{
			if( cameras == null || groups == null )
				throw new ArgumentNullException();

			List<Camera> result = new List<Camera>();

			foreach( Camera camera in cameras )
			{
				// Each camera is checked against the full lists, so group inheritance applies to
				// every camera.
				if( CanAccessCamera( camera.ID, permissions, cameras, groups ) )
					result.Add( camera );
			}

			return result;
		}

		/// <summary>
		/// Получить список камер, доступных для просмотра по заданным правилам доступа.
		/// </summary>
		/// <param name="cameras">Список камер.</param>
		/// <param name="groups">Список групп камер.</param>
		/// <param name="isArchive">
		/// Если True, вернёт камеры только в архиве.
		/// Если False, вернёт камеры только в реальном времени.
		/// Если null, вернёт камеры в архиве и в реальном времени.
		/// </param>
		/// <returns>Список камер, доступных с указанными правами.</returns>
		public List<Camera> GetAllowedToBrowseCameras( List<Camera> cameras, List<CameraGroup> groups, bool? isArchive = null )
		{
			if( cameras == null || groups == null )
				throw new ArgumentNullException();

			// isArchive true skips the live check, and false skips the archive check.
			var liveCameras = isArchive == true ? new List<Camera>() : GetAllowedCameras( cameras, groups, AccessPermissions.LifeView );
			var archiveCameras = isArchive == false ? new List<Camera>() : GetAllowedCameras( cameras, groups, AccessPermissions.ArchiveView );

			// Union removes duplicates through Camera.Equals/GetHashCode, so a camera allowed both
			// ways is listed once.
			return liveCameras.Union( archiveCameras ).ToList();
		}
	}
}
