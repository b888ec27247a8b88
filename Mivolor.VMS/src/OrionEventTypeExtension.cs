/*
 * Maps OrionEventType values to display labels and back. ToUserString returns the enum member's
 * name unless GlobalAppConfig reports a Russian culture. In that case it walks a chain of checks
 * and returns a fixed Russian label, or "?" for any member it does not list. FromUserString
 * reverses this by running every enum value through ToUserString, so both directions follow the
 * same culture setting and the same table.
 */
namespace Mivolor.VMS
{
    public static class OrionEventTypeExtension
    {
        public static string ToUserString(this OrionEventType type)
        {
            // Outside Russian culture the label is the member name; for example, Event17 gives
            // "Event17", and FromUserString then matches against names.
            if (!GlobalAppConfig.IsRussianCulture)
            {
                return type.ToString();
            }

            // Each check tests one member and returns at once. Members with no check fall through
            // every branch to the final "?".
            if (type == OrionEventType.Event1) return "Восстановление сети";
            if (type == OrionEventType.Event2) return "Авария сети";

            if (type == OrionEventType.Event3) return "Тревога проникновения";

            if (type == OrionEventType.Event17) return "Неудачное взятие";
            if (type == OrionEventType.Event23) return "Задержка взятия";
            if (type == OrionEventType.Event24) return "Взятие зоны охраны";
            if (type == OrionEventType.Event25) return "Доступ закрыт";
            if (type == OrionEventType.Event26) return "Доступ отклонен";
            if (type == OrionEventType.Event27) return "Дверь взломана";
            if (type == OrionEventType.Event28) return "Доступ предоставлен";
            if (type == OrionEventType.Event29) return "Запрет доступа";
            if (type == OrionEventType.Event30) return "Восстановление доступа";
            if (type == OrionEventType.Event31) return "Восстановление целостности двери";
            if (type == OrionEventType.Event32) return "Проход";
            if (type == OrionEventType.Event33) return "Дверь заблокирована";
            if (type == OrionEventType.Event35) return "Восстановление технологического ШС";
            if (type == OrionEventType.Event36) return "Нарушение технологического ШС";
            if (type == OrionEventType.Event37) return "Пожар";
            if (type == OrionEventType.Event41) return "Неисправность оборудования";
            if (type == OrionEventType.Event44) return "Внимание! Опасность пожара";
            if (type == OrionEventType.Event45) return "Обрыв шлейфа";
            if (type == OrionEventType.Event47) return "Восстановление ДПЛС";

            if (type == OrionEventType.Event67) return "Изменение даты";
            if (type == OrionEventType.Event69) return "Журнал заполнен";
            if (type == OrionEventType.Event70) return "Журнал переполнен";
            if (type == OrionEventType.Event73) return "Изменение времени";
            if (type == OrionEventType.Event76) return "Повышение температуры";
            if (type == OrionEventType.Event78) return "Температура в норме";

            if (type == OrionEventType.Event109) return "Снятие ШС";
            if (type == OrionEventType.Event110) return "Сброс тревоги";
            if (type == OrionEventType.Event117) return "Восстановление снятой зоны";
            if (type == OrionEventType.Event118) return "Тревога входной зоны";
            if (type == OrionEventType.Event119) return "Нарушение снятой зоны";
            if (type == OrionEventType.Event121) return "Обрыв цепи выхода (реле)";
            if (type == OrionEventType.Event122) return "Короткое замыкание цепи выхода (реле)";
            if (type == OrionEventType.Event123) return "Восстановление цепи выхода (реле)";
            if (type == OrionEventType.Event126) return "Отключение выхода (реле)";
            if (type == OrionEventType.Event127) return "Подключение выхода (реле)";

            if (type == OrionEventType.Event149) return "Взлом корпуса";
            if (type == OrionEventType.Event152) return "Восстановление корпуса";

            if (type == OrionEventType.Event158) return "Восстановление внутренней зоны";
            if (type == OrionEventType.Event165) return "Ошибка параметров ШС";

            if (type == OrionEventType.Event187) return "ШС отключен";
            if (type == OrionEventType.Event188) return "ШС подключен";
            if (type == OrionEventType.Event189) return "Потеря связи по ветви ДПЛС1";
            if (type == OrionEventType.Event190) return "Потеря связи по ветви ДПЛС2";
            if (type == OrionEventType.Event191) return "Восстановление связи по ветви ДПЛС1";
            if (type == OrionEventType.Event201) return "Восстановление связи по ветви ДПЛС2";
            if (type == OrionEventType.Event214) return "Короткое замыкание";
            if (type == OrionEventType.Event215) return "Короткое замыкание ДПЛС";
            if (type == OrionEventType.Event216) return "Сработка датчика";
            if (type == OrionEventType.Event217) return "Отключение ветви интерфейса RS-485";
            if (type == OrionEventType.Event218) return "Восстановление ветви интерфейса RS-485";
            if (type == OrionEventType.Event219) return "Доступ открыт";
            if (type == OrionEventType.Event222) return "Авария ДПЛС";
            // The same label is also returned for Event1035 below, so FromUserString cannot tell
            // the two apart and returns whichever one GetValues yields first.
            if (type == OrionEventType.Event238) return "Смена дежурства";
            if (type == OrionEventType.Event239) return "Остановка Оперативной задачи";
            if (type == OrionEventType.Event240) return "Запуск Оперативной задачи";
            if (type == OrionEventType.Event241) return "Взятие раздела";
            if (type == OrionEventType.Event242) return "Снятие раздела";
            if (type == OrionEventType.Event250) return "Потерян контакт с устройством";
            if (type == OrionEventType.Event251) return "Восстановлен контакт с прибором";
            if (type == OrionEventType.Event265) return "Два пожара";
            if (type == OrionEventType.Event270) return "Доступ предоставлен (по кнопке)";
            if (type == OrionEventType.Event271) return "Проход (по кнопке)";
            if (type == OrionEventType.Event272) return "Запрет доступа (по кнопке)";
            if (type == OrionEventType.Event273) return "Доступ закрыт (по кнопке)";
            if (type == OrionEventType.Event274) return "Доступ восстановлен (по кнопке)";
            if (type == OrionEventType.Event280) return "Взятие группы разделов";
            if (type == OrionEventType.Event281) return "Снятие группы разделов";
            
            // Эти события приходят с АИРа
            if (type == OrionEventType.Event1035) return "Смена дежурства";
            if (type == OrionEventType.Event1133) return "Проход первого";
            if (type == OrionEventType.Event1136) return "Уход с последнего";
            if (type == OrionEventType.Event1204) return "Взятие на охрану";
            if (type == OrionEventType.Event1205) return "Снятие с охраны";
            if (type == OrionEventType.Event1531) return "Команда открыть дверь (вход)";
            if (type == OrionEventType.Event1532) return "Команда открыть дверь (выход)";

            // Every member without its own label shares this "?". If any such member exists,
            // FromUserString("?") in Russian culture returns the first of them rather than null.
            return "?";
        }

        public static OrionEventType? FromUserString(string typeString)
        {
            // Enum.GetValues lists members in order of their underlying values, which decides
            // which member wins when two share a label.
            var values = System.Enum.GetValues(typeof(OrionEventType));

            foreach (OrionEventType type in values)
            {
                // The comparison ignores case under the current culture, so "ПОЖАР" finds Event37
                // in Russian mode. A null typeString matches nothing, because string.Equals with a
                // null argument returns false, and the method then returns null.
                if (type.ToUserString().Equals(typeString, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return type;
                }
            }

            return null;
        }
    }
}
