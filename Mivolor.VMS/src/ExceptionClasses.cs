namespace Mivolor.VMS
{
	using System;
	using Mivolor.VMS.Properties;

	/// <summary>
	/// Обьект, который реализует провайдер ресурсов системы не поддерживает запрошенные данные.
	/// Это может возникать при вызове неинтерфейсных методов провайдера или при доступе
	/// к расширенным данным обьекта.
	/// </summary>
	[Serializable]
	public class InvalidProviderException : Exception
	{
		/// <summary>
		/// Создает обьект класса <see cref="InvalidProviderException"/>.
		/// </summary>
		public InvalidProviderException() : base( Resources.InvalidProviderException_Default ) { }

		/// <summary>
		/// Создает обьект класса <see cref="InvalidProviderException"/> посредством установки сообщения.
		/// </summary>
		/// <param name="message">Сообщение с описанием причины ошибки.</param>
		public InvalidProviderException( string message ) : base( message ) { }

		/// <summary>
		/// Создает обьект класса <see cref="InvalidProviderException"/> посредством установки сообщения.
		/// Кроме этого добавляется внутреннее исключение, из-за которого было вызвано настоящее.
		/// </summary>
		/// <param name="message">Сообщение с описанием причины ошибки.</param>
		/// <param name="innerException">Внутреннее исключение.</param>
		public InvalidProviderException( string message, Exception innerException ) : base( message, innerException ) { }

		/// <summary>
		/// Сериализация обьекта.
		/// </summary>
		/// <param name="info">Количество информации, заданное для упаковки и распаковки реализуемого обьекта.</param>
		/// <param name="context">Информация о контексте сериализации данного обьекта.</param>
		protected InvalidProviderException( System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context ) : base( info, context ) { }
	}

	/// <summary>
	/// <para>
	/// Исключение, которое вызывают обьекты-провайдеры при выполнении запроса. Исключение возникает
	/// при невозможности обработки запроса, вследствие, например, в обращении к не существующему обьекту.
	/// </para>
	/// <para>
	/// Исключение не возникает при ошибках доступа к данным. Например, при невозможности связи с системным
	/// сервером или базой данных.
	/// </para>
	/// </summary>
	[Serializable]
	public class DataOperationException : Exception
	{
		/// <summary>
		/// Создает обьект класса <see cref="DataOperationException"/>.
		/// </summary>
		public DataOperationException() : base( Resources.DataOperationException_Default ) { }

		/// <summary>
		/// Создает обьект класса <see cref="DataOperationException"/> посредством установки сообщения.
		/// </summary>
		/// <param name="message">Сообщение с описанием причины ошибки.</param>
		public DataOperationException( string message ) : base( message ) { }

		/// <summary>
		/// Создает обьект класса <see cref="DataOperationException"/> посредством установки сообщения.
		/// Кроме этого добавляется внутреннее исключение, из-за которого было вызвано настоящее.
		/// </summary>
		/// <param name="message">Сообщение с описанием причины ошибки.</param>
		/// <param name="innerException">Внутреннее исключение.</param>
		public DataOperationException( string message, Exception innerException ) : base( message, innerException ) { }

		/// <summary>
		/// Сериализация обьекта.
		/// </summary>
		/// <param name="info">Количество информации, заданное для упаковки и распаковки реализуемого обьекта.</param>
		/// <param name="context">Информация о контексте сериализации данного обьекта.</param>
		protected DataOperationException( System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context ) : base( info, context ) { }
	}

	/// <summary>
	/// <para>
	/// Эта ошибка возникает при проблемах с группой пользователей:
	/// - при отсутствии группы по заданному идентификатору;
	/// - при отсутствии родительской группы для указанной;
	/// - при обнаружении зацикливания в структуре групп.
	/// </para>
	/// <para>
	/// Такая ситуация может возникнуть, например, при рассчете фактических прав доступа группы:
	/// в случае отстутствия в системе группы с указанным ID или наличии циклической ссылки
	/// в структуре групп возникнет исключение. Можно отловить его и верно обработать.
	/// </para>
	/// </summary>
	[Serializable]
	public class GroupSearchException : Exception
	{
		/// <summary>
		/// Создает обьект класса <see cref="GroupSearchException"/>.
		/// </summary>
		public GroupSearchException() : base( Resources.GroupSearchException_Default ) { }

		/// <summary>
		/// Создает обьект класса <see cref="GroupSearchException"/> посредством установки сообщения.
		/// </summary>
		/// <param name="message">Сообщение с описанием причины ошибки.</param>
		public GroupSearchException( string message ) : base( message ) { }

		/// <summary>
		/// Создает обьект класса <see cref="GroupSearchException"/> посредством установки сообщения.
		/// Кроме этого добавляется внутреннее исключение, из-за которого было вызвано настоящее.
		/// </summary>
		/// <param name="message">Сообщение с описанием причины ошибки.</param>
		/// <param name="innerException">Внутреннее исключение.</param>
		public GroupSearchException( string message, Exception innerException ) : base( message, innerException ) { }

		/// <summary>
		/// Сериализация обьекта.
		/// </summary>
		/// <param name="info">Количество информации, заданное для упаковки и распаковки реализуемого обьекта.</param>
		/// <param name="context">Информация о контексте сериализации данного обьекта.</param>
		protected GroupSearchException( System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context ) : base( info, context ) { }
	}
}
