using System;
using System.Collections.Generic;
using System.Globalization;

namespace Mivolor.VMS
{
    /// <summary>
    /// Действие сценария на камере.
    /// </summary>
    [Serializable]
    public abstract class CameraScriptAction : BaseObject
    {
        /// <summary>
        /// Возвращает тип действия.
        /// </summary>
        public abstract CameraScriptActionType Type { get; }

        /// <summary>
        /// Возвращает и задает интервал в секундах между повторными действиями.
        /// </summary>
        public int RepeatIntervalSeconds
        {
            get { return _repeatIntervalSeconds; }
            // Negative intervals are clamped to zero.
            set { _repeatIntervalSeconds = value >= 0 ? value : 0; }
        }

        /// <summary>
        /// Возвращает и задает, следует ли выполнять повторное действие, 
        /// когда то или иное устройство выходит и входит в состояние ошибки.
        /// </summary>
        public bool RepeatWithoutCameraCheck { get; set; }

        /// <summary>
        /// Возвращает и задает, следует ли выполнять повторное действие, 
        /// когда возникает новое событие, по которому запускается сценарий.
        /// </summary>
        public bool RepeatWithoutScriptCheck { get; set; }

        #region СТАТИЧЕСКИЕ МЕТОДЫ - ИНТЕРВАЛ ПОВТОРЕНИЯ ДЕЙСТВИЯ В СЕКУНДАХ

        /// <summary>
        /// Возвращает интервал в секундах между повторными действиями по умолчанию для указанного типа действия.
        /// </summary>
        public static int GetDefaultRepeatIntervalSec(CameraScriptActionType type)
        {
            // These actions get no repeat delay by default.
            if (type.In(
                CameraScriptActionType.SetIORelayPort,
                CameraScriptActionType.SetIOCameraPort,
                CameraScriptActionType.Pause,
                CameraScriptActionType.OpenIntercomLock,
                CameraScriptActionType.SendIORelayImpulse,
                CameraScriptActionType.SendIOCameraImpulse))
            {
                return 0;
            }

            // Notification actions default to a 300-second, five-minute, repeat interval.
            if (type.In(
                CameraScriptActionType.SendEmail,
                CameraScriptActionType.SendSms,
                CameraScriptActionType.SendToMessenger,
                CameraScriptActionType.DashboardSummary))
            {
                return 300;
            }

            return DEFAULT_REPEAT_INTERVAL_SECONDS;
        }

        #endregion

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        protected CameraScriptAction()
        {
            // This calls the abstract Type property from the base constructor, so the derived
            // override runs before the derived constructor body; its value must not depend on
            // derived fields.
            _repeatIntervalSeconds = GetDefaultRepeatIntervalSec(Type);
        }

        /// <summary>
        /// Создает экземпляр класса с заданными настройками.
        /// Внимание! Параметр <i>action</i> не должен быть равен null.
        /// </summary>
        protected CameraScriptAction(CameraScriptAction action)
            : base(action)
        {
            // Goes through the setter, so the clamp to zero applies again.
            RepeatIntervalSeconds = action.RepeatIntervalSeconds;
            RepeatWithoutCameraCheck = action.RepeatWithoutCameraCheck;
            RepeatWithoutScriptCheck = action.RepeatWithoutScriptCheck;
        }

        #endregion

        #region OBJECT

        /// <summary>
        /// Определяет, равно ли указанный объект текущему.
        /// </summary>
        /// <param name="obj">
        /// Объект, который следует проверить на равенство текущему объекту.
        /// </param>
        /// <returns>
        /// Значение true, если указанный объект равен текущему,
        /// в противном случае — false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            // The cast assumes base.Equals returned false for objects of another type.
            CameraScriptAction action = (CameraScriptAction)obj;

            return Type == action.Type &&
                   RepeatIntervalSeconds == action.RepeatIntervalSeconds &&
                   RepeatWithoutCameraCheck == action.RepeatWithoutCameraCheck &&
                   RepeatWithoutScriptCheck == action.RepeatWithoutScriptCheck;
        }

