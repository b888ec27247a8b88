using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
	/// <summary>
	/// Конфигурация камеры (потока) системы. Наследуется от <see cref="GroupedObject"/>, что обеспечивает
	/// расширяемость и группируемость данного элемента.
	/// </summary>
	[Serializable]
	[ComVisible( true )]
	public class Camera : GroupedObject
	{
		// Чувствительность обнаружения движения, используемая по умолчанию.
		private const int DEFAULT_SENSITIVITY = 70;

		// Частота анализа, используемая по умолчанию (0 - определяется автоматически)
		private const int DEFAULT_SAMPLE_FREQUENCY = 0;

		// Минимальный габарит объекта, используемый по умолчанию, в процентах
		private const int DEFAULT_MIN_OBJECT_SIDE = 2;

		// Частота декодирования для модулей аналитики, которым нужна полная частота кадров.
		private const int DECODE_FREQ_FULL = 30;

		/// <summary>
		/// The automatic analysis rates are returned by GetAnalyzeFreq when MotionSampleFrequency
		/// is 0.
		/// </summary>
		private const int ANALYZE_FREQ_AUTO_COUNTER = 30;

		private const int ANALYZE_FREQ_AUTO_NNCOUNTER = 15;

		private const int ANALYZE_FREQ_AUTO_VA = 10;

		private const int ANALYZE_FREQ_AUTO_NO_VA = 5;

		private string _description = string.Empty;
		private string _address = string.Empty;
		private int _port = 80;
		private string _user = string.Empty;
		private string _password = string.Empty;
		private bool _isMotionBaseSource;
		private int _motionSensitivity = DEFAULT_SENSITIVITY;
		private int _motionSampleFrequency;
		private int _motionMinObjectWidth = DEFAULT_MIN_OBJECT_SIDE;
		private int _motionMinObjectHeight = DEFAULT_MIN_OBJECT_SIDE;
		private int _rtspPort = 554;
		private CameraSource _baseSource = new CameraSource();
		private CameraSource _secondSource;
		private string _externalAudioUrl = string.Empty;
		private CameraModuleCollection _modules = new CameraModuleCollection();
		private List<CameraMotionMask> _motionMasks = new List<CameraMotionMask>();
		private int _archiveMinStorageHours;
		private int _archiveMaxStorageHours;

		/// <summary>
		/// Значение, устанавливаемое в <see cref="MotionSampleFrequency"/> для автоматического выбора
		/// частоты анализа (см. <see cref="GetAnalyzeFreq"/>).
		/// </summary>
		public const int AutoMotionFrequencyValue = 0;

		/// <summary>
		/// Описание.
		/// </summary>
		public string Description
		{
			get { return _description; }
			// Strings are truncated to their storage limits on every assignment, including in the
			// copy constructor.
			set { _description = Kernel.CutString( value, 1024 ); }
		}

		/// <summary>
		/// IP адрес.
		/// </summary>
		public string Address
		{
			get { return _address; }
			set { _address = Kernel.CutString( value, 128 ); }
		}

		/// <summary>
		/// Порт для http протокола. Установка значения, превышающего 65535 или отрицательного,
		/// приведет к установлению значения 80.
		/// </summary>
		public int Port
		{
			get { return _port; }
			// An out-of-range port resets to 80 instead of throwing, so invalid input is accepted
			// silently.
			set { _port = value < 0 || value > 65535 ? 80 : value; }
		}

		/// <summary>
		/// Порт для rtsp протокола. Установка значения, превышающего 65535 или отрицательного,
		/// приведет к установлению значения 554.
		/// </summary>
		public int RtspPort
		{
			get { return _rtspPort; }
			// An out-of-range value resets to 554 instead of throwing.
			set { _rtspPort = value < 0 || value > 65535 ? 554 : value; }
		}

		/// <summary>
		/// Признак необходимости использования протокола UDP для передачи видеопотока RTSP. Если False - то используется TCP.
		/// </summary>
		public bool RtspUseUdp { get; set; }

		/// <summary>
		/// Используемый тип keep alive при работе RTSP по TCP.
		/// Актуально только при <see cref="RtspUseUdp"/> == False.
		/// </summary>
		public RtspKeepAliveType RtspKeepAliveType { get; set; }

		/// <summary>
		/// Login для доступа к камере.
		/// </summary>
		public string User
		{
			get { return _user; }
			set { _user = Kernel.CutString( value, 50 ); }
		}

		/// <summary>
		/// Пароль для доступа к камере.
		/// </summary>
		public string Password
		{
			get { return _password; }
			set { _password = Kernel.CutString( value, 50 ); }
		}

		/// <summary>
		/// В случае многоканального устройства номер камеры в нем.
		/// </summary>
		public int CameraNumber { get; set; }

		/// <summary>
		/// <para>
		/// Идентификатор типа камеры.
		/// </para>
		/// <para>
		/// <see cref="CameraModel.ID"/>
		/// </para>
		/// </summary>
		public Guid ModelID { get; set; }

		/// <summary>
		/// Идентификатор профиля настроек записи камеры.
		/// </summary>
		public Guid RecProfileID { get; set; }

		/// <summary>
		/// Возможность принимать аудио поток.
		/// </summary>
		public bool ReceiveAudio { get; set; }

		/// <summary>
		/// Тип получения аудио потока.
		/// </summary>
		public AudioReceiveType AudioReceiveType { get; set; }

		/// <summary>
		/// Возможность посылать аудио поток.
		/// </summary>
		public bool SendAudio { get; set; }

		/// <summary>
		/// Камера отключена.
		/// </summary>
		public bool Disabled { get; set; }

		/// <summary>
		/// Использовать аппаратный декодер Intel для декодирования видеопотока с камеры.
		/// </summary>
		public bool UseIntelDecoder { get; set; }

		/// <summary>
		/// Использовать DXVA декодер при отображении видеопотока в клиенте.
		/// </summary>
		public bool ClientUseDXVA { get; set; }

		/// <summary>
		/// <para>
		/// Основной источник видео с камеры.
		/// </para>
		/// <para>
		/// <see cref="CameraSource"/>
		/// </para>
		/// </summary>
		public CameraSource BaseSource
		{
			get { return _baseSource; }
			// Null is replaced with an empty source, so BaseSource never returns null, while
			// SecondSource can.
			set { _baseSource = value ?? new CameraSource(); }
		}

		/// <summary>
		/// Второй источник видео. Может быть нуллевой ссылкой.
		/// </summary>
		public CameraSource SecondSource
		{
			get { return _secondSource; }
			set { _secondSource = value; }
		}

		/// <summary>
		/// Адрес внешнего источника звука.
		/// </summary>
		public string ExternalAudioUrl
		{
			get { return _externalAudioUrl; }
			// Null becomes an empty string, so comparisons with == elsewhere never meet null.
			set { _externalAudioUrl = value ?? String.Empty; }
		}

		/// <summary>
		/// Признак того, что для обнаружения движения используется основной поток (при наличии дополнительного).
		/// </summary>
		public bool IsMotionBaseSource
		{
			get { return _isMotionBaseSource; }
			set { _isMotionBaseSource = value; }
		}

		/// <summary>
		/// Использовать DXVA декодер для обнаружения движения.
		/// </summary>
		public bool MotionUseDXVA { get; set; }

		/// <summary>
		/// Тип алгоритма обнаружения движения.
		/// </summary>
		public MotionDetectorType MotionType { get; set; }

		/// <summary>
		/// Чувствительность детектора движения для данной камеры.
		/// Возможные значения: 0 - 100
		/// </summary>
		public int MotionSensitivity
		{
			get { return _motionSensitivity; }
			// Values outside 0–100 fall back to 70; they are not clamped to the nearest bound.
			set { _motionSensitivity = value < 0 || value > 100 ? DEFAULT_SENSITIVITY : value; }
		}

		/// <summary>
		/// Частота анализа кадров для обнаружения движения.
		/// Возможные значения: 0 - 50. Значение 0 означает автоматический выбор частоты.
		/// </summary>
		public int MotionSampleFrequency
		{
			get { return _motionSampleFrequency; }
			// Values outside 0–50 fall back to 0, which means automatic frequency, not the nearest
			// bound.
			set { _motionSampleFrequency = value < 0 || value > 50 ? DEFAULT_SAMPLE_FREQUENCY : value; }
		}

		/// <summary>
		/// Минимальная ширина объекта, в процентах.
		/// Возможные значения: 0 - 90
		/// </summary>
		public int MotionMinObjectWidth
		{
			get { return _motionMinObjectWidth; }
			// Values outside 0–90 fall back to 2%, not to the nearest bound.
			set { _motionMinObjectWidth = value < 0 || value > 90 ? DEFAULT_MIN_OBJECT_SIDE : value; }
		}

		/// <summary>
		/// Минимальная высота объекта, в процентах.
		/// Возможные значения: 0 - 90
		/// </summary>
		public int MotionMinObjectHeight
		{
			get { return _motionMinObjectHeight; }
			set { _motionMinObjectHeight = value < 0 || value > 90 ? DEFAULT_MIN_OBJECT_SIDE : value; }
		}

		/// <summary>
		/// Установки индексирования движения.
		/// </summary>
		public MotionIndexType MotionIndexType { get; set; }

		/// <summary>
		/// Установленные маски движения.
		/// </summary>
		public List<CameraMotionMask> MotionMasks
		{
			get { return _motionMasks; }
			// Null is replaced with an empty list; OnDeserialized does the same for serialized
			// data.
			set { _motionMasks = value ?? new List<CameraMotionMask>(); }
		}

		/// <summary>
		/// Подключенные модули камеры.
		/// </summary>
		public CameraModuleCollection Modules
		{
			get { return _modules; }
			set { _modules = value ?? new CameraModuleCollection(); }
		}

		/// <summary>
		/// Минимальное время хранения видеоархива камеры, в часах. Отрицательные значения приводятся к 0.
		/// </summary>
		public int ArchiveMinStorageHours
		{
			get { return _archiveMinStorageHours; }
			// Negative values become 0. Nothing enforces min <= max between the two storage hour
			// settings.
			set { _archiveMinStorageHours = value.LimitToRange( 0, Int32.MaxValue ); }
		}

		/// <summary>
		/// Максимальное время хранения видеоархива камеры, в часах. Отрицательные значения приводятся к 0.
		/// </summary>
		public int ArchiveMaxStorageHours
		{
			get { return _archiveMaxStorageHours; }
			set { _archiveMaxStorageHours = value.LimitToRange( 0, Int32.MaxValue ); }
		}

		/// <summary>
		/// Использовать существующий в камере видеоархив.
		/// </summary>
		public bool UseBuiltInArchive { get; set; }

		/// <summary>
		/// Использовать порты ввода/вывода камеры.
		/// </summary>
		public bool UseIOPorts { get; set; }

		/// <summary>
		/// ID основного хоста
		/// </summary>
		public Guid MainHostID { get; set; }

		/// <summary>
		/// Идентификатор резервного хоста.
		/// </summary>
		public Guid ReserveHostID { get; set; }

		/// <summary>Поворот изображения.</summary>
		public ImageRotation ImageRotation { get; set; }

		/// <summary>
		/// Конструктор.
		/// </summary>
		public Camera()
		{
		}

		/// <summary>
		/// Конструктор копирования.
		/// </summary>
		/// <param name="camera">Камера.</param>
		protected Camera( Camera camera )
			: base( camera )
		{
			// Assigning through the setters repeats their validation and truncation on the copied
			// values.
			Description = camera.Description;
			Address = camera.Address;
			Port = camera.Port;
			RtspPort = camera.RtspPort;
			RtspUseUdp = camera.RtspUseUdp;
			RtspKeepAliveType = camera.RtspKeepAliveType;
			User = camera.User;
			Password = camera.Password;
			CameraNumber = camera.CameraNumber;
			ModelID = camera.ModelID;
			RecProfileID = camera.RecProfileID;
			ReceiveAudio = camera.ReceiveAudio;
			AudioReceiveType = camera.AudioReceiveType;
			SendAudio = camera.SendAudio;
			Disabled = camera.Disabled;
			UseIntelDecoder = camera.UseIntelDecoder;
			ClientUseDXVA = camera.ClientUseDXVA;
			ExternalAudioUrl = camera.ExternalAudioUrl;

			MotionType = camera.MotionType;
			IsMotionBaseSource = camera.IsMotionBaseSource;
			MotionSensitivity = camera.MotionSensitivity;
			MotionSampleFrequency = camera.MotionSampleFrequency;
			MotionMinObjectWidth = camera.MotionMinObjectWidth;
			MotionMinObjectHeight = camera.MotionMinObjectHeight;
			MotionIndexType = camera.MotionIndexType;
			MotionUseDXVA = camera.MotionUseDXVA;
			// Masks, sources and modules are cloned so that the copy shares no mutable state with
			// the original.
			MotionMasks = camera.MotionMasks.CloneAllItems();

			ArchiveMinStorageHours = camera.ArchiveMinStorageHours;
			ArchiveMaxStorageHours = camera.ArchiveMaxStorageHours;
			UseBuiltInArchive = camera.UseBuiltInArchive;

			UseIOPorts = camera.UseIOPorts;

			MainHostID = camera.MainHostID;
			ReserveHostID = camera.ReserveHostID;

			BaseSource = (CameraSource) camera.BaseSource.Clone();
			// SecondSource stays null when the original has none, since null is a valid state for
			// it.
			SecondSource = camera.SecondSource == null ? null : (CameraSource) camera.SecondSource.Clone();

			Modules = (CameraModuleCollection) camera.Modules.Clone();
			ImageRotation = camera.ImageRotation;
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

			Camera other = (Camera) obj;

			return Description == other.Description && Address == other.Address && Port == other.Port &&
				RtspPort == other.RtspPort && RtspUseUdp == other.RtspUseUdp &&
				RtspKeepAliveType == other.RtspKeepAliveType && User == other.User && Password == other.Password &&
				CameraNumber == other.CameraNumber && ModelID == other.ModelID && RecProfileID == other.RecProfileID &&
				ReceiveAudio == other.ReceiveAudio && AudioReceiveType == other.AudioReceiveType &&
				SendAudio == other.SendAudio && Disabled == other.Disabled && UseIntelDecoder == other.UseIntelDecoder &&
				ClientUseDXVA == other.ClientUseDXVA && ExternalAudioUrl == other.ExternalAudioUrl &&
				MotionType == other.MotionType && IsMotionBaseSource == other.IsMotionBaseSource &&
				MotionSensitivity == other.MotionSensitivity && MotionSampleFrequency == other.MotionSampleFrequency &&
				MotionMinObjectWidth == other.MotionMinObjectWidth && MotionMinObjectHeight == other.MotionMinObjectHeight &&
				MotionIndexType == other.MotionIndexType && MotionUseDXVA == other.MotionUseDXVA &&
				MotionMasks.AreItemsEqual( other.MotionMasks ) &&
				ArchiveMinStorageHours == other.ArchiveMinStorageHours &&
				ArchiveMaxStorageHours == other.ArchiveMaxStorageHours &&
				UseBuiltInArchive == other.UseBuiltInArchive && UseIOPorts == other.UseIOPorts && 
				MainHostID == other.MainHostID && ReserveHostID == other.ReserveHostID &&
				AreSourcesEqual( BaseSource, SecondSource, other.BaseSource, other.SecondSource ) &&
				Modules.Equals( other.Modules ) && ImageRotation == other.ImageRotation;
		}

		/// <summary>
		/// Получение хэш-кода объекта.
		/// </summary>
		/// <returns>Хэш-код объекта.</returns>
		public override int GetHashCode()
		{
			// The hash uses only ID, which stays consistent with Equals as long as equal cameras
			// share an ID.
			return ID.GetHashCode();
		}

		/// <summary>
		/// Клонирование объекта.
		/// </summary>
		/// <returns>Новый объект с идентичным содержимым.</returns>
		public override object Clone()
		{
			return new Camera( this );
		}

		/// <summary>
		/// <para>
		/// Сравнение камер по параметрам, необходимым для настройки приема видео с камеры.
		/// </para>
		/// <para>
		/// Если хотя бы одна из камер равна Null, возвращается false.
		/// </para>
		/// </summary>
		/// <param name="camera1">Камера.</param>
		/// <param name="camera2">Другая камера для сравнения.</param>
		/// <returns>True - параметры приема одинаковы. False - параметры приема отличаются.</returns>
		public static bool AreReceiveParamsEqual( Camera camera1, Camera camera2 )
		{
			if( camera1 == null || camera2 == null )
				return false;

			// Only the settings that affect receiving the stream are compared. Description,
			// motion, archive and module settings are ignored, so changing them does not count as
			// a receive change.
			return camera1.Address == camera2.Address
				&& camera1.Port == camera2.Port
				&& camera1.RtspPort == camera2.RtspPort
				&& camera1.RtspUseUdp == camera2.RtspUseUdp
				&& camera1.RtspKeepAliveType == camera2.RtspKeepAliveType
				&& camera1.User == camera2.User
				&& camera1.Password == camera2.Password
				&& camera1.CameraNumber == camera2.CameraNumber
				&& camera1.ModelID == camera2.ModelID
				&& camera1.ReceiveAudio == camera2.ReceiveAudio
				&& camera1.AudioReceiveType == camera2.AudioReceiveType
				&& camera1.SendAudio == camera2.SendAudio
				&& camera1.ExternalAudioUrl == camera2.ExternalAudioUrl
				&& AreSourcesEqual( camera1.BaseSource, camera1.SecondSource, camera2.BaseSource, camera2.SecondSource );
		}

		/// <summary>
		/// <para>
		/// Сравнение видеопотоков камер.
		/// </para>
		/// <para>
		/// Потоки считаются равными, если оба равны null или оба не равны null и эквивалентны по значению.
		/// </para> 
		/// </summary>
		/// <param name="baseSource1">Первый основной поток.</param>
		/// <param name="secondSource1">Первый вторичный поток.</param>
		/// <param name="baseSource2">Второй основной поток.</param>
		/// <param name="secondSource2">Второй вторичный поток.</param>
		/// <returns>
		/// True - основные и вторичные потоки попарно равны. False - в противном случае.
		/// </returns>
		public static bool AreSourcesEqual( CameraSource baseSource1, CameraSource secondSource1, CameraSource baseSource2, CameraSource secondSource2 )
		{
			// Two null sources compare equal, so a missing second stream on both cameras counts as
			// a match.
			bool baseSourceEquals = (baseSource1 == null && baseSource2 == null) ||
				(baseSource1 != null && baseSource2 != null && baseSource1.Equals(baseSource2));

			bool secondSourceEquals = (secondSource1 == null && secondSource2 == null) ||
				(secondSource1 != null && secondSource2 != null && secondSource1.Equals(secondSource2));

			return baseSourceEquals && secondSourceEquals;
		}

		/// <summary>
		/// Получить состояние флага записи прямоугольников движения.
		/// </summary>
		/// <returns>
		/// True - флаг <see cref="Mivolor.VMS.MotionIndexType.WriteRects"/> установлен.
		/// </returns>
		public bool GetMotionWriteRects()
		{
			return MotionIndexType.IsSet( MotionIndexType.WriteRects );
		}

		/// <summary>
		/// Получить состояние флага записи хэшей движения.
		/// </summary>
		/// <returns>
		/// True - флаг <see cref="Mivolor.VMS.MotionIndexType.WriteHashes"/> установлен.
		/// </returns>
		public bool GetMotionWriteHashes()
		{
			return MotionIndexType.IsSet( MotionIndexType.WriteHashes );
		}

		/// <summary>
		/// Определить, какой поток камеры лучше использовать.
		/// </summary>
		/// <param name="defaultFlag">Значение, возвращаемое, если сравнить потоки не удалось.</param>
		/// <returns>True - основной поток (или второй поток отсутствует). False - второй поток.</returns>
		public bool GetBestSourceFlag( bool defaultFlag )
		{
			if( SecondSource == null )
				return true;

			// The best stream is chosen by the larger sum of compression and resolution factors. A
			// zero on either side means the comparison cannot be made, so defaultFlag is returned.
			int baseSum = BaseSource.GetCompressionFactor() + BaseSource.GetResolutionFactor();
			int secondSum = SecondSource.GetCompressionFactor() + SecondSource.GetResolutionFactor();

			if( baseSum == 0 || secondSum == 0 )
				return defaultFlag;

			// On a tie the second stream is chosen.
			return baseSum > secondSum;
		}

		/// <summary>
		/// Получает экземпляр <see cref="CameraSource"/> в зависимости от запрошенного типа.
		/// </summary>
		/// <param name="baseSource">True - <see cref="BaseSource"/>, false - <see cref="SecondSource"/> или "Пустой" CameraSource, если SecondSource == null.</param>
		/// <returns>Полученный экземпляр CameraSource.</returns>
		public CameraSource GetSource( bool baseSource )
		{
			// A missing second stream yields a new empty CameraSource rather than null; changes to
			// it are not stored on the camera.
			return baseSource ? BaseSource : SecondSource ?? new CameraSource();
		}

		/// <summary>
		/// Получить частоту анализа кадров камеры.
		/// </summary>
		/// <returns>Частота анализа кадров в кадрах в секунду.</returns>
		public int GetAnalyzeFreq()
		{
			// A manual frequency always overrides the module-based automatic choice.
			if( MotionSampleFrequency != 0 )
				return MotionSampleFrequency;

			// The checks run in priority order, so a camera with several modules gets the rate of
			// the first match: Counter 30, NN or PPE counters 15, other server analytics 10,
			// otherwise 5.
			if( Modules.Contains( CounterCameraModule.ModuleID ) )
				return ANALYZE_FREQ_AUTO_COUNTER;

			if( Modules.Contains( NNCounterCameraModule.ModuleID ) )
				return ANALYZE_FREQ_AUTO_NNCOUNTER;

			if( Modules.Contains( PPECounterCameraModule.ModuleID ) )
				return ANALYZE_FREQ_AUTO_NNCOUNTER;

			if( Modules.ContainsServerVideoAnalytics( true ) )
				return ANALYZE_FREQ_AUTO_VA;

			return ANALYZE_FREQ_AUTO_NO_VA;
		}

		/// <summary>
		/// Получить частоту декодирования кадров для анализа.
		/// </summary>
		/// <returns>Частота декодирования кадров в кадрах в секунду.</returns>
		public int GetAnalyzeDecodeFreq()
		{
			// Any of these modules forces full 30 fps decoding, regardless of the motion analysis
			// rate.
			if( Modules.Contains( LPRCameraModule.ModuleID ) || Modules.Contains( FRCameraModule.ModuleID ) ||
				Modules.Contains( WNRCameraModule.ModuleID ) || Modules.Contains( CounterCameraModule.ModuleID ) ||
				Modules.Contains( FaceCameraModule.ModuleID ) || Modules.Contains( FireCameraModule.ModuleID ) ||
				Modules.Contains( SmokeCameraModule.ModuleID ) || Modules.Contains( QueueCameraModule.ModuleID ) ||
				Modules.Contains( TrackCameraModule.ModuleID ) || Modules.Contains( NNCameraModule.ModuleID ) ||
				Modules.Contains( NNCounterCameraModule.ModuleID ) || Modules.Contains( NNStaffControlCameraModule.ModuleID ) ||
				Modules.Contains( PPECameraModule.ModuleID ) || Modules.Contains( PPECounterCameraModule.ModuleID ) ||
				Modules.Contains( PPEDangerAreaCameraModule.ModuleID ) || Modules.Contains( PPEFireSmokeCameraModule.ModuleID ) ||
				Modules.Contains( PPEPackageCameraModule.ModuleID ) || Modules.Contains( PPEPeopleActionCameraModule.ModuleID ) ||
				Modules.Contains( PPEPhoneCameraModule.ModuleID ) || Modules.Contains( PPEStaffControlCameraModule.ModuleID ) ||
				Modules.Contains( PPEWeaponCameraModule.ModuleID ) || Modules.Contains( BarCodeCameraModule.ModuleID ) )
				return DECODE_FREQ_FULL;

			return GetAnalyzeFreq();
		}

		/// <summary>
		/// Получить необходимость декодирования потока для анализа в режиме реального времени.
		/// </summary>
		/// <returns>
		/// True - к камере подключен модуль нейросетевой аналитики, требующий декодирования в реальном времени.
		/// </returns>
		public bool GetAnalyzeRealtimeDecodeNeeded()
		{
			return Modules.Contains( NNCameraModule.ModuleID ) || Modules.Contains( NNCounterCameraModule.ModuleID ) ||
				Modules.Contains( NNStaffControlCameraModule.ModuleID ) || Modules.Contains( PPECameraModule.ModuleID ) ||
				Modules.Contains( PPECounterCameraModule.ModuleID ) || Modules.Contains( PPEDangerAreaCameraModule.ModuleID ) ||
				Modules.Contains( PPEFireSmokeCameraModule.ModuleID ) || Modules.Contains( PPEPackageCameraModule.ModuleID ) ||
				Modules.Contains( PPEPeopleActionCameraModule.ModuleID ) || Modules.Contains( PPEPhoneCameraModule.ModuleID ) ||
				Modules.Contains( PPEStaffControlCameraModule.ModuleID ) || Modules.Contains( PPEWeaponCameraModule.ModuleID );
		}

		/// <summary>
		/// Определить, нужно ли получать звук в одном RTSP потоке с видео.
		/// См. также <see cref="CameraModel.SupportsAudioWithVideoInOneStream"/>.
		/// </summary>
		/// <param name="model">Модель камеры.</param>
		/// <returns>True - звук получается вместе с видео в одном потоке. False - в противном случае.</returns>
		public bool IsAudioWithVideoInOneStream( CameraModel model )
		{
			// Audio shares the video stream only if audio is received, no external URL is set, and
			// the model supports it.
			if( ReceiveAudio && String.IsNullOrWhiteSpace( ExternalAudioUrl ) &&
				model != null && model.SupportsAudioWithVideoInOneStream() )
			{
				// WithVideo is honoured outright. Default depends on the model capability or on
				// the global flag, and any other receive type gives false.
				if( AudioReceiveType == AudioReceiveType.WithVideo )
					return true;

				if( AudioReceiveType == AudioReceiveType.Default )
				{
					if( model.SupportsCapability( CameraModelCapabilities.RtspAudioWithVideoInOneStreamByDefault ) )
						return true;

					if( GlobalAppFlags.RtspAudioWithVideoByDefault )
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Метод, автоматически вызываемый при десериализации объекта.
		/// Используется для корректной десериализации старых версий, где списки могли содержать нулевые ссылки.
		/// </summary>
		[OnDeserialized]
		// ReSharper disable once UnusedParameter.Local
		private void OnDeserialized( StreamingContext context )
		{
			// Only the mask list is repaired here; other collections are not checked after
			// deserialization.
			if( _motionMasks == null )
				_motionMasks = new List<CameraMotionMask>();
		}
	}
}
