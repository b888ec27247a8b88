#region Using Directives

using System;

#endregion

namespace Mivolor.VMS
{
	// Параметры подключения к устройству
	public class ConnectionParams : ICloneable
	{
		#region Private Fields

		private string _address = string.Empty;
		private int _httpPort = 80;
		private int _rtspPort = 554;
		private int _cameraNumber;
		private string _userName = string.Empty;
		private string _password = string.Empty;
		private string _urlParams = string.Empty;

		#endregion

		#region Public Properties

		// Адрес видеоустройства
		public string Address
		{
			get { return _address; }
			set { _address = (value ?? string.Empty); }
		}

		// Порт видеоустройства для протокола HTTP
		public int HttpPort
		{
            get { return _httpPort; }
            // Ports outside 1..65535 fall back to 80 rather than throwing.
            set { _httpPort = ((value < 1) || ((value > 65535)) ? 80 : value); }
        }

		// Порт видеоустройства для протокола RTSP
		public int RtspPort
		{
			get { return _rtspPort; }
			// Ports outside 1..65535 fall back to 554, the usual RTSP port.
			set { _rtspPort = ((value < 1) || ((value > 65535)) ? 554 : value); }
		}

		// Использовать UDP при работе с RTSP
		public bool RtspUseUdp { get; set; }

		// Номер камеры на видеоустройстве
		public int CameraNumber
		{
			get { return _cameraNumber; }
			// Negative numbers are clamped to 0; 0 means no camera number, as IsCameraNumberSet
			// shows.
			set { _cameraNumber = (value < 0) ? 0 : value; }
		}

		// Имя пользователя
		public string Username
		{
			get { return _userName; }
			set { _userName = (value ?? string.Empty); }
		}

		// Пароль
		public string Password
		{
			get { return _password; }
			set { _password = (value ?? string.Empty); }
		}
        
        // Модель видеоустройства
        public CameraModel Model { get; set; }
        
		// Параметры URL для включения
        public string UrlParams
        {
            get { return _urlParams; }
            set { _urlParams = (value ?? string.Empty); }
        }

		// Наличие имени пользователя
		public bool IsAuthorizationSet
		{
			// A username of only spaces counts as not set.
			get { return _userName.Trim() != string.Empty; }
		}

		// Наличие корректного номера камеры
		public bool IsCameraNumberSet
		{
			get { return _cameraNumber > 0; }
		}

		// Наличие корректного параметра URL
		public bool AreUrlParamsSet
		{
			// Unlike the username, whitespace-only params count as set.
			get { return _urlParams != string.Empty; }
		}
		#endregion

		#region Constructor

		// Конструктор по умолчанию
		public ConnectionParams()
		{
		}

		// Конструктор
		// urlParams - параметры URL для принудительного включения
		public ConnectionParams(Camera camera, CameraModel model, string urlParams = "")
		{
			// Проверка
			if (camera == null || model == null)
				throw new ArgumentNullException();

			// Ключение значений
			Address = camera.Address;
			// Assigned through the property setters, so out-of-range camera values are normalized
			// the same way as elsewhere.
			HttpPort = camera.Port;
			RtspPort = camera.RtspPort;
			RtspUseUdp = camera.RtspUseUdp;
			CameraNumber = camera.CameraNumber;
			Username = camera.User;
			Password = camera.Password;
			Model = model;
			UrlParams = urlParams;
		}

		#endregion

        #region ICloneable Members

        // Клонирование объекта
        public virtual object Clone()
		{
			// Shallow copy: Model is shared by reference; strings are immutable, so sharing them
			// is harmless.
			return new ConnectionParams()
			{
				Address = Address,
				HttpPort = HttpPort,
				RtspPort = RtspPort,
				RtspUseUdp = RtspUseUdp,
				CameraNumber = CameraNumber,
				Username = Username,
				Password = Password,
				Model = Model,
				UrlParams = UrlParams
			};
		}

		#endregion
	}
}
