/*
 * Holds the settings of the server-side licence-plate recognition module for a camera, plus static
 * helpers that normalise user-entered plate text and unpack licence bytes. Most numeric settings
 * pass through LimitToRange in their setters. The copy constructor assigns every property through
 * those setters, so a copy gets the same range checks, and Clone builds on it. Equals compares the
 * base state and then every property the copy constructor copies, while GetHashCode uses only the
 * constant ModuleID. OnDeserialized puts defaults back into a subset of fields whose deserialized
 * value is zero, empty or null.
 */
using System.Linq;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;

namespace Mivolor.VMS
{
    [Serializable]
    public class LPRCameraModule : CameraModule
    {
        public static readonly Guid ModuleID = new Guid("{12F7CDA9-EC68-4FA0-A14F-F1C86E22088C}");

        public static readonly Guid FlagsBlockID = new Guid("{D44412B6-CF6B-468F-BE7E-3BFBE189FE70}");

        private const int DEFAULT_DETECTION_THRESHOLD = 75;

        private int _frameQueueSize = 5;

        private int _decisionTimeoutMs = 1500;

        private int _motionTimeoutSec = 10;

        private int _maxDecisionFrames = 15;

        private int _decisionKeepTimeoutMs = 5000;

        private int _minDecisionFrames = 2;

        private int _maxAllowedUnrecognizedChars = 2;

        private bool _blockDirectionDown;

        private bool _blockDirectionUp;

        private bool _blockDirectionUndefined;

        /// <summary>
        /// Per the MinPlateSize summary, 7 x 3.1 percent of a 320x240 frame is 22.4 x 7.44 pixels.
        /// The maximum default of 17 x 7.5 percent gives 54.4 x 18 pixels.
        /// </summary>
        private SizeF _minPlateSize = new SizeF(7f, 3.1f);

        private SizeF _maxPlateSize = new SizeF(17f, 7.5f);

        // по умолчанию обрезаем окантовку
        private RectangleF _processArea = new RectangleF(5, 5, 90, 90);

        private int _carDetectionSeconds = 4;

        private int _carRepeatedDetectionSeconds = 30;

        private SizeF _minCarSize = new SizeF(2f, 2f);

        private SizeF _maxCarSize = new SizeF(60f, 60f);

        private string _externalModuleParams = string.Empty;

        private int _vbcWaitTimeSec = 10;

        private int _detectionThreshold = DEFAULT_DETECTION_THRESHOLD;

        public override Guid ID
        {
            get { return ModuleID; }
        }

        public static string ModuleName
        {
            get { return Properties.Resources.LPR_ModuleName; }
        }

        public override bool IsServerAnalytics
        {
            get { return true; }
        }

        public override bool IsIndexable
        {
            get { return true; }
        }

        public int FrameQueueSize
        {
            get { return _frameQueueSize; }

            set { _frameQueueSize = value.LimitToRange(1, 99); }
        }

        public int MaxDecisionFrames
        {
            get { return _maxDecisionFrames; }

            // This is bounded to 1..999 independently of MinDecisionFrames, which is bounded to
            // 1..99.
            set { _maxDecisionFrames = value.LimitToRange(1, 999); }
        }

        public int DecisionTimeoutMs
        {
            get { return _decisionTimeoutMs; }

            set { _decisionTimeoutMs = value.LimitToRange(1, 10000); }
        }

        /// <summary>
        /// Таймаут немастоты в секундах
        /// </summary>
        public int MotionTimeoutSec
        {
            get { return _motionTimeoutSec; }

            set { _motionTimeoutSec = value.LimitToRange(1, 600); }
        }

        public int DecisionKeepTimeoutMs
        {
            get { return _decisionKeepTimeoutMs; }

            // Unlike the other timing settings, this range starts at 0. Its upper bound of 600000
            // ms equals 600 seconds.
            set { _decisionKeepTimeoutMs = value.LimitToRange(0, 600000); }
        }

        public int MinDecisionFrames
        {
            get { return _minDecisionFrames; }

            set { _minDecisionFrames = value.LimitToRange(1, 99); }
        }

        public int MaxAllowedUnrecognizedChars
        {
            get { return _maxAllowedUnrecognizedChars; }

            // The range is 0..10, so zero is a valid setting here.
            set { _maxAllowedUnrecognizedChars = value.LimitToRange(0, 10); }
        }

