/*
 * Turns movement direction values into localized display text and back, and gives the reverse of a
 * direction. ToUserString and FromUserString check against the same three resource strings, so
 * text shown for a direction can be parsed back to that direction. Input that matches nothing
 * falls through to Undefined.
 */
namespace Mivolor.VMS {
    using Mivolor.VMS.Properties;

    /// <summary>
    /// Расширение для перечисления
    /// </summary>
    public static class WNRMovementDirectionExtension {
        /// <summary>
        /// Возвращает локализованное значение
        /// </summary>
        /// <param name="type">Тип движения</param>
        /// <returns>ТЕкстовое представление</returns>
        public static string ToUserString( this WNRMovementDirection type ) {
            if( type == WNRMovementDirection.LeftRight )
                return Resources.WNRMovementDirection_LeftRight;
            if( type == WNRMovementDirection.RightLeft )
                return Resources.WNRMovementDirection_RightLeft;
            // Every value other than LeftRight and RightLeft, including Undefined itself, gets the
            // Undefined text.
            return Resources.WNRMovementDirection_Undefined;
        }

        /// <summary>
        /// Парсинг пользовательский строки
        /// </summary>
        /// <param name="userString">Пользовательская строка</param>
        /// <returns>Тип</returns>
        public static WNRMovementDirection FromUserString( string userString ) {
            // The == operator on strings is exact and case-sensitive, and the resource text comes
            // from the current culture. Text that differs in case, spacing or language is not
            // matched and ends as Undefined.
            if( userString == Resources.WNRMovementDirection_LeftRight )
                return WNRMovementDirection.LeftRight;
            if( userString == Resources.WNRMovementDirection_RightLeft )
                return WNRMovementDirection.RightLeft;
            return WNRMovementDirection.Undefined;
        }

        /// <summary>
        /// Получить противоположное направление
        /// </summary>
        /// <param name="type">Тип</param>
        /// <returns>Противоположный тип</returns>
        public static WNRMovementDirection ToOpposite( this WNRMovementDirection type ) {
            if( type == WNRMovementDirection.LeftRight )
                return WNRMovementDirection.RightLeft;
            if( type == WNRMovementDirection.RightLeft )
                return WNRMovementDirection.LeftRight;
            // Undefined, and any other value, maps to Undefined, so reversing twice gives back the
            // start value only for LeftRight and RightLeft.
            return WNRMovementDirection.Undefined;
        }
    }
}
