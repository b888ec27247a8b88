namespace Mivolor.VMS {
    using Mivolor.VMS.Properties;

    /// <summary>
    /// Расширение для перечисления
    /// </summary>
    public static class WNRPassageExtension {
        /// <summary>
        /// Возвращает локализованное значение
        /// </summary>
        /// <param name="type">Тип движения</param>
        /// <returns>ТЕкстовое представление</returns>
        public static string ToUserString( this WNRPassage type ) {
            // Any value other than Entrance or Exit is shown with the None text.
            if (type == WNRPassage.Entrance)
                return Resources.WNRPassage_Entrance;
            if (type == WNRPassage.Exit)
                return Resources.WNRPassage_Exit;
            return Resources.WNRPassage_None;
        }

        /// <summary>
        /// Парсинг пользовательский строки
        /// </summary>
        /// <param name="userString">Пользовательская строка</param>
        /// <returns>Тип</returns>
        public static WNRPassage FromUserString(string userString) {
            // Only exact matches with the localized resource strings are recognized; any other
            // input returns None.
            if (userString == Resources.WNRPassage_Entrance)
                return WNRPassage.Entrance;
            if (userString == Resources.WNRPassage_Exit)
                return WNRPassage.Exit;
            return WNRPassage.None;
        }
    }
}
