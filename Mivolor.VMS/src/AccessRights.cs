using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	/// <summary>
	/// <para>
	/// Структура, описывающая права доступа. Список ACL содержит идентификаторы доступных групп и камер.
	/// Для ролей системы используются константные идентификаторы, получаемые при помощи методов класса
	/// <see cref="SecurityRoleExtension"/>.
	/// </para>
	/// <para>
	/// Стоит заметить, что этот класс не отвечает за фактические права доступа к камерам на основе прав доступа
	/// групп пользователей и составляет только список прав доступа, указанных непосредственно для группы, без её
	/// родительской группы. Для этого служит структура <see cref="ActualAccessRights"/>
	/// </para>
	/// </summary>
	[Serializable]
	public sealed class AccessRights : ICloneable
	{
		private List<AccessControlEntry> _accessControlList = new List<AccessControlEntry>();

		/// <summary>
		/// <para>
		/// Максимальное рекомендованное количество просмотров.
		/// </para>
		/// <para>
		/// В общем случае, клиенты не должны использовать значения, превышающие это рекомендованное значение.
		/// </para>
		/// </summary>
		public const int MaximumViewCount = 300;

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
			get { return _accessControlList; }
			// Null is replaced with an empty list, so the getter never returns null.
			set { _accessControlList = value ?? new List<AccessControlEntry>(); }
		}

		/// <summary>
		/// Создание прав доступа с правами по умолчанию.
		/// </summary>
		/// <returns>
		/// Права доступа с заданием всех ролей, кроме администрирования, и доступом ко всем камерам. 
		/// </returns>
		public static AccessRights CreateDefaultUserRights()
		{
			AccessRights result = new AccessRights();

			// Every role except Administration is granted, so default users never get
			// administration rights.
			foreach( SecurityRole role in Enum.GetValues( typeof( SecurityRole ) ) )
			{
				if( role == SecurityRole.Administration )
					continue;

				// The empty-Guid entry added below grants access to all cameras, because camera
				// group lookups end at Guid.Empty.
				result.SetRole( role, true );
			}

			// Указываем доступ ко всем камерам
			result.AccessControlList.Add( new AccessControlEntry
			{
				ID = Guid.Empty,
				Permissions = AccessPermissions.Granted
			} );

			return result;
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		public AccessRights()
		{
		}

		private AccessRights( AccessRights rights )
		{
			// The copy only takes the ACL entries; each entry is cloned so that editing the copy
			// leaves the source unchanged.
			if( rights == null )
				throw new ArgumentNullException();

			// Клонирование списков ACL
			foreach( AccessControlEntry entry in rights.AccessControlList )
				AccessControlList.Add( (AccessControlEntry) entry.Clone() );
		}

		/// <summary>
		/// Проверка на эквивалентность.
		/// </summary>
		/// <param name="obj">Сравниваемый объект.</param>
		/// <returns>True - объекты эквиваленты. False - объекты не эквивиалентны.</returns>
		public override bool Equals( object obj )
		{
			// Equality depends only on the ACL contents, as compared by AreItemsEqual.
			if( this == obj )
				return true;

			if( obj == null || GetType() != obj.GetType() )
				return false;

			AccessRights other = (AccessRights) obj;

			return AreACLsEqual( AccessControlList, other.AccessControlList );
		}

		/// <summary>
		/// Получение хэш-кода объекта.
		/// </summary>
		/// <returns>Хэш-код объекта.</returns>
		public override int GetHashCode()
		{
			int hashCode = 0;

			// XOR of IDs ignores order and permissions, so lists that are equal under Equals get
			// the same hash. Two equal IDs cancel each other out.
			foreach( AccessControlEntry entry in AccessControlList )
				hashCode ^= entry.ID.GetHashCode();

			return hashCode;
		}

		/// <summary>
		/// Клонирование объекта.
		/// </summary>
		/// <returns>Новый объект с идентичным содержимым.</returns>
		public object Clone()
		{
			return new AccessRights( this );
		}

		/// <summary>
		/// Получить право доступа на указанные действия.
		/// </summary>
		/// <param name="role">Действия.</param>
		/// <returns>
		/// True - указанные действия разрешены. False - указанные действия запрещены.
		/// Null - информация об указанных действиях не найдена.
		/// </returns>
		public bool? GetRole( SecurityRole role )
		{
			// A role is stored as an ACL entry whose ID comes from ToId, so roles and cameras
			// share this one list.
			AccessControlEntry entry = _accessControlList.Search( role.ToId() );
			if( entry != null )
				return entry.Permissions == AccessPermissions.Granted;

			return null;
		}

		/// <summary>
		/// Указание прав доступа на указанные действия.
		/// </summary>
		/// <param name="role">Действия.</param>
		/// <param name="value">
		/// True - разрешить указанные действия. False - запретить указанные действий. Null - удалить указанные
		/// действия из списка.
		/// </param>
		public void SetRole( SecurityRole role, bool? value )
		{
			AccessControlEntry entry = _accessControlList.Search( role.ToId() );

			if( value == null )
			{
				// Removing a null entry when the role is absent is a no-op and does not throw.
				_accessControlList.Remove( entry );
				return;
			}

			if( entry == null )
			{
				entry = new AccessControlEntry();
				entry.ID = role.ToId();
				_accessControlList.Add( entry );
			}

			// Granting stores Full, but GetRole reports true only for Permissions == Granted, so
			// the two values must match for a set role to read back as true.
			entry.Permissions = value.Value ? AccessPermissions.Full : AccessPermissions.None;
		}

		/// <summary>
		/// Проверка двух списков на эквивалентность.
		/// </summary>
		/// <param name="list1">Первый список.</param>
		/// <param name="list2">Второй список.</param>
		/// <returns>True - если списки эквивалентны, False - списки различны.</returns>
		public static bool AreACLsEqual( List<AccessControlEntry> list1, List<AccessControlEntry> list2 )
		{
			if( list1 == null || list2 == null )
				throw new ArgumentNullException();

			// Both lists must be non-null; the item comparison itself is delegated.
			return list1.AreItemsEqual( list2 );
		}

		/// <summary>
		/// Удаление из списка ACL элементов, ссылающихся на отсутствующие камеры и группы камер.
		/// </summary>
		/// <remarks>
		/// Метод предполагается использовать после загрузки конфигурации системы
		/// и списка камер, чтобы удалить из списка ACL камер отсутствующие камеры.
		/// Не влияет ни на что, кроме этой структуры. Идентификаторы ролей не удаляются.
		/// </remarks>
		/// <param name="cameras">Список камер.</param>
		/// <param name="groups">Список групп.</param>
		public void DeleteDeadEntries( List<Camera> cameras, List<CameraGroup> groups )
		{
			// The index only advances when nothing was removed, because Remove shifts the later
			// items down.
			for( int i = 0; i < _accessControlList.Count; )
			{
				AccessControlEntry entry = _accessControlList[ i ];

				// Role IDs are always kept. cameras and groups are dereferenced without a null
				// check.
				if( !entry.ID.IsRoleId() && cameras.Search( entry.ID ) == null && groups.Search( entry.ID ) == null )
					_accessControlList.Remove( entry );
				else
					++i;
			}
		}
	}
}
