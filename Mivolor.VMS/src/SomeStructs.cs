/*
 * Defines three serializable data holders: Active Directory object data, Active Directory search
 * parameters, and encoded image bytes with a timestamp. Every string setter turns null into an
 * empty string and the image setter turns null into an empty array, so readers never get null.
 * Each copy constructor rejects null and copies through those setters, and Clone just calls it.
 * Only ImageInfo holds an array, copies it on cloning, and can decode its bytes into a Bitmap.
 */
#region Using Directives

using System;
using System.Drawing;
using System.IO;

#endregion

namespace Mivolor.VMS
{
	// Класс с информацией об объекте Active Directory
	[Serializable]
	public class ActiveDirectoryObjectInfo : ICloneable
	{
		#region Private Fields

		/// <summary>
		/// Starting at empty means a default-constructed object already meets the non-null rule
		/// that the setters keep.
		/// </summary>
		private string _samAccountName = string.Empty;
		private string _name = string.Empty;
		private string _description = string.Empty;
		private string _objectSid = string.Empty;
		private string _domainName = string.Empty;

		#endregion

		#region Public Properties

		// SAM-имя объекта
		public string SAMAccountName
		{
			get { return _samAccountName; }
			set { _samAccountName = value ?? string.Empty; }
		}

		// Имя объекта
		public string Name
		{
			get { return _name; }
			set { _name = value ?? string.Empty; }
		}

		// Описание объекта
		public string Description
		{
			get { return _description; }
			set { _description = value ?? string.Empty; }
		}

		// SID объекта
		public string ObjectSid
		{
			get { return _objectSid; }
			set { _objectSid = value ?? string.Empty; }
		}

		// Имя домена
		public string DomainName
		{
			get { return _domainName; }
			set { _domainName = value ?? string.Empty; }
		}
		#endregion

		#region Construction

		// Конструктор по умолчанию
		public ActiveDirectoryObjectInfo()
		{
		}

		// Конструктор копирования
		public ActiveDirectoryObjectInfo(ActiveDirectoryObjectInfo info)
		{
			// Проверка
			if (info == null)
				throw new ArgumentNullException();
			// Strings are immutable, so the copy and the source share nothing that can change.
			SAMAccountName = info.SAMAccountName;
			Name = info.Name;
			Description = info.Description;
			ObjectSid = info.ObjectSid;
			DomainName = info.DomainName;
		}

		#endregion

		#region ICloneable Members

		// Клонирование объекта
		public object Clone()
		{
			return new ActiveDirectoryObjectInfo(this);
		}

		#endregion
	}

	// Класс с параметрами поиска объектов Active Directory
	[Serializable]
	public class ActiveDirectorySearchParams : ICloneable
	{
		#region Private Fields
		private string _user = string.Empty;
		private string _passwordEncoded = string.Empty;
		private string _nameFilter = string.Empty;
		private string _descriptionFilter = string.Empty;
		#endregion

		#region Public Properties

		// Пользователь
		public string User 
		{ 
			get { return _user; } 
			set { _user = value ?? string.Empty; } 
		}

		// Пароль пользователя, закодированный функцией Protect() класса Misc
		public string PasswordEncoded
		{
			get { return _passwordEncoded; }
			set { _passwordEncoded = value ?? string.Empty; }
		}

		// Фильтр по имени
		public string NameFilter
		{
			get { return _nameFilter; }
			set { _nameFilter = value ?? string.Empty; }
		}

		// Фильтр по описанию
		public string DescriptionFilter
		{
			get { return _descriptionFilter; }
			set { _descriptionFilter = value ?? string.Empty; }
		}
		#endregion

		#region Construction

		// Конструктор по умолчанию
		public ActiveDirectorySearchParams()
		{
		}

		// Конструктор копирования
		public ActiveDirectorySearchParams(ActiveDirectorySearchParams searchParams)
		{
			// Проверка
			if (searchParams == null)
				throw new ArgumentNullException();
			// PasswordEncoded is copied exactly as stored; nothing is decoded or re-encoded here.
			User = searchParams.User;
			PasswordEncoded = searchParams.PasswordEncoded;
			NameFilter = searchParams.NameFilter;
			DescriptionFilter = searchParams.DescriptionFilter;
		}

		#endregion

		#region ICloneable Members

		// Клонирование объекта
        public virtual object Clone()
        {
            return new ActiveDirectorySearchParams(this);
        }
		#endregion
	}

	// Класс с информацией об изображении
	[Serializable]
	public class ImageInfo : ICloneable
	{
		#region Private Fields

		/// <summary>
		/// Starts as an empty array, so Data is non-null even before any assignment.
		/// </summary>
		private byte[] _data = new byte[0];

		#endregion

		#region Public Properties

		// Данные изображения
		public byte[] Data 
		{ 
			get { return _data; } 
			set { _data = (value ?? new byte[0]); } 
		}

		// Время, ассоциированное с изображением
		public DateTime Time { get; set; }

		#endregion

		#region Construction

		// Конструктор по умолчанию
		public ImageInfo()
		{
		}

		// Конструктор
		public ImageInfo(byte[] data, DateTime time)
		{
			// The array is stored by reference. Later changes the caller makes to that array show
			// through Data; the copy constructor gives an independent buffer.
			Data = data;
			Time = time;
		}

		// Конструктор копирования
		public ImageInfo(ImageInfo imageInfo)
		{
			// Проверка
			if (imageInfo == null)
				throw new ArgumentNullException();
			// A new array of the same length receives every byte, so the clone and the source
			// never share image bytes; an empty source gives an empty copy.
			Data = new byte[imageInfo.Data.Length];
			Array.Copy(imageInfo.Data, Data, Data.Length);
			Time = imageInfo.Time;
		}

		#endregion

		#region Object Members

		// Получение клона
		public object Clone()
		{
			return new ImageInfo(this);
		}

		// Проверка на равенство
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj)) return true;
			if (obj == null || GetType() != obj.GetType()) return false;
			ImageInfo imageInfo = (ImageInfo)obj;
			return Equals(Data, imageInfo.Data) && Time == imageInfo.Time;
		}

		// Получение хэш-кода
		public override int GetHashCode()
		{
			return Data.GetHashCode();
		}

		// Преобразование изображения в формат Bitmap
		public Bitmap ToBitmap()
		{
			// The MemoryStream wraps Data without copying it. Image.FromStream throws
			// ArgumentException when Data is not a recognised image format, including when it is
			// empty.
			using (MemoryStream stream = new MemoryStream(Data))
			{
				using (Image image = Image.FromStream(stream))
				{
					// GDI+ needs the source stream to stay open as long as an Image created from
					// it lives. Copying into a new Bitmap lets the Image and the stream both be
					// disposed when the using blocks end. The caller owns the returned Bitmap and
					// must dispose it.
					return new Bitmap(image);
				}
			}
		}
		#endregion
	}
}