        /// <summary>
        /// Возвращает хэш-код объекта.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only ID while Equals also compares repeat settings, so objects that
            // compare equal must share an ID for hashed collections to work.
            return ID.GetHashCode();
        }

        #endregion

        #region CLONE

        /// <summary>
        /// Копирование абстрактного действия не поддерживается.
        /// </summary>
        /// <exception cref="NotSupportedException">
        /// Всегда.
        /// </exception>
        public override object Clone()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region МЕТОДЫ

        /// <summary>
        /// Возвращает набор значений переменных.
        /// </summary>
        /// <param name="script">
        /// Сценарий.
        /// Внимание! Параметр не должен был равен null!
        /// </param>
        /// <param name="cameraEvent">
        /// Событие, по которому был запущен сценарий.
        /// </param>
        /// <param name="cameraOrNull">
        /// Камера.
        /// </param>
        /// <param name="cameraGroupOrNull">
        /// Группа, к которой относится камера.
        /// </param>
        /// <param name="lastSavedFrameFileName">
        /// Имя файла последнего сохраненного фрейма.
        /// </param>
        /// <param name="reportSummaryValue">
        /// Отчет о работе.
        /// </param>
        /// <param name="advancedData">
        /// Данные (владельцы номеров, люди, конфигурация POS-терминала в соответствующем событии, др.).
        /// </param>
        /// <returns>
        /// Набор значений переменных.
        /// </returns>
        public static List<CameraScriptVariableValue> CreateVariables(CameraScript script, CameraEvent cameraEvent,
            Camera cameraOrNull, CameraGroup cameraGroupOrNull, string lastSavedFrameFileName, string reportSummaryValue,
            List<object> advancedData)
        {
            if (script == null)
                throw new ArgumentNullException();
            // A null list is treated as no extra data so the Find calls below need no null check.
            if (advancedData == null)
                advancedData = new List<object>();

            // Common variables come first; the event-specific ones are appended and the rest are
            // filled with empty strings at the end.
            List<CameraScriptVariableValue> variables = new List<CameraScriptVariableValue>
            {
                new CameraScriptVariableValue(CameraScriptVariableType.ScriptName, script.Name),
                new CameraScriptVariableValue(CameraScriptVariableType.EventID, cameraEvent.ID),
                new CameraScriptVariableValue(CameraScriptVariableType.EventType, cameraEvent.GetTypeUserString()),
                new CameraScriptVariableValue(CameraScriptVariableType.EventShortDesc, 
                    cameraEvent.Info != null ? cameraEvent.Info.GetShortUserDescription() : string.Empty),
                new CameraScriptVariableValue(CameraScriptVariableType.EventLongDesc, 
                    cameraEvent.Info != null ? cameraEvent.Info.GetLongUserDescription() : string.Empty),
                new CameraScriptVariableValue(CameraScriptVariableType.CameraGroup, NamedObject.GetObjectName(cameraGroupOrNull)),
                new CameraScriptVariableValue(CameraScriptVariableType.CameraName, NamedObject.GetObjectName(cameraOrNull)),
                new CameraScriptVariableValue(CameraScriptVariableType.CameraID, BaseObject.GetObjectID(cameraOrNull).ToString()),
                new CameraScriptVariableValue(CameraScriptVariableType.CameraAddress, cameraOrNull != null ? cameraOrNull.Address : string.Empty),
                new CameraScriptVariableValue(CameraScriptVariableType.Time, cameraEvent.Time),
                new CameraScriptVariableValue(CameraScriptVariableType.TimeFormatD1, cameraEvent.Time.ToString("yyyy-MM-dd")),
                new CameraScriptVariableValue(CameraScriptVariableType.TimeFormatD2, cameraEvent.Time.ToString("dd-MM-yyyy")),
                new CameraScriptVariableValue(CameraScriptVariableType.TimeFormatT1, cameraEvent.Time.ToString("HH-mm")),
                new CameraScriptVariableValue(CameraScriptVariableType.TimeFormatT2, cameraEvent.Time.ToString("HH-mm-ss")),
                new CameraScriptVariableValue(CameraScriptVariableType.TimeFormatT3, cameraEvent.Time.ToString("HH-mm-ss.fff")),
                new CameraScriptVariableValue(CameraScriptVariableType.ReportSummary, reportSummaryValue ?? string.Empty),
                new CameraScriptVariableValue(CameraScriptVariableType.FrameFilePath, lastSavedFrameFileName ?? string.Empty)
            };

            if (cameraEvent.Info is LPREventInfo)
            {
                LPREventInfo lprInfo = (LPREventInfo)cameraEvent.Info;
                // The owner list is found by exact runtime type, so a subclass of List<LPROwner>
                // would not match; with no list, owner stays null.
                List<LPROwner> owners = advancedData.Find(d =>
                    d.GetType() == typeof (List<LPROwner>)) as List<LPROwner> ?? new List<LPROwner>();
                // Plates are compared ignoring case; the first matching owner is used.
                LPROwner owner = owners.Find(
                    o => o.Plate.Equals(lprInfo.Plate, StringComparison.OrdinalIgnoreCase));

                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.LPR_Plate, lprInfo.Plate));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.LPR_Time, lprInfo.Time));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.LPR_Direction, lprInfo.Direction, lprInfo.Direction.ToString()));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.LPR_Passage, lprInfo.Passage, lprInfo.Passage.ToString()));
                // Numbers are formatted with the invariant culture so the decimal separator does
                // not depend on the server locale.
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.LPR_Weight, lprInfo.Weight, lprInfo.Weight.ToString(CultureInfo.InvariantCulture)));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.LPR_OwnerID, owner?.ID));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.LPR_OwnerName, NamedObject.GetObjectName(owner)));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.LPR_OwnerWorkPlace, owner != null ? owner.WorkPlace : string.Empty));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.LPR_OwnerPosition, owner != null ? owner.Position : string.Empty));
            }
            else if (cameraEvent.Info is FREventInfo)
            {
                FREventInfo frInfo = (FREventInfo)cameraEvent.Info;
                List<FRPerson> people = advancedData.Find(d =>
                    d.GetType() == typeof (List<FRPerson>)) as List<FRPerson> ?? new List<FRPerson>();
                FRPerson person = people.Search(frInfo.PersonID);

                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_PersonID, frInfo.PersonID));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_PersonName, NamedObject.GetObjectName(person)));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_Time, frInfo.Time));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_Passage, frInfo.Passage, frInfo.Passage.ToString()));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_Factor, frInfo.Factor, frInfo.Factor.ToString(CultureInfo.InvariantCulture)));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_Gender, frInfo.Gender, frInfo.Gender.ToString()));
                // "f0" prints the age with no fraction digits, for example 34.6 becomes "35".
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_Age, frInfo.Age, frInfo.Age.ToString("f0", CultureInfo.InvariantCulture)));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_State, frInfo.State, frInfo.State.ToString()));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_RequestID, frInfo.RequestID));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_CardNumber, person != null ? person.CardNumber : string.Empty));
                // "f1" keeps one decimal, for example 36.64 becomes "36.6".
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_Temperature, frInfo.Temperature, frInfo.Temperature.ToString("f1", CultureInfo.InvariantCulture)));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_Mask, frInfo.Mask, frInfo.Mask.ToString()));
                // A missing liveness value becomes 0 and is printed as "0.00".
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_Liveness, frInfo.LivenessFactor.GetValueOrDefault(), frInfo.LivenessFactor.GetValueOrDefault().ToString("f2", CultureInfo.InvariantCulture)));

                // A failure here is logged and not rethrown, so the other variables are still
                // returned; the face variables left out are filled with empty strings below.
                try
                {
                    variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_FaceImage, frInfo.FaceJpegData));
                    variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.FR_FaceImageBase64, frInfo.FaceJpegData != null ? Convert.ToBase64String(frInfo.FaceJpegData) : string.Empty));
                }
                catch (Exception ex)
                {
                    DebugLog.Errors.WriteError("Cannot encode face image to base 64.", ex);
                }
            }
            else if (cameraEvent.Info is WNREventInfo)
            {
                WNREventInfo wnrInfo = (WNREventInfo)cameraEvent.Info;

                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.WNR_Plate, wnrInfo.Plate));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.WNR_Time, wnrInfo.Time));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.WNR_Direction, wnrInfo.Direction, wnrInfo.Direction.ToString()));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.WNR_Passage, wnrInfo.Passage, wnrInfo.Passage.ToString()));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.WNR_Weight, wnrInfo.Weight, wnrInfo.Weight.ToString(CultureInfo.InvariantCulture)));
            }
            else if (cameraEvent.Info is PPEEventInfo)
            {
                PPEEventInfo ppeInfo = (PPEEventInfo)cameraEvent.Info;

                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.PPE_ZoneIndex, ppeInfo.ZoneIndex));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.PPE_DetectedTypes,
                    ppeInfo.Blob.ClassifierResult.GetDetectedTypesString()));
                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.PPE_MissingTypes,
                    ppeInfo.Blob.ClassifierResult.GetMissingTypesString()));
            }
            else if (cameraEvent.Info is BarCodeEventInfo)
            {
                BarCodeEventInfo qrInfo = (BarCodeEventInfo)cameraEvent.Info;

                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.BarCode_Text, qrInfo.Text));
            }
            else if (cameraEvent.Info is PosEventInfo)
            {
                PosEventInfo posInfo = (PosEventInfo)cameraEvent.Info;

                variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.POS_TerminalID, posInfo.TerminalID));

                PosTerminal terminal = advancedData.Find(d =>
                    d.GetType() == typeof (PosTerminal)) as PosTerminal;

                // The terminal name is added only when the supplied terminal matches the event's
                // terminal ID.
                if (terminal != null && terminal.ID == posInfo.TerminalID)
                    variables.Add(new CameraScriptVariableValue(CameraScriptVariableType.POS_TerminalName, terminal.Name));
            }

            // Every variable type ends up in the list, so each %placeholder% is replaced, with an
            // empty string when the event does not supply it.
            foreach (CameraScriptVariableType type in Enum.GetValues(typeof(CameraScriptVariableType)))
            {
                int index = variables.FindIndex(v => v.Type == type);

                if (index == -1)
                    variables.Add(new CameraScriptVariableValue(type, string.Empty));
            }

            return variables;
        }

        #endregion

        #region ЗАЩИЩЕННЫЕ МЕТОДЫ

        /// <summary>
        /// Создает новый экземпляр класса - действия сценария на камере
        /// с заменой во всех строковых свойствах объекта всех вхождений "%" + переменная + "%" на соответствующие значения.
        /// </summary>
        /// <param name="variables">
        /// Набор переменных для подстановки их значений.
        /// </param>
        /// <returns>
        /// Созданный объект - действие с заменой переменных на их значения.
        /// </returns>
        public abstract CameraScriptAction Prepare(List<CameraScriptVariableValue> variables);

        /// <summary>
        /// Возвращает заменяемые параметры для отображения в диалоге редактирования.
        /// </summary>
        public abstract string GetUserParamsDescription();

        /// <summary>
        /// Заменяет во входной строке все вхождения "%" + переменная + "%" на соответствующие значения.
        /// Входная строка не должна быть равна null.
        /// Набор переменных не должен быть равен null.
        /// </summary>
        /// <returns>
        /// Строка с гарантированным отсутствием в ней заменяемых параметров,
        /// которые указаны в наборе переменных.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Один из аргументов был равен null.
        /// </exception>
        protected string ReplaceVariablesWithValues(string text, List<CameraScriptVariableValue> variables)
        {
            if (text == null || variables == null)
                throw new ArgumentNullException();

            string replaced = text;

            foreach (CameraScriptVariableValue variable in variables)
            {
                // The placeholder is the enum member name between percent signs, matched ignoring
                // case; renaming a member changes the text scripts must use.
                replaced = replaced.Replace("%" + variable.Type + "%", variable.GetValueAsString(), 
                    StringComparison.OrdinalIgnoreCase);
            }
            return replaced;
        }

        #endregion

        #region СТАТИЧЕСКИЕ ПОЛЯ

        /// <summary>
        /// Значение версии класса, используемое при упаковывании значений полей класса в байтовый массив.
        /// </summary>
        protected const int DUMP_VERSION = 1;

        /// <summary>
        /// Интервал в секундах между повторными действиями по умолчанию.
        /// </summary>
        protected const int DEFAULT_REPEAT_INTERVAL_SECONDS = 5;

        #endregion

        #region ЗАКРЫТЫЕ ПОЛЯ

        private int _repeatIntervalSeconds;

        #endregion
    }
}
