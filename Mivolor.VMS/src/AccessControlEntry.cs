using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Элемент списка ACL.
	/// </summary>
	[Serializable]
	public sealed class AccessControlEntry : BaseObject
	{

		/// <summary>
		/// Права доступа.
		/// </summary>
		public AccessPermissions Permissions { get; set; }

		/// <summary>
		/// Конструктор.
		/// </summary>
		public AccessControlEntry()
		{
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="id">
		/// Идентификатор. Используйте <see cref="SecurityRoleExtension.ToId"/>, чтобы получить идентификатор
		/// роли системы безопасноcти.
		/// </param>
		/// <param name="permissions">Право доступа.</param>
		public AccessControlEntry( Guid id, AccessPermissions permissions )
		{
			// The role IDs used here come from SecurityRoleExtension.ToId, so one entry type
			// covers both roles and cameras.
			ID = id;
			Permissions = permissions;
		}

		private AccessControlEntry( AccessControlEntry descriptor ) : base( descriptor )
		{
			// The base copy constructor is relied on to copy ID; only Permissions is copied here.
			Permissions = descriptor.Permissions;
		}

		/// <summary>
		/// Проверка на эквивалентность.
		/// </summary>
		/// <param name="obj">Сравниваемый объект.</param>
		/// <returns>True - объекты эквиваленты. False - объекты не эквивиалентны.</returns>
		public override bool Equals( object obj )
		{
			// The base check is relied on to reject null and different types before the cast
			// below.
			if( !base.Equals( obj ) )
				return false;

			AccessControlEntry other = (AccessControlEntry) obj;

			return Permissions == other.Permissions;
		}

		/// <summary>
		/// Получение хэш-кода объекта.
		/// </summary>
		/// <returns>Хэш-код объекта.</returns>
		public override int GetHashCode()
		{
			// The hash uses only ID, so entries for the same ID with different permissions collide
			// but are still not equal.
			return ID.GetHashCode();
		}

		/// <summary>
		/// Клонирование объекта.
		/// </summary>
		/// <returns>Новый объект с идентичным содержимым.</returns>
		public override object Clone()
		{
			return new AccessControlEntry( this );
		}

		/// <summary>
		/// Проверка указанных полей доступа.
		/// </summary>
		/// <param name="permissions">Проверяемые права доступа.</param>
		/// <returns>
		/// True - указанные поля доступа разрешены. False - указанные поля доступа запрещены. 
		/// Если значение является комбинированным и какоето указанное поле запрещено, <b>возвращается значение
		/// False</b>.
		/// </returns>
		public bool HasPermissions( AccessPermissions permissions )
		{
			// Every requested flag must be present. For example, asking for LifeView and
			// ArchiveView together fails if only LifeView is set. Asking for no flags (zero)
			// always returns true.
			return ( Permissions & permissions ) == permissions;
		}
	}
}