        public bool BlockDirectionDown
        {
            get { return _blockDirectionDown; }

            set { _blockDirectionDown = value; }
        }

        public bool BlockDirectionUp
        {
            get { return _blockDirectionUp; }

            set { _blockDirectionUp = value; }
        }

        public bool BlockDirectionUndefined
        {
            get { return _blockDirectionUndefined; }

            set { _blockDirectionUndefined = value; }
        }

        public LPRMovementDirection EntranceDirection { get; set; }

        /// <summary>
        /// Minimum plate size in percent from 320x240 frame
        /// </summary>
        public SizeF MinPlateSize
        {
            get { return _minPlateSize; }

            set { _minPlateSize = value; }
        }

        /// <summary>
        /// Maximum plate size in percent from 320x240 frame
        /// </summary>
        public SizeF MaxPlateSize
        {
            get { return _maxPlateSize; }

            set { _maxPlateSize = value; }
        }

        /// <summary>
        /// Process area in percent
        /// </summary>
        public RectangleF ProcessArea
        {
            // With the default (5, 5, 90, 90) the area spans 5 to 95 percent on each axis, leaving
            // a 5 percent margin on all four sides. The setter stores any rectangle as given.
            get { return _processArea; }

            set { _processArea = value; }
        }

        /// <summary>
        /// This has no initializer, so it starts as Size(0, 0).
        /// </summary>
        public Size MaxImageSize { get; set; }

        public bool CarDetection { get; set; }

        public bool CarUsePlateArea { get; set; }

        public int CarDetectionSeconds
        {
            get { return _carDetectionSeconds; }

            set { _carDetectionSeconds = value.LimitToRange(1, 99); }
        }

        /// <summary>
        /// Время, по прошествии которого произойдёт срабатывание по той же машине 
        /// </summary>
        public int CarRepeatedDetectionSeconds
        {
            get { return _carRepeatedDetectionSeconds; }

            set { _carRepeatedDetectionSeconds = value.LimitToRange(1, 3600); }
        }

        // ReSharper disable once ConvertToAutoProperty
        public SizeF MinCarSize
        {
            get { return _minCarSize; }

            set { _minCarSize = value; }
        }

        // ReSharper disable once ConvertToAutoProperty
        public SizeF MaxCarSize
        {
            get { return _maxCarSize; }

            set { _maxCarSize = value; }
        }

        public bool AnalyzeOnMotion { get; set; }

        /// <summary>
        /// Считать прибывших - если true
        /// </summary>
        public bool CountInside { get; set; }

        /// <summary>
        /// Давать разрешение входа все, если у номера задан штрих-код
        /// </summary>
        public bool GrantEntranceForAll { get; set; }

        public string ExternalModuleParams
        {
            get { return _externalModuleParams; }
            // Both this setter and OnDeserialized keep the field non-null, so Equals can compare
            // it with == without a null case.
            set { _externalModuleParams = value ?? string.Empty; }
        }

        public bool EnableVBC { get; set; }

        public int VBCWaitTimeSec
        {
            get { return _vbcWaitTimeSec; }

            set { _vbcWaitTimeSec = value.LimitToRange(1, 300); }
        }

        public int DetectionThreshold
        {
            get { return _detectionThreshold; }

            // The setter admits 0, but OnDeserialized turns a deserialized 0 into
            // DEFAULT_DETECTION_THRESHOLD (75), so a threshold of 0 does not survive a
            // serialization round trip.
            set { _detectionThreshold = value.LimitToRange(0, 100); }
        }

        /// <summary>
        /// These two are static and mutable and shared by every instance. Neither is copied by the
        /// copy constructor or compared in Equals.
        /// </summary>
        public static string ProcessName = "LPRModule";

        public static int TcpPort = 22122;

        /// <summary>
        /// Only AutoAlarm and CarUsePlateArea are changed from their zero defaults here; the other
        /// settings come from the field initializers.
        /// </summary>
        public LPRCameraModule()
        {
            AutoAlarm = true;
            CarUsePlateArea = true;
        }

