using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    /// Класс, предоставляющий методы-расширения для перечисления PosProtocol
    /// </summary>
    public static class PosProtocolExtension
    {
        /// <summary>
        /// Возвращает строковое описание значения перечисления
        /// </summary>
        public static string ToUserString(this PosProtocol type)
        {
            switch (type)
            {
                case PosProtocol.Atol2TCP:
                    return Resources.PosProtocol_Atol2TCP;
                case PosProtocol.Iiko:
                    return Resources.PosProtocol_Iiko;
                case PosProtocol.Json:
                    return Resources.PosProtocol_Json;
				case PosProtocol.IxsarioUdp:
					return Resources.PosProtocol_MagnitUdp;
                case PosProtocol.Axiom:
                    return Resources.PosProtocol_Axiom;
                default:
                    return Resources.EnumExtensions_shared_Unknown;
            }
        }

        /// <summary>
        /// Конвертирует строковое описание в значение перечисления
        /// </summary>
        public static PosProtocol FromUserString(string userString)
        {
            // Only null throws. ToUserString returns the Unknown text for an unlisted value, and
            // passing that text back here yields Atol2TCP, not the original value.
            if (userString == null)
                throw new ArgumentNullException();

            // Matching ignores case, so "JSON" and "json" both map to Json when the resource text
            // is spelled that way.
            if (userString.Equals(Resources.PosProtocol_Iiko, StringComparison.OrdinalIgnoreCase)) return PosProtocol.Iiko;
            if (userString.Equals(Resources.PosProtocol_Json, StringComparison.OrdinalIgnoreCase)) return PosProtocol.Json;
            if (userString.Equals(Resources.PosProtocol_MagnitUdp, StringComparison.OrdinalIgnoreCase)) return PosProtocol.IxsarioUdp;
            if (userString.Equals(Resources.PosProtocol_Axiom, StringComparison.OrdinalIgnoreCase)) return PosProtocol.Axiom;

            // Any string that matches none of the checks above, including the Atol2TCP text
            // itself, an empty string or an unknown name, maps to Atol2TCP, so an unrecognised
            // value never throws.
            return PosProtocol.Atol2TCP;
        }
    }

    /// <summary>
    /// Представляет модуль POS IP-видеокамеры
    /// </summary>
    [Serializable]
    public class PosCameraModule : CameraModule
    {
        /// <summary>
        /// Уникальный идентификатор модуля
        /// </summary>
        public static readonly Guid ModuleID = new Guid("{D5BBC26A-33C0-4021-B8D1-38DCB87E9269}");

        /// <summary>
        /// Возвращает уникальный идентификатор модуля
        /// </summary>
        public override Guid ID
        {
            get { return ModuleID; }
        }

        /// <summary>
        /// Возвращает название модуля
        /// </summary>
        public static string ModuleName
        {
            get { return Resources.PosCameraModule_ModuleName; }
        }

        /// <summary>
        /// Минимальная версия модуля
        /// </summary>
        public static readonly Version MinimumVersion = new Version(1, 9, 12, 833);

		/// <summary>
		/// Возвращает значение, определяющее, поддерживает ли модуль серверную аналитику
		/// </summary>
		public override bool IsServerAnalytics
		{
			get
			{
				return false;
			}
		}

        /// <summary>
        /// Возвращает значение, определяющее, поддерживает ли модуль индексацию
        /// </summary>
        public override bool IsIndexable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Идентификатор терминала
        /// </summary>
        public Guid TerminalID { get; set; }

        /// <summary>
        /// Выравнивание текста на клиенте
        /// </summary>
        public PosTextAlignment TextAlignment { get; set; }

        /// <summary>
        /// Размещение текста в обратном порядке
        /// </summary>
        public bool ReverseOrder { get; set; }

        /// <summary>
        /// Область размещения текста
        /// </summary>
        public Rectangle TextRect
        {
            get
            {
                return _textRect;
            }
            set
            {
                // Every assignment, including the one in the copy constructor, goes through
                // FixTextRect, so a stored rectangle always has X and Y in 0..100 and Width and
                // Height in 30..100.
                _textRect = FixTextRect(value);
            }
        }
        private Rectangle _textRect = new Rectangle(0, 0, 100, 100);

        /// <summary>
        /// Инициализирует новый объект типа PosCameraModule
        /// </summary>
        public PosCameraModule() {}

        /// <summary>
        /// Инициализирует новый объект типа PosCameraModule
        /// </summary>
        public PosCameraModule(PosCameraModule module) : base(module)
        {
            TerminalID = module.TerminalID;
            TextAlignment = module.TextAlignment;
            TextRect = module.TextRect;
            ReverseOrder = module.ReverseOrder;
        }

        /// <summary>
        /// Создает копию данного объекта
        /// </summary>
        public override object Clone()
        {
            return new PosCameraModule(this);
        }

        /// <summary>
        /// Определяет равность текущего объекта аргументу
        /// </summary>
        public override bool Equals(object obj)
        {
            PosCameraModule o = obj as PosCameraModule;

            // Checking the type first lets a null or a different type return false before
            // base.Equals runs.
            return o != null &&
                base.Equals(o) &&
                TerminalID == o.TerminalID &&
                TextAlignment == o.TextAlignment &&
                TextRect == o.TextRect &&
                ReverseOrder == o.ReverseOrder;
        }

        /// <summary>
        /// Возвращает хэш-код данного объекта
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only the module type ID, which is the same for every PosCameraModule.
            // Equal objects therefore always share a hash, but every instance lands in the same
            // hash bucket.
            return ID.GetHashCode();
        }

        /// <summary>
        /// Возвращает тип события данного модуля, или <b>null</b>, если модуль не создает событий
        /// </summary>
        public override CameraEventType? GetEventType()
        {
            return null;
        }

        /// <summary>
        /// Возвращает название данного модуля
        /// </summary>
        public override string GetModuleName()
        {
            return ModuleName;
        }

        /// <summary>
        /// Вызывается автоматически после десериализации
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext context)
        {
            // Deserialization writes the field directly and skips FixTextRect. An empty rectangle,
            // such as one from data that lacked the field, falls back to the full 0,0,100,100
            // area. Other out-of-range values are not clamped here.
            if (_textRect.IsEmpty)
                _textRect = new Rectangle(0, 0, 100, 100);
        }

        /// <summary>
        /// Ограничить область размещения текста
        /// </summary>
        private Rectangle FixTextRect(Rectangle value)
        {
            // The values are clamped one at a time and are not checked against each other, so X=90
            // with Width=50 is kept as is and reaches 140. For example, (-5, 120, 10, 200) becomes
            // (0, 100, 30, 100).
            return new Rectangle(
                value.X.LimitToRange(0, 100),
                value.Y.LimitToRange(0, 100),
                value.Width.LimitToRange(30, 100),
                value.Height.LimitToRange(30, 100));
        }
    }

    /// <summary>
    /// Описатель терминала POS-устройства
    /// </summary>
    [Serializable]
    public class PosTerminal : NamedObject, IHosted
    {
        /// <summary>
        /// Порт протокола ATOL2_TCP по умолчанию
        /// </summary>
        public const int Atol2TcpPort = 11040;

		/// <summary>
		/// Порт протокола MAGNIT_UDP по умолчанию
		/// </summary>
		public const int MagnitUdpPort = 4001;

        /// <summary>
        /// Порт протокола AXIOM_TCP по умолчанию
        /// </summary>
        public const int AxiomTcpPort = 11050;

        /// <summary>
        /// Идентификатор сервера
        /// </summary>
        public Guid HostID { get; set; }

        /// <summary>
        /// Порт для приема данных
        /// </summary>
        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                // Values outside the port range are clamped, not rejected. For example, 0 becomes
                // 1 and 70000 becomes 65535.
                _port = value.LimitToRange(1, 65535);
            }
        }
        int _port = PosTerminal.Atol2TcpPort;

        /// <summary>
        /// Протокол приема данных
        /// </summary>
        public PosProtocol Protocol { get; set; }

        /// <summary>
        /// Номер рабочего места
        /// </summary>
        public int WorkPlaceNumber
        {
            get
            {
                return _workPlaceNumber;
            }
            set
            {
                // A negative number is stored as 0, and any other value is kept unchanged.
                _workPlaceNumber = (value >= 0) ? value : 0;
            }
        }
        private int _workPlaceNumber;

        /// <summary>
        /// Имя пользователя для доступа к устройству
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value ?? String.Empty;
            }
        }
        private string _userName = String.Empty;

        /// <summary>
        /// Пароль для доступа к устройству
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value ?? String.Empty;
            }
        }
        private string _password = String.Empty;

        /// <summary>
        /// IP-адрес терминала или его мнемоника, например COM port
        /// </summary>
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value ?? String.Empty;
            }
        }
        private string _address = String.Empty;

        /// <summary>
        /// Инициализирует новый объект типа PosTerminal
        /// </summary>
        public PosTerminal() {}

        /// <summary>
        /// Инициализирует новый объект типа PosTerminal
        /// </summary>
        public PosTerminal(PosTerminal terminal)
            : base(terminal)
        {
            HostID = terminal.HostID;
            Port = terminal.Port;
            Protocol = terminal.Protocol;
            WorkPlaceNumber = terminal.WorkPlaceNumber;
            UserName = terminal.UserName;
            Password = terminal.Password;
            Address = terminal.Address;
        }

        /// <summary>
        /// Определяет равность текущего объекта аргументу
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            // The direct cast assumes base.Equals has already rejected null and other types. If it
            // accepted a different type, this line would throw InvalidCastException.
            PosTerminal o = (PosTerminal)obj;

            return HostID == o.HostID &&
                Port == o.Port &&
                Protocol == o.Protocol &&
                WorkPlaceNumber == o.WorkPlaceNumber &&
                UserName == o.UserName &&
                Password == o.Password &&
                Address == o.Address;
        }

        /// <summary>
        /// Возвращает хэш-код данного объекта
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only ID, so equal terminals hash alike even when their settings
            // differ.
            return ID.GetHashCode();
        }

        /// <summary>
        /// Создает копию данного объекта
        /// </summary>
        public override object Clone()
        {
            return new PosTerminal(this);
        }

        /// <summary>
        /// Вызывается автоматически после десериализации
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext context)
        {
            // The field initialisers and property setters are skipped during deserialization, so
            // null strings from stored data are replaced with empty strings here. This keeps the
            // never-null rule the setters enforce.
            if (_userName == null)
                _userName = String.Empty;
            if (_password == null)
                _password = String.Empty;
            if (_address == null)
                _address = String.Empty;
        }
    }

    /// <summary>
    /// Информация о событии контроля очереди
    /// </summary>
    [Serializable]
    public class QueueEventInfo : CameraEventInfo
    {
        /// <summary>
        /// Индекс зоны наблюдения, в которой была зафиксирована очередь
        /// </summary>
        public int ZoneIndex
        {
            get
            {
                return _zoneIndex;
            }
            set
            {
                _zoneIndex = value;
            }
        }
        private int _zoneIndex;

        /// <summary>
        /// Длина очереди
        /// </summary>
        public int QueueLength
        {
            get
            {
                return _queueLength;
            }
            set
            {
                _queueLength = value;
            }
        }
        private int _queueLength;

        /// <summary>
        /// Инициализирует новый объект типа QueueEventInfo
        /// </summary>
        public QueueEventInfo() {}

        /// <summary>
        /// Инициализирует новый объект типа QueueEventInfo
        /// </summary>
        public QueueEventInfo(QueueEventInfo ei) : base(ei)
        {
            ZoneIndex = ei.ZoneIndex;
            QueueLength = ei.QueueLength;
        }

        /// <summary>
        /// Возвращает краткое описание объекта, пригодное для отображения пользователю
        /// </summary>
        public override string GetShortUserDescription()
        {
            // The short and long descriptions use the same format: the zone index first, then the
            // queue length.
            return String.Format(Resources.QueueEventInfo_DescX2, ZoneIndex, QueueLength);
        }

        /// <summary>
        /// Возвращает полное описание объекта, пригодное для отображения пользователю
        /// </summary>
        public override string GetLongUserDescription()
        {
            return String.Format(Resources.QueueEventInfo_DescX2, ZoneIndex, QueueLength);
        }

        /// <summary>
        /// Возвращает описание объекта, пригодное для экспорта в CSV-файл
        /// </summary>
        public override string GetCsvDescription()
        {
            return String.Format("ZoneIndex={0};QueueLength={1}", ZoneIndex, QueueLength);
        }

        /// <summary>
        /// Создает копию данного объекта
        /// </summary>
        public override object Clone()
        {
            return new QueueEventInfo(this);
        }

        /// <summary>
        /// Определяет равность текущего объекта аргументу
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            QueueEventInfo other = (QueueEventInfo)obj;
            // Equality compares only ZoneIndex and QueueLength. Fields from CameraEventInfo are
            // not compared, so two events from different sources with the same zone and length are
            // equal.
            return
                ZoneIndex == other.ZoneIndex &&
                QueueLength == other.QueueLength;
        }

        /// <summary>
        /// Возвращает хэш-код данного объекта
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only ZoneIndex, a subset of the compared fields, so equal objects
            // always hash alike.
            return ZoneIndex.GetHashCode();
        }
    }

    /// <summary>
    /// Зона контроля очереди
    /// </summary>
    [Serializable]
    public class QueueZone : ICloneable
    {
        #region Свойства

        /// <summary>
        /// Индекс зоны
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        private int _index;

        /// <summary>
        /// Точки, представляющие контур зоны
        /// </summary>
        public List<PointF> Points
        {
            get
            {
                return _points;
            }

            set
            {
                _points = value ?? new List<PointF>();
            }
        }
        private List<PointF> _points = new List<PointF>();

        /// <summary>
        /// Возвращает значение, определяющее, является ли данная зона прямоугольником
        /// </summary>
        public bool IsRectangle
        {
            get
            {
                // Only a four-point contour can qualify. Each rotation below tests whether the
                // sides alternate between horizontal and vertical, with floats compared exactly.
                if (Points.Count != 4)
                    return false;

                var triples = new[]
                {
                    new[] {0, 1, 2, 3},
                    new[] {1, 2, 3, 0},
                    new[] {2, 3, 0, 1},
                    new[] {3, 0, 1, 2},
                };

                foreach (var t in triples)
                {
                    int a = t[0];
                    int b = t[1];
                    int c = t[2];
                    int d = t[3];

                    // For a rotation starting at a, the sides a-b and c-d must be horizontal and
                    // b-c and d-a vertical. For example, (0,0),(5,0),(5,3),(0,3) passes on the
                    // first rotation.
                    if (Points[a].Y == Points[b].Y && 
                        Points[b].X == Points[c].X &&
                        Points[c].Y == Points[d].Y &&
                        Points[d].X == Points[a].X)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        #endregion

        /// <summary>
        /// Инициализирует новый объект типа QueueZone
        /// </summary>
        public QueueZone() {}

        /// <summary>
        /// Инициализирует новый объект типа QueueZone
        /// </summary>
        public QueueZone(QueueZone zone)
        {
            if (zone == null)
                throw new ArgumentNullException();

            Index = zone.Index;
            // The points are copied into a new list, so editing the clone's contour does not
            // change the source zone.
            Points = zone.Points.CreateItemsCopy();
        }

        /// <summary>
        /// Создает копию данного объекта
        /// </summary>
        public object Clone()
        {
            return new QueueZone(this);
        }

        /// <summary>
        /// Определяет равность текущего объекта аргументу
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            QueueZone other = (QueueZone)obj;
            return
                Index == other.Index &&
                Points.AreItemsEqual(other.Points);
        }

        /// <summary>
        /// Возвращает хэш-код данного объекта
        /// </summary>
        public override int GetHashCode()
        {
            // The reference-based hash ignores Index and Points. Two zones that are equal by
            // Equals can therefore hash differently, so they do not match as dictionary keys.
            return base.GetHashCode();
        }

        public RectangleF ToRectangle()
        {
            // Fewer than three points cannot enclose an area and yield Empty. Otherwise the result
            // is the axis-aligned bounding box of the contour. For example, points
            // (1,2),(4,2),(3,6) give X=1, Y=2, W=3, H=4.
            if (Points.Count < 3)
                return RectangleF.Empty;

            var left = Points.Min(p => p.X);
            var right = Points.Max(p => p.X);
            var top = Points.Min(p => p.Y);
            var bottom = Points.Max(p => p.Y);

            return new RectangleF(left, top, right - left, bottom - top);
        }
    }

    /// <summary>
    /// Содержит актуальное состояние зоны, переданное камерой клиенту
    /// </summary>
    [Serializable]
    public class QueueZoneState : ICloneable
    {
        public int ZoneIndex
        {
            get
            {
                return _zoneIndex;
            }
            set
            {
                _zoneIndex = value;
            }
        }
        private int _zoneIndex;

        public int QueueLength
        {
            get
            {
                return _queueLength;
            }
            set
            {
                _queueLength = value;
            }
        }
        private int _queueLength;

        public bool IsQueue
        {
            get
            {
                return _isQueue;
            }
            set
            {
                _isQueue = value;
            }
        }
        private bool _isQueue;

        /// <summary>
        /// Инициализирует новый объект типа QueueZoneState
        /// </summary>
        public QueueZoneState() {}

        /// <summary>
        /// Инициализирует новый объект типа QueueZoneState
        /// </summary>
        public QueueZoneState(QueueZoneState state)
        {
            if (state == null)
                throw new ArgumentNullException();

            ZoneIndex = state.ZoneIndex;
            QueueLength = state.QueueLength;
            IsQueue = state.IsQueue;
        }

        /// <summary>
        /// Создает копию данного объекта
        /// </summary>
        public object Clone()
        {
            return new QueueZoneState(this);
        }
    }
}
