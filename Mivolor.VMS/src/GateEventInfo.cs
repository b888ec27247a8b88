/*
 * Turns access-control gate events into text for display, lookup and export. Two static extension
 * classes map GateEventCode and GateEventType values to English or Russian phrases. They pick the
 * language from GlobalAppConfig.IsRussianCulture on every call, and they map a phrase back to its
 * value by rendering each enum member and comparing. GateEventInfo is a serializable
 * CameraEventInfo that carries one event's category, code, time, integer identifiers and three
 * texts. It builds its short, long and CSV descriptions from those extension methods. Its string
 * properties turn null into an empty string, so the description builders can concatenate them
 * without checks.
 */
using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Both public methods depend on the language flag read at call time. A string produced under
    /// one setting is only found again by FromUserString while that same setting holds.
    /// </summary>
    public static class GateEventCodeExtension
    {
        /// <summary>
        /// The flag is checked on each call rather than once, so switching
        /// GlobalAppConfig.IsRussianCulture at run time changes the text of every later call.
        /// English is the branch taken whenever the flag is false.
        /// </summary>
        public static string ToUserString(this GateEventCode type)
        {
            if (!GlobalAppConfig.IsRussianCulture)
            {
                return ToEngUserString(type);
            }

            return ToRusUserString(type);
        }

        /// <summary>
        /// Reverse lookup by brute force: each member returned by Enum.GetValues is rendered with
        /// ToUserString and compared under the current culture, ignoring case. In English mode
        /// "gate is OPEN" therefore finds Event28. A null or unmatched string returns null. The
        /// whole enum is rendered on every call, so the cost grows with the member count.
        /// </summary>
        public static GateEventCode? FromUserString(string typeString)
        {
            // Enum.GetValues returns the members ordered by their underlying values, and that
            // order decides which member wins when two of them render the same text.
            foreach (GateEventCode ice in Enum.GetValues(typeof(GateEventCode)))
            {
                // Members without a text render as "?", so passing "?" returns the first such
                // member, if the enum has one.
                if (ToUserString(ice).Equals(typeString, StringComparison.CurrentCultureIgnoreCase))
                {
                    return ice;
                }
            }

            return null;
        }

        /// <summary>
        /// Each branch tests one named member and returns at once, and each code name appears in
        /// exactly one test. The chain covers the same names as ToRusUserString, so a code is
        /// textless in both languages or in neither.
        /// </summary>
        private static string ToEngUserString(GateEventCode type)
        {
            if (type == GateEventCode.Event0)
            {
                return "Request to Exit button is pressed";
            }

            if (type == GateEventCode.Event1)
            {
                return "Access is denied. Unknown key";
            }

            if (type == GateEventCode.Event2)
            {
                return "Access is granted by key";
            }

            if (type == GateEventCode.Event3)
            {
                return "Access is denied. Wrong time frame.";
            }

            if (type == GateEventCode.Event4)
            {
                return "Door is open by operator";
            }

            if (type == GateEventCode.Event5)
            {
                return "Access is denied. Door is blocked";
            }

            if (type == GateEventCode.Event6)
            {
                return "Door is forced open";
            }

            if (type == GateEventCode.Event7)
            {
                return "Door is not closed";
            }

            if (type == GateEventCode.Event8)
            {
                return "Access is commited";
            }

            if (type == GateEventCode.Event9)
            {
                return "Input is alarmed";
            }

            if (type == GateEventCode.Event10)
            {
                return "Controller reboot";
            }

            if (type == GateEventCode.Event11)
            {
                return "Exit button input is short-circuited to ground";
            }

            if (type == GateEventCode.Event12)
            {
                return "Car passage acknowledgement";
            }

            if (type == GateEventCode.Event13)
            {
                return "Access is denied. Repeated passage";
            }

            // There is no branch for an Event14 between Event13 and Event15. Likewise nothing
            // tests Event22 to Event25, so any such names, if the enum defines them, reach the
            // final "?".
            if (type == GateEventCode.Event15)
            {
                return "Access is denied. Limit is exhausted";
            }

            if (type == GateEventCode.Event16)
            {
                return "Wrong PIN code";
            }

            if (type == GateEventCode.Event17)
            {
                return "Passage confirmation";
            }

            if (type == GateEventCode.Event18)
            {
                return "Wrong confirmation card";
            }

            if (type == GateEventCode.Event19)
            {
                return "Confirmation timeout expired";
            }

            if (type == GateEventCode.Event20)
            {
                return "Access was not commited";
            }

            if (type == GateEventCode.Event21)
            {
                return "Door is closed";
            }

            if (type == GateEventCode.Event26)
            {
                return "DATA0 input is short-circuited to ground";
            }

            if (type == GateEventCode.Event27)
            {
                return "DATA1 input is short-circuited to ground";
            }

            if (type == GateEventCode.Event28)
            {
                return "Gate is open";
            }

            if (type == GateEventCode.Event29)
            {
                return "Gate is closed";
            }

            if (type == GateEventCode.Event56)
            {
                return "Access is granted by visitor key";
            }

            if (type == GateEventCode.Event58)
            {
                return "Waiting for confirmation";
            }

            // Event90 to Event92 cover automatic changes to a key's state: expiry, blocking of an
            // unused key, and unblocking.
            if (type == GateEventCode.Event90)
            {
                return "Key expired";
            }

            if (type == GateEventCode.Event91)
            {
                return "Unused key is automatically blocked";
            }

            if (type == GateEventCode.Event92)
            {
                return "Key is automatically unblocked";
            }

            if (type == GateEventCode.Event99)
            {
                return "Dinner event";
            }

            if (type == GateEventCode.Event100)
            {
                return "Controller is off-line";
            }

            if (type == GateEventCode.Event101)
            {
                return "Controller is on-line";
            }

            if (type == GateEventCode.Event103)
            {
                return "Access is denied. Key is blocked";
            }

            // Texts prefixed "VIZIT." form their own group: Event104, Event105 and Event128
            // through Event142. Event139 has no branch in that range.
            if (type == GateEventCode.Event104)
            {
                return "VIZIT. BUD is off-line";
            }

            if (type == GateEventCode.Event105)
            {
                return "VIZIT. BUD is on-line";
            }

            if (type == GateEventCode.Event118)
            {
                return "Input 1 is alarmed";
            }

            if (type == GateEventCode.Event119)
            {
                return "Input 2 is alarmed";
            }

            if (type == GateEventCode.Event128)
            {
                return "VIZIT. RF-key was registered in the ACCEPT mode";
            }

            if (type == GateEventCode.Event129)
            {
                return "VIZIT. Door is open by RF-key";
            }

            if (type == GateEventCode.Event130)
            {
                return "VIZIT. Access is denied. Unknown key";
            }

            if (type == GateEventCode.Event131)
            {
                return "VIZIT. Call apartment";
            }

            if (type == GateEventCode.Event132)
            {
                return "VIZIT. Phone is picked up";
            }

            if (type == GateEventCode.Event133)
            {
                return "VIZIT. Phone is hung";
            }

            if (type == GateEventCode.Event134)
            {
                return "VIZIT. Door is open from the apartment";
            }

            if (type == GateEventCode.Event135)
            {
                return "VIZIT. Apartment call is disabled";
            }

            if (type == GateEventCode.Event136)
            {
                return "VIZIT. Door is open by operator";
            }

            if (type == GateEventCode.Event137)
            {
                return "VIZIT. Invalid individual code entered";
            }

            if (type == GateEventCode.Event138)
            {
                return "VIZIT. Door is opened with an individual code";
            }

            if (type == GateEventCode.Event140)
            {
                return "VIZIT. Door is opened with a common code";
            }

            if (type == GateEventCode.Event141)
            {
                return "VIZIT. Invalid common code entered";
            }

            if (type == GateEventCode.Event142)
            {
                return "VIZIT. Door is opened with a button";
            }

            if (type == GateEventCode.Event200)
            {
                return "Server is started";
            }

            if (type == GateEventCode.Event201)
            {
                return "Server is stopped";
            }

            if (type == GateEventCode.Event202)
            {
                return "Terminal is started";
            }

            if (type == GateEventCode.Event203)
            {
                return "Terminal is stopped";
            }

            if (type == GateEventCode.Event205)
            {
                return "Key bank of controller was emptied";
            }

            if (type == GateEventCode.Event206)
            {
                return "Keys were sent to controller";
            }

            if (type == GateEventCode.Event207)
            {
                return "Settings were sent to controller";
            }

            if (type == GateEventCode.Event208)
            {
                return "Open door command was generated";
            }

            if (type == GateEventCode.Event209)
            {
                return "Door is blocked by operator";
            }

            if (type == GateEventCode.Event210)
            {
                return "Door is unblocked by operator";
            }

            if (type == GateEventCode.Event211)
            {
                return "Keys were downloaded from controller";
            }

            if (type == GateEventCode.Event212)
            {
                return "Downloaded keys were saved";
            }

            if (type == GateEventCode.Event220)
            {
                return "Event buffer reset";
            }

            if (type == GateEventCode.Event230)
            {
                return "Passage counter reset";
            }

            if (type == GateEventCode.Event231)
            {
                return "Passage counter bounds reset";
            }

            if (type == GateEventCode.Event240)
            {
                return "Door-Free mode is turned on";
            }

            if (type == GateEventCode.Event241)
            {
                return "Door-Free mode is turned off";
            }

            if (type == GateEventCode.Event244)
            {
                return "Output is turned ON by schedule";
            }

            if (type == GateEventCode.Event245)
            {
                return "Output is turned OFF by schedule";
            }

            // Fallback for every value not tested above, including integers cast to GateEventCode
            // that have no member. Display code gets a placeholder instead of an exception.
            return "?";
        }

        /// <summary>
        /// Russian counterpart of ToEngUserString, with the same branch order and the same set of
        /// names. Only the returned phrases differ, and the same "?" fallback applies.
        /// </summary>
        private static string ToRusUserString(GateEventCode type)
        {
            if (type == GateEventCode.Event0)
            {
                return "Нажата кнопка открывания двери";
            }

            if (type == GateEventCode.Event1)
            {
                return "Нет доступа. Неразрешенный ключ";
            }

            if (type == GateEventCode.Event2)
            {
                return "Проход по ключу разрешен";
            }

            if (type == GateEventCode.Event3)
            {
                return "Нет доступа. Несовпадение расписаний";
            }

            if (type == GateEventCode.Event4)
            {
                return "Дверь открыта по команде с компьютера";
            }

            if (type == GateEventCode.Event5)
            {
                return "Нет доступа. Дверь заблокирована";
            }

            if (type == GateEventCode.Event6)
            {
                return "Взлом двери";
            }

            if (type == GateEventCode.Event7)
            {
                return "Дверь не закрыта";
            }

            if (type == GateEventCode.Event8)
            {
                return "Проход совершен";
            }

            if (type == GateEventCode.Event9)
            {
                return "Тревога по входу";
            }

            if (type == GateEventCode.Event10)
            {
                return "Перезагрузка контроллера";
            }

            if (type == GateEventCode.Event11)
            {
                return "Залипание кнопки";
            }

            if (type == GateEventCode.Event12)
            {
                return "Подтверждение проезда";
            }

            if (type == GateEventCode.Event13)
            {
                return "Запрет попытки повторного прохода";
            }

            if (type == GateEventCode.Event15)
            {
                return "Нет доступа. Лимит исчерпан";
            }

            if (type == GateEventCode.Event16)
            {
                return "Введен неверный код";
            }

            if (type == GateEventCode.Event17)
            {
                return "Успешное подтверждение прохода";
            }

            if (type == GateEventCode.Event18)
            {
                return "Неверная карта подтверждения";
            }

            if (type == GateEventCode.Event19)
            {
                return "Истек таймаут подтверждения";
            }

            if (type == GateEventCode.Event20)
            {
                return "Проход не был совершен";
            }

            if (type == GateEventCode.Event21)
            {
                return "Дверь закрыта";
            }

            if (type == GateEventCode.Event26)
            {
                return "Залипание контакта DATA0";
            }

            if (type == GateEventCode.Event27)
            {
                return "Залипание контакта DATA1";
            }

            if (type == GateEventCode.Event28)
            {
                return "Ворота открыты";
            }

            if (type == GateEventCode.Event29)
            {
                return "Ворота закрыты";
            }

            if (type == GateEventCode.Event56)
            {
                return "Проход по гостевому ключу разрешен";
            }

            if (type == GateEventCode.Event58)
            {
                return "Ожидание подтверждения";
            }

            if (type == GateEventCode.Event90)
            {
                return "Срок действия ключа истек";
            }

            if (type == GateEventCode.Event91)
            {
                return "Автоматическая блокировка ключа";
            }

            if (type == GateEventCode.Event92)
            {
                return "Автоматическая разблокировка ключа";
            }

            if (type == GateEventCode.Event99)
            {
                return "Обслуживание в столовой";
            }

            if (type == GateEventCode.Event100)
            {
                return "Нет связи с контроллером";
            }

            if (type == GateEventCode.Event101)
            {
                return "Восстановление связи с контроллером";
            }

            if (type == GateEventCode.Event103)
            {
                return "Нет доступа. Ключ заблокирован";
            }

            if (type == GateEventCode.Event104)
            {
                return "VIZIT. Нет связи с БУДом";
            }

            if (type == GateEventCode.Event105)
            {
                return "VIZIT. Восстановление связи с БУДом";
            }

            if (type == GateEventCode.Event118)
            {
                return "Тревога по входу 1";
            }

            if (type == GateEventCode.Event119)
            {
                return "Тревога по входу 2";
            }

            if (type == GateEventCode.Event128)
            {
                return "VIZIT. Ключ был прописан в режиме АКЦЕПТ";
            }

            if (type == GateEventCode.Event129)
            {
                return "VIZIT. Дверь открыта RF-ключом";
            }

            if (type == GateEventCode.Event130)
            {
                return "VIZIT. Нет доступа. Неразрешенный ключ";
            }

            if (type == GateEventCode.Event131)
            {
                return "VIZIT. Набран номер квартиры";
            }

            if (type == GateEventCode.Event132)
            {
                return "VIZIT. Трубка снята";
            }

            if (type == GateEventCode.Event133)
            {
                return "VIZIT. Трубка положена";
            }

            if (type == GateEventCode.Event134)
            {
                return "VIZIT. Дверь открыта из квартиры";
            }

            if (type == GateEventCode.Event135)
            {
                return "VIZIT. Вызов в квартиру отключен";
            }

            if (type == GateEventCode.Event136)
            {
                return "VIZIT. Дверь открыта оператором";
            }

            if (type == GateEventCode.Event137)
            {
                return "VIZIT. Набран неверный индив.код";
            }

            if (type == GateEventCode.Event138)
            {
                return "VIZIT. Дверь открыта с помощью ИК";
            }

            if (type == GateEventCode.Event140)
            {
                return "VIZIT. Дверь открыта с помощью ОК";
            }

            if (type == GateEventCode.Event141)
            {
                return "VIZIT. Набран неверный общий код";
            }

            if (type == GateEventCode.Event142)
            {
                return "VIZIT. Дверь открыта кнопкой";
            }

            if (type == GateEventCode.Event200)
            {
                return "Запуск сервера";
            }

            if (type == GateEventCode.Event201)
            {
                return "Завершение работы сервера";
            }

            if (type == GateEventCode.Event202)
            {
                return "Запуск терминала";
            }

            if (type == GateEventCode.Event203)
            {
                return "Завершение работы терминала";
            }

            if (type == GateEventCode.Event205)
            {
                return "Очистка банка ключей контроллера";
            }

            if (type == GateEventCode.Event206)
            {
                return "Передача ключей в контроллер";
            }

            if (type == GateEventCode.Event207)
            {
                return "Передача настроек в контроллер";
            }

            if (type == GateEventCode.Event208)
            {
                return "Команда открывания двери оператором";
            }

            if (type == GateEventCode.Event209)
            {
                return "Блокирование двери оператором";
            }

            if (type == GateEventCode.Event210)
            {
                return "Разблокирование двери оператором";
            }

            if (type == GateEventCode.Event211)
            {
                return "Скачивание ключей из контроллера";
            }

            if (type == GateEventCode.Event212)
            {
                return "Сохранение скачанных ключей в БД";
            }

            if (type == GateEventCode.Event220)
            {
                return "Сброс счетчика событий контроллера";
            }

            if (type == GateEventCode.Event230)
            {
                return "Установка счетчика проездов";
            }

            if (type == GateEventCode.Event231)
            {
                return "Установка границ счетчика проездов";
            }

            if (type == GateEventCode.Event240)
            {
                return "Включение режима \"постоянно-открыто\"";
            }

            if (type == GateEventCode.Event241)
            {
                return "Выключение режима \"постоянно-открыто\"";
            }

            if (type == GateEventCode.Event244)
            {
                return "Включение выхода по расписанию";
            }

            if (type == GateEventCode.Event245)
            {
                return "Выключение выхода по расписанию";
            }

            return "?";
        }
    }

    /// <summary>
    /// Serializable record of one gate event built on CameraEventInfo. All members declared here
    /// are public and mutable. Clone calls the copy constructor, which copies each of them.
    /// </summary>
    [Serializable]
    public class GateEventInfo : CameraEventInfo
    {
        /// <summary>
        /// Starts at DateTime.MinValue until assigned. GetCsvDescription prints it as it stands,
        /// while the short and long descriptions leave it out.
        /// </summary>
        public DateTime Time = DateTime.MinValue;

        /// <summary>
        /// Category of the event. The short and long descriptions show it through
        /// GateEventTypeExtension texts, and the CSV line shows it by member name.
        /// </summary>
        public GateEventType EventType;

        /// <summary>
        /// Specific event within the category, shown through GateEventCodeExtension. The short
        /// description omits it; the long description and the CSV line include it.
        /// </summary>
        public GateEventCode EventCode;

        /// <summary>
        /// DevPtr, RdrPtr, UserPtr, OperatorID and AlarmStatus are plain integers that this file
        /// only copies and prints. The Russian long description and the CSV line show them; the
        /// English long description does not.
        /// </summary>
        public int DevPtr;

        public int RdrPtr;

        public int UserPtr;

        public int OperatorID;

        public int AlarmStatus;

        /// <summary>
        /// The three string properties share one rule: assigning null stores an empty string. Their
        /// backing fields also start empty, so reading them never yields null.
        /// </summary>
        public string Unit
        {
            get
            {
                return this._unit;
            }
            set
            {
                this._unit = (value ?? string.Empty);
            }
        }

        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = (value ?? string.Empty);
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = (value ?? string.Empty);
            }
        }

        /// <summary>
        /// Leaves every member at its initial value: Time at DateTime.MinValue, enums and integers
        /// at zero, strings empty.
        /// </summary>
        public GateEventInfo()
        {
        }

        /// <summary>
        /// Copies the base part through the CameraEventInfo copy constructor, then every member
        /// declared here. Strings are shared rather than duplicated, since .NET strings are
        /// immutable.
        /// </summary>
        public GateEventInfo(GateEventInfo gei) : base(gei)
        {
            Time = gei.Time;
            EventType = gei.EventType;
            EventCode = gei.EventCode;
            DevPtr = gei.DevPtr;
            RdrPtr = gei.RdrPtr;
            UserPtr = gei.UserPtr;
            OperatorID = gei.OperatorID;
            AlarmStatus = gei.AlarmStatus;
            // Assigning through the properties instead of the backing fields keeps the
            // null-to-empty rule in force for the copy as well.
            Unit = gei.Unit;
            Message = gei.Message;
            Name = gei.Name;
        }

        /// <summary>
        /// Joins the category text, message and name with " / ". For EventType Event2 in English
        /// mode, Message "Lock A" and Name "North door", the result is "Devices events / Lock A /
        /// North door". Empty texts still leave their separators, as in "Devices events /  / ".
        /// </summary>
        public override string GetShortUserDescription()
        {
            return EventType.ToUserString() + " / " + Message + " / " + Name;
        }

        /// <summary>
        /// Builds a multi-line description whose labels follow the same language flag as the enum
        /// texts. Lines are joined with Environment.NewLine, and no newline follows the last one.
        /// </summary>
        public override string GetLongUserDescription()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // The flag is read here to choose the labels, and the enum texts appended below read
            // it again.
            if (!GlobalAppConfig.IsRussianCulture)
            {
                // The English variant stops after three lines: type, code and message.
                stringBuilder.Append("EventType: ");
                stringBuilder.Append(EventType.ToUserString());
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("EventCode: ");
                stringBuilder.Append(EventCode.ToUserString());
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Message: ");
                // Message is never null because of its setter, so ToString here yields the same
                // text that the Russian branch appends directly.
                stringBuilder.Append(Message.ToString());
            }
            else
            {
                // The Russian variant goes on past the message with device, reader, user,
                // operator, alarm, unit and name, so it carries every member declared here except
                // Time.
                stringBuilder.Append("Тип события: ");
                stringBuilder.Append(EventType.ToUserString());
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Код события: ");
                stringBuilder.Append(EventCode.ToUserString());
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Сообщение: ");
                stringBuilder.Append(Message);
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Устройство: ");
                stringBuilder.Append(DevPtr);
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Считыватель: ");
                stringBuilder.Append(RdrPtr);
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Пользователь: ");
                stringBuilder.Append(UserPtr);
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Оператор: ");
                stringBuilder.Append(OperatorID);
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Тревога: ");
                stringBuilder.Append(AlarmStatus);
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Юнит: ");
                stringBuilder.Append(Unit);
                stringBuilder.Append(System.Environment.NewLine);
                stringBuilder.Append("Имя: ");
                stringBuilder.Append(Name);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Produces one line of semicolon-separated key=value pairs in a fixed order that does not
        /// depend on the language flag. Enums are written by member name, as in EventType=Event2,
        /// rather than by display text. Time uses a year-first pattern with milliseconds. Message,
        /// Unit and Name are inserted with no quoting or escaping.
        /// </summary>
        public override string GetCsvDescription()
        {
            // With the integers at zero each numeric pair reads like DevPtr=0, and an empty text
            // leaves a pair such as Message= with nothing after the equals sign.
            return "EventType=" + EventType.ToString() + ";EventCode=" + EventCode.ToString() + ";RealTime=" + Time.ToString("yyyy-MM-ddTHH:mm:ss.fff") + ";Message=" + Message + ";DevPtr=" + DevPtr.ToString() + ";RdrPtr=" + RdrPtr.ToString() + ";UserPtr=" + UserPtr.ToString() + ";OperatorID=" + OperatorID.ToString() + ";AlarmStatus=" + AlarmStatus.ToString() + ";Unit=" + Unit + ";Name=" + Name;
        }

        /// <summary>
        /// Overrides the base Clone so the copy keeps the runtime type GateEventInfo and all the
        /// gate members.
        /// </summary>
        public override object Clone()
        {
            return new GateEventInfo(this);
        }

        private string _unit = string.Empty;

        private string _message = string.Empty;

        private string _name = string.Empty;
    }

    /// <summary>
    /// Same pattern as GateEventCodeExtension, applied to the event category. Five named members
    /// get a phrase in each language, and any other value yields "?".
    /// </summary>
    public static class GateEventTypeExtension
    {
        public static string ToUserString(this GateEventType type)
        {
            if (!GlobalAppConfig.IsRussianCulture)
            {
                return ToEngUserString(type);
            }
            return ToRusUserString(type);
        }

        /// <summary>
        /// Matches rendered texts under the current culture, ignoring case. For example "devices
        /// events" returns Event2 in English mode but null in Russian mode, where that member
        /// renders as "События устройств".
        /// </summary>
        public static GateEventType? FromUserString(string typeString)
        {
            foreach (GateEventType ice in Enum.GetValues(typeof(GateEventType)))
            {
                if (ToUserString(ice).Equals(typeString, StringComparison.CurrentCultureIgnoreCase))
                {
                    return ice;
                }
            }
            return null;
        }

        private static string ToEngUserString(GateEventType type)
        {
            if (type == GateEventType.Event1)
            {
                return "Cardholders events";
            }
            if (type == GateEventType.Event2)
            {
                return "Devices events";
            }
            if (type == GateEventType.Event3)
            {
                return "Connection events";
            }
            if (type == GateEventType.Event4)
            {
                return "Start-stop application";
            }
            if (type == GateEventType.Event5)
            {
                return "Operator actions";
            }

            // Placeholder for any category value without a branch, matching the fallback of the
            // code tables.
            return "?";
        }

        /// <summary>
        /// Russian category texts. Event1 to Event5 have a phrase here and in the English table, so
        /// none of them shows "?" in only one language.
        /// </summary>
        private static string ToRusUserString(GateEventType type)
        {
            if (type == GateEventType.Event1)
            {
                return "События пользователей";
            }
            if (type == GateEventType.Event2)
            {
                return "События устройств";
            }
            if (type == GateEventType.Event3)
            {
                return "Диагностика связи";
            }
            if (type == GateEventType.Event4)
            {
                return "Запуск-остановка программы";
            }
            if (type == GateEventType.Event5)
            {
                return "Действия операторов";
            }

            return "?";
        }
    }
}