        public LPRCameraModule(LPRCameraModule module) : base(module)
        {
            // Assigning through the setters re-applies each range check to the source values
            // rather than copying the fields directly.
            FrameQueueSize = module.FrameQueueSize;
            MaxDecisionFrames = module.MaxDecisionFrames;
            DecisionTimeoutMs = module.DecisionTimeoutMs;
            MotionTimeoutSec = module.MotionTimeoutSec;
            DecisionKeepTimeoutMs = module.DecisionKeepTimeoutMs;
            MinDecisionFrames = module.MinDecisionFrames;
            MaxAllowedUnrecognizedChars = module.MaxAllowedUnrecognizedChars;
            BlockDirectionDown = module.BlockDirectionDown;
            BlockDirectionUp = module.BlockDirectionUp;
            BlockDirectionUndefined = module.BlockDirectionUndefined;
            EntranceDirection = module.EntranceDirection;
            MinPlateSize = module.MinPlateSize;
            MaxPlateSize = module.MaxPlateSize;
            ProcessArea = module.ProcessArea;
            MaxImageSize = module.MaxImageSize;
            CarDetection = module.CarDetection;
            CarUsePlateArea = module.CarUsePlateArea;
            CarDetectionSeconds = module.CarDetectionSeconds;
            CarRepeatedDetectionSeconds = module.CarRepeatedDetectionSeconds;
            MinCarSize = module.MinCarSize;
            MaxCarSize = module.MaxCarSize;
            AnalyzeOnMotion = module.AnalyzeOnMotion;
            CountInside = module.CountInside;
            GrantEntranceForAll = module.GrantEntranceForAll;
            ExternalModuleParams = module.ExternalModuleParams;
            EnableVBC = module.EnableVBC;
            VBCWaitTimeSec = module.VBCWaitTimeSec;
            DetectionThreshold = module.DetectionThreshold;
        }

        public override object Clone()
        {
            return new LPRCameraModule(this);
        }

        public override bool Equals(object obj)
        {
            var config = obj as LPRCameraModule;

            // The float sizes and the process area are compared with exact ==.
            // ExternalModuleParams uses string ==, which is ordinal and case-sensitive.
            return config != null &&
                   base.Equals(config) &&
                   FrameQueueSize == config.FrameQueueSize &&
                   MaxDecisionFrames == config.MaxDecisionFrames &&
                   DecisionTimeoutMs == config.DecisionTimeoutMs &&
                   MotionTimeoutSec == config.MotionTimeoutSec &&
                   DecisionKeepTimeoutMs == config.DecisionKeepTimeoutMs &&
                   MinDecisionFrames == config.MinDecisionFrames &&
                   MaxAllowedUnrecognizedChars == config.MaxAllowedUnrecognizedChars &&
                   BlockDirectionDown == config.BlockDirectionDown &&
                   BlockDirectionUp == config.BlockDirectionUp &&
                   BlockDirectionUndefined == config.BlockDirectionUndefined &&
                   EntranceDirection == config.EntranceDirection &&
                   MinPlateSize == config.MinPlateSize &&
                   MaxPlateSize == config.MaxPlateSize &&
                   ProcessArea == config.ProcessArea &&
                   MaxImageSize == config.MaxImageSize &&
                   CarDetection == config.CarDetection &&
                   CarUsePlateArea == config.CarUsePlateArea &&
                   CarDetectionSeconds == config.CarDetectionSeconds &&
                   CarRepeatedDetectionSeconds == config.CarRepeatedDetectionSeconds &&
                   MinCarSize == config.MinCarSize &&
                   MaxCarSize == config.MaxCarSize &&
                   AnalyzeOnMotion == config.AnalyzeOnMotion &&
                   CountInside == config.CountInside &&
                   GrantEntranceForAll == config.GrantEntranceForAll &&
                   ExternalModuleParams == config.ExternalModuleParams &&
                   EnableVBC == config.EnableVBC &&
                   VBCWaitTimeSec == config.VBCWaitTimeSec &&
                   DetectionThreshold == config.DetectionThreshold;
        }

        public override int GetHashCode()
        {
            // As with the other modules, only the constant ModuleID feeds the hash, so all
            // instances share one hash code.
            return ID.GetHashCode();
        }

        public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
        {
            // Every event from this module is reported as a notification, whatever info holds.
            return CameraAlarmLevel.Notification;
        }

        public override CameraEventType? GetEventType()
        {
            return CameraEventType.LPR;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }

