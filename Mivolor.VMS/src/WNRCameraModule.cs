namespace Mivolor.VMS {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using Mivolor.VMS.Properties;

    /// <summary>
    /// Логический модуль, выполняющий распознавание номеров
    /// </summary>
    [Serializable]
    public class WNRCameraModule : CameraModule {
        /// <summary>
        /// Уникальный хэш модуля
        /// </summary>
        public static readonly Guid ModuleID = new Guid( "{457C6AB3-6E6A-466E-B4AE-5FC321630B92}" );

        /// <summary>
        /// Уникальный хэш модуля
        /// </summary>
        public override Guid ID => ModuleID;

        /// <summary>
        /// Имя модуля
        /// </summary>
        public static string ModuleName => Resources.WNR_ModuleName;

        /// <summary>
        /// Имя файла процесса
        /// </summary>
        public static string ProcessName = "WNRModule";

        /// <summary>
        /// Значение свойства <see cref="IsServerAnalytics"/>
        /// </summary>
        public override bool IsServerAnalytics => true;
        
        /// <summary>
        /// Значение свойства <see cref="IsIndexable"/>
        /// </summary>
        public override bool IsIndexable => true;

        /// <summary>
        /// Размер очереди кадров для передачи в процесс обработки
        /// </summary>
        public int FrameQueueSize {
            get { return _frameQueueSize; }
            // The queue size is clamped to 1..99, so at least one frame is always queued.
            set { _frameQueueSize = VariousExtensions.LimitToRange( value, 1, 99 ); }
        }

        /// <summary>
        /// Значение свойства <see cref="FrameQueueSize"/>
        /// </summary>
        private int _frameQueueSize = 5;

        /// <summary>
        /// Максимальное количество кадров для обработки
        /// </summary>
        [Obsolete]
        public int MaxDecisionFrames {
            get { return _maxDecisionFrames; }
            set { _maxDecisionFrames = VariousExtensions.LimitToRange( value, 1, 999 ); }
        }

        /// <summary>
        /// Значение свойства <see cref="MaxDecisionFrames"/>
        /// </summary>
        private int _maxDecisionFrames = 30;

        /// <summary>
        /// Таймаут вывода результата
        /// </summary>
        public int DecisionTimeoutMs {
            get { return _decisionTimeoutMs; }
            // The timeout is clamped to 1..10000 ms, so it can never be zero.
            set { _decisionTimeoutMs = VariousExtensions.LimitToRange( value, 1, 10000 ); }

        }
        /// <summary>
        /// Значение свойства <see cref="DecisionTimeoutMs"/>
        /// </summary>
        private int _decisionTimeoutMs = 1500;

        /// <summary>
        /// Таймаут движение
        /// </summary>
        [Obsolete]
        public int MotionTimeoutSec {
            get { return _motionTimeoutSec; }
            set {
                _motionTimeoutSec = VariousExtensions.LimitToRange( value, 1, 600 ); }

        }
        /// <summary>
        /// Значение свойства <see cref="MotionTimeoutSec"/>
        /// </summary>
        private int _motionTimeoutSec = 10;

        /// <summary>
        /// Таймаут хранения предыдущего результата распознования, для объектов машин
        /// </summary>
        [Obsolete]
        public int DecisionKeepTimeoutMs {
            get { return _decisionKeepTimeoutMs; }
            set {
                // The range starts at 0, unlike the other timeouts, so keeping the previous result
                // can be set to zero.
                _decisionKeepTimeoutMs = VariousExtensions.LimitToRange( value, 0, 120000 );
            }
        }
        /// <summary>
        /// Значение свойства <see cref="DecisionKeepTimeoutMs"/>
        /// </summary>
        private int _decisionKeepTimeoutMs = 500;

        /// <summary>
        /// Минимальное количество кадров для обработки
        /// </summary>
        public int MinDecisionFrames {
            get { return _minDecisionFrames; }
            // The minimum frame count is clamped to 1..99, so at least one frame is always
            // required.
            set { _minDecisionFrames = VariousExtensions.LimitToRange( value, 1, 99 ); }
        }
        /// <summary>
        /// Значение свойства <see cref="MinDecisionFrames"/>
        /// </summary>
        private int _minDecisionFrames = 2;

        /// <summary>
        /// Количество нераспознанных символов
        /// </summary>
        public int MaxAllowedUnrecognizedChars {
            get { return _maxAllowedUnrecognizedChars; }
            set {
                // The range is 0..10; 0 means every character must be recognized.
                _maxAllowedUnrecognizedChars = VariousExtensions.LimitToRange( value, 0 , 10 );
            }
        }
        /// <summary>
        /// Значение свойства <see cref="MaxAllowedUnrecognizedChars"/>
        /// </summary>
        private int _maxAllowedUnrecognizedChars = 1;

        /// <summary>
        /// Значение свойства <see cref="BlockDirectionLeft"/>
        /// </summary>
        private bool _blockDirectionLeft;

        /// <summary>
        /// True, запрещено распознование когда движение влево
        /// </summary>
        [Obsolete]
        public bool BlockDirectionLeft {
            get {
                return _blockDirectionLeft;
            }
            set { _blockDirectionLeft = value; }
        }

        /// <summary>
        /// Значение свойства <see cref="BlockDirectionRight"/>
        /// </summary>
        private bool _blockDirectionRight;

        /// <summary>
        /// True, запрещено распознование когда движение вправо
        /// </summary>
        [Obsolete]
        public bool BlockDirectionRight {
            get {
                return _blockDirectionRight;
            }
            set { _blockDirectionRight = value; }
        }

        /// <summary>
        /// Значение свойства <see cref="BlockDirectionUndefined"/>
        /// </summary>
        private bool _blockDirectionUndefined;

        /// <summary>
        /// True, запрещено распознование когда движение не определено
        /// </summary>
        [Obsolete]
        public bool BlockDirectionUndefined {
            get {
                return _blockDirectionUndefined;
            }
            set { _blockDirectionUndefined = value; }
        }

        /// <summary>
        /// Значение свойства <see cref="ProcessArea"/>
        /// </summary>
        private RectangleF _processArea = new RectangleF( 5, 5, 90, 90 );

        /// <summary>
        /// Область распознования
        /// </summary>
        public RectangleF ProcessArea {
            get { return _processArea; }
            set { _processArea = value; }
        }

        /// <summary>
        /// Значение свойства <see cref="Sensitivity"/>
        /// </summary>
        private float _sensitivity = 50;
        
        /// <summary>
        /// Чувствительность
        /// </summary>
        public float Sensitivity {
            get { return _sensitivity; }
            set { _sensitivity = VariousExtensions.LimitToRange( value, 1, 100 ); }
        }

        /// <summary>
        /// Значение свойства <see cref="Scale"/>
        /// </summary>
        private int _scale = 2;

        /// <summary>
        /// Множитель увеличения разрешения
        /// </summary>
        public int Scale {
            get { return _scale; }
            // The resolution multiplier is clamped to 1..10; 1 leaves the resolution unchanged.
            set { _scale = VariousExtensions.LimitToRange( value, 1, 10 ); }
        }

        /// <summary>
        /// Направление движения на въезд
        /// </summary>
        public WNRMovementDirection EntranceDirection { get; set; }

        /// <summary>
        /// Максимальный размер изображений
        /// </summary>
        public System.Drawing.Size MaxImageSize { get; set; }

        /// <summary>
        /// Параметры для класса провайдера LPR
        /// </summary>
        public string ExternalModuleParams {
            get { return _externalModuleParams; }
            set {
                // The value is never null: null becomes an empty string.
                _externalModuleParams = ( value == null ) ? string.Empty : value;
            }
        }
        /// <summary>
        /// Значение свойства <see cref="ExternalModuleParams"/>
        /// </summary>
        private string _externalModuleParams = string.Empty;

        /// <summary>
        /// True, если модуль распознавания проезда через маркер
        /// </summary>
        public bool IsMarkerEnabled => this.MarkerArea != RectangleF.Empty && this.MarkerJpegDatas.Count > 0;

        /// <summary>
        /// Значение свойства <see cref="MarkerArea"/>
        /// </summary>
        private RectangleF _markerArea = (RectangleF)System.Drawing.Rectangle.Empty;

        /// <summary>
        /// Область распознования
        /// </summary>
        public RectangleF MarkerArea {
            get { return _markerArea; }
            set { _markerArea = value; }
        }

        /// <summary>
        /// Значение свойства <see cref="MarkerSensitivity"/>
        /// </summary>
        private float _markerSensitivity = 50;

        /// <summary>
        /// Чувствительность
        /// </summary>
        public float MarkerSensitivity {
            get { return _markerSensitivity; }
            set { _markerSensitivity = VariousExtensions.LimitToRange( value, 1, 100 ); }
        }

        /// <summary>
        /// Тип группы камер
        /// </summary>
        public WNRCameraType GroupCameraType { get; set; }

        /// <summary>
        /// Порядковый индекс камеры в группе
        /// </summary>
        public int GroupIndex {
            get { return _groupIndex; }
            // The group index is clamped to 0..10.
            set { _groupIndex = VariousExtensions.LimitToRange( value, 0, 10 ); }
        }
        /// <summary>
        /// Значение свойства <see cref="GroupIndex"/>
        /// </summary>
        private int _groupIndex;

        /// <summary>
        /// Длина поезда, максимальная дистанция между легковыми машинами определяющиеся как одна машина
        /// </summary>
        public float TrainLengthCm {
            get { return _trainLengthCm; }
            set {
                // The value is clamped to 0..100000 cm, which is up to 1 km; 0 is the default.
                _trainLengthCm = VariousExtensions.LimitToRange( value, 0, 100000 );
            }
        }
        /// <summary>
        /// Значение свойства <see cref="TrainLengthCm"/>
        /// </summary>
        private float _trainLengthCm;

        /// <summary>
        /// Значение свойства <see cref="MarkerJpegDatas"/>
        /// </summary>
        private List<byte[]> _markerJpegDatas = new List<byte[]>();

        /// <summary>
        /// Перечень байтовых массивов изображений маркеров в jpg-формате
        /// </summary>
        public List<byte[]> MarkerJpegDatas {
            get { return _markerJpegDatas; }
            set {
                // The list is never null: null becomes an empty list.
                _markerJpegDatas = ( value != null ) ? value : new List<byte[]>();
            }
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public WNRCameraModule() {
            // Only newly created modules turn AutoAlarm on. The copy constructor takes the value
            // through the base constructor.
            this.AutoAlarm = true;
        }

        /// <summary>
        /// Конструктор образца для копирования
        /// </summary>
        /// <param name="module">Образец для копирования</param>
        public WNRCameraModule( WNRCameraModule module ) : base( module ) {
            this.FrameQueueSize = module.FrameQueueSize;
            this.MaxDecisionFrames = module.MaxDecisionFrames;
            this.DecisionTimeoutMs = module.DecisionTimeoutMs;
            this.MotionTimeoutSec = module.MotionTimeoutSec;
            this.DecisionKeepTimeoutMs = module.DecisionKeepTimeoutMs;
            this.MinDecisionFrames = module.MinDecisionFrames;
            this.MaxAllowedUnrecognizedChars = module.MaxAllowedUnrecognizedChars;
            this.BlockDirectionLeft = module.BlockDirectionLeft;
            this.BlockDirectionRight = module.BlockDirectionRight;
            this.BlockDirectionUndefined = module.BlockDirectionUndefined;
            this.EntranceDirection = module.EntranceDirection;
            this.ProcessArea = module.ProcessArea;
            this.Sensitivity = module.Sensitivity;
            this.Scale = module.Scale;
            this.MaxImageSize = module.MaxImageSize;
            this.ExternalModuleParams = module.ExternalModuleParams;
            this.MarkerArea = module.MarkerArea;
            this.MarkerSensitivity = module.MarkerSensitivity;
            this.GroupIndex = module.GroupIndex;
            this.GroupCameraType = module.GroupCameraType;
            this.TrainLengthCm = module.TrainLengthCm;

            // Each marker image is copied byte by byte, so the two modules never share arrays. A
            // null entry in the source would throw at jpeg.Length.
            foreach( var jpeg in module.MarkerJpegDatas ) {
                var array = new byte[jpeg.Length];
                Array.Copy( jpeg, array, array.Length );
                this.MarkerJpegDatas.Add( array );
            }
        }

        /// <summary>
        /// Получения копии объекта
        /// </summary>
        /// <returns>Копия</returns>
        public override object Clone() => new WNRCameraModule( this );

        /// <summary>
        /// True, если объекты эквиваленты
        /// </summary>
        /// <param name="obj">Сравниваемый объект</param>
        /// <returns>True, если объекты эквиваленты</returns>
        public override bool Equals( object obj ) {
            var cameraModule = obj as WNRCameraModule;
            // Marker images are compared in order and by content. The count check is needed
            // because Zip stops at the shorter list, so without it a longer list with a matching
            // prefix would pass.
            return cameraModule != null
                 && base.Equals( cameraModule )
                 && FrameQueueSize == cameraModule.FrameQueueSize
                 && MaxDecisionFrames == cameraModule.MaxDecisionFrames
                 && DecisionTimeoutMs == cameraModule.DecisionTimeoutMs
                 && MotionTimeoutSec == cameraModule.MotionTimeoutSec
                 && DecisionKeepTimeoutMs == cameraModule.DecisionKeepTimeoutMs
                 && MinDecisionFrames == cameraModule.MinDecisionFrames
                 && MaxAllowedUnrecognizedChars == cameraModule.MaxAllowedUnrecognizedChars
                 && BlockDirectionLeft == cameraModule.BlockDirectionLeft
                 && BlockDirectionRight == cameraModule.BlockDirectionRight
                 && BlockDirectionUndefined == cameraModule.BlockDirectionUndefined
                 && EntranceDirection == cameraModule.EntranceDirection
                 && ProcessArea == cameraModule.ProcessArea
                 && Sensitivity == cameraModule.Sensitivity
                 && Scale == cameraModule.Scale
                 && MaxImageSize == cameraModule.MaxImageSize
                 && ExternalModuleParams == cameraModule.ExternalModuleParams
                 && MarkerArea == cameraModule.MarkerArea
                 && MarkerSensitivity == cameraModule.MarkerSensitivity
                 && GroupIndex == cameraModule.GroupIndex
                 && GroupCameraType == cameraModule.GroupCameraType
                 && TrainLengthCm == cameraModule.TrainLengthCm
                 && MarkerJpegDatas.Count == cameraModule.MarkerJpegDatas.Count
                 && MarkerJpegDatas.Zip( cameraModule.MarkerJpegDatas, ( x, y ) => x.SequenceEqual( y ) ).All( r => r );
        }

        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() {
            // ID is the constant ModuleID, so every instance of this module has the same hash.
            return ID.GetHashCode();
        }

        /// <summary>
        /// Получение уровня тревожности
        /// </summary>
        /// <param name="info">Информация о событии</param>
        /// <returns>Уровень тревоги</returns>
        public override CameraAlarmLevel GetAlarmLevel( CameraEventInfo info ) {
            // Every event from this module is treated as a notification, whatever the info
            // contains.
            return CameraAlarmLevel.Notification;
        }

        /// <summary>
        /// Возвращает тип события генерируемого модулем
        /// </summary>
        /// <returns>Тип события или null</returns>
        public override CameraEventType? GetEventType() {
            return CameraEventType.WNR;
        }

        /// <summary>
        /// Имя модуля
        /// </summary>
        public override string GetModuleName() => ModuleName;

        /// <summary>
        /// Преобразование перед сохранением плашки из пользовательского ввода
        /// </summary>
        /// <param name="plateText">Введённый текст номера</param>
        /// <returns>Преобразованный текст номера</returns>
        public static string PrepareUserPlateForSaving(string plateText) {
            // Null and empty input are returned unchanged, so a null result stays null.
            if (string.IsNullOrEmpty(plateText)) {
                return plateText;
            }

            // The text is upper-cased before matching, so lower-case letters are caught by the
            // uppercase-only table below.
            plateText = plateText.ToUpperInvariant();

            // The two arrays are parallel: find[i] is replaced by replace[i], and both must keep
            // the same length and order. Spaces, tabs and hyphens are dropped. Each Cyrillic
            // letter is replaced with the Latin one that shares its table position. For example,
            // "а 123 вс" becomes "A123BC".
            var find = new[] { " ", "\t", "-", "А", "В", "С", "Е", "Н", "К", "М", "О", "Р", "Т", "И", "Х", "У" };
            var replace = new[] { "", "", "", "A", "B", "C", "E", "H", "K", "M", "O", "P", "T", "U", "X", "Y" };

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < plateText.Length; i++) {
                var ch = plateText[i].ToString();
                // Matching is done one character at a time; characters not in the table pass
                // through unchanged.
                var findIndex = find.IndexOf(ch);
                if (findIndex == -1) {
                    sb.Append(ch);
                }
                else {
                    sb.Append(replace[findIndex]);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Метод десериализации объекта
        /// </summary>
        /// <param name="context">Контекст сериализации</param>
        /// <remarks>
        /// Для обратной совместимости
        /// </remarks>
        [OnDeserialized]
        private void OnDeserialized( StreamingContext context ) {
            // Field initializers do not run on deserialization, so fields missing from older data
            // are restored here.
            if( _externalModuleParams == null ) _externalModuleParams = string.Empty;
            // A stored 0 is treated as absent and set to the default 50. The setter clamps to
            // 1..100, so a stored 0 can only come from older data.
            if( _markerSensitivity == 0 ) _markerSensitivity = 50;
            if( _markerJpegDatas == null ) _markerJpegDatas = new List<byte[]>();
        }
    }
}