        /// <summary>
        /// Преобразует номер, как он введен пользователем в нормализованную строку для сохранения в базу и для поиска по номеру.
        /// Приводит к одному регистру, заменяет символы на двойниках кириллица-латинница, удаляет пробелы и спецсимволы
        /// </summary>
        public static string PrepareUserPlateForSaving(string plateText)
        {
            // Null or empty input is returned unchanged, so null stays null.
            if (string.IsNullOrEmpty(plateText))
            {
                return plateText;
            }

            // Upper-casing comes first because the lookup table lists only upper-case Cyrillic
            // letters. For example, lower-case "в" becomes "В" and then maps to "B".
            plateText = plateText.ToUpperInvariant();

            // These are parallel arrays: the entry at index i in symbolsToReplace is replaced by
            // the entry at the same index in replaceWith. The first four entries (space, tab,
            // hyphen, asterisk) map to empty strings and are dropped. The rest map Cyrillic
            // letters to Latin lookalikes, with И going to U and У going to Y.
            var symbolsToReplace = new[]
            {
                " ", "\t", "-",  "*", "А", "В",  "С",  "Е",  "Н",  "К",  "М",  "О",  "Р",  "Т", "И", "Х", "У"
            };

            var replaceWith = new[]
            {
                "", "",  "", "",  "A", "B",  "C",  "E",  "H",  "K",  "M",  "O",  "P",  "T",  "U", "X", "Y"
            };

            var resultPlateText = new StringBuilder();
            // Each character is looked up on its own, and any character not in the table, such as
            // a digit or an underscore, is kept as is. Example: "а 123 вс" becomes "А 123 ВС" and
            // then "A123BC".
            for (var i = 0; i < plateText.Length; i++)
            {
                var c = plateText[i].ToString();
                var indexOf = symbolsToReplace.IndexOf(c);
                if (indexOf == -1)
                {
                    resultPlateText.Append(c);
                }
                else
                {
                    resultPlateText.Append(replaceWith[indexOf]);
                }
            }

            return resultPlateText.ToString();
        }

        /// <summary>
        /// Распаковка первых двух байтов из массива LicensesIdsPacked: количество и флаги лицензий. Отсутствующие байты считаются нулевыми
        /// </summary>
        public static LPRLicenseInfo UnpackLicense(byte[] licensePacked)
        {
            // ElementAtOrDefault yields 0 for a missing index, so a one-byte array gives all flags
            // false and an empty array gives Count 0.
            var b1 = licensePacked.ElementAtOrDefault(0);
            var b2 = licensePacked.ElementAtOrDefault(1);

            // Count takes the low five bits of the first byte, giving a range of 0..31; for
            // example, 0x25 gives 5. The flags read bits 0 to 3 of the second byte, so 0x05 sets
            // IsNova and IsGlobal. Higher bits of either byte are ignored.
            return new LPRLicenseInfo
            {
                Count = (byte)(b1 & 0x1f),
                IsNova = (b2 & 0x01) != 0,
                IsHighway = (b2 & 0x02) != 0,
                IsGlobal = (b2 & 0x04) != 0,
                IsSpecial = (b2 & 0x08) != 0
            };
        }

        /// <summary>
        /// Суммарное кол-во ID (используется для совместимости с LPRMonitor 2.1)
        /// </summary>
        public static int GetTotalLicenseCount(byte[] licensePacked)
        {
            // This returns the same five-bit count as UnpackLicense and ignores the flag byte.
            return UnpackLicense(licensePacked).Count;
        }

        [OnDeserialized]
        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        private void OnDeserialized(StreamingContext context)
        {
            // Only these fields get defaults back, and the values match the field initializers.
            // For the three second counts, 0 lies below the setter range, so a 0 there cannot have
            // come from a setter.
            if (_carDetectionSeconds == 0)
            {
                _carDetectionSeconds = 4;
            }
            if (_carRepeatedDetectionSeconds == 0)
            {
                _carRepeatedDetectionSeconds = 30;
            }
            // SizeF.IsEmpty is true only when both width and height are 0, so a size with just one
            // zero side is kept.
            if (_minCarSize.IsEmpty)
            {
                _minCarSize = new SizeF(2f, 2f);
            }
            if (_maxCarSize.IsEmpty)
            {
                _maxCarSize = new SizeF(60f, 60f);
            }
            if (_externalModuleParams == null)
            {
                _externalModuleParams = string.Empty;
            }
            if (_vbcWaitTimeSec == 0)
            {
                _vbcWaitTimeSec = 10;
            }
            if (_detectionThreshold == 0)
            {
                _detectionThreshold = DEFAULT_DETECTION_THRESHOLD;
            }
        }
    }
}
