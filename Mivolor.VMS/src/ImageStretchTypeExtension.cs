using System;
using System.Linq;

namespace Mivolor.VMS
{
    /// <summary>
    /// Тип растяжения картинки.
    /// </summary>
    public static class ImageStretchTypeExtension
    {
        /// <summary>
        /// Возвращает строковое представление ImageStretchType, 
        /// предназначенное для отображения в пользовательскомм интерфейсе.
        /// </summary>
        /// <param name="type">Объект, для которого необходимо получить строковое представление.</param>
        /// <returns>Строковое представление.</returns>
        public static string ToUserString(this ImageStretchType type)
        {
            switch (type)
            {
                case ImageStretchType.WithRatio:
                    return Properties.Resources.ImageStretchType_WithRatio;

                case ImageStretchType.NoRatio:
                    return Properties.Resources.ImageStretchType_NoRatio;
                    
                case ImageStretchType.DoNotStretch:
                    return Properties.Resources.ImageStretchType_DoNotStretch;

                default:
                    return Properties.Resources.ImageStretchType_Automatic;
            }
        }

        /// <summary>
        /// Возвращает значение ImageStretchType, соответствующее заданной строке.
        /// </summary>
        /// <param name="userString">Строка, для которой необходимо получить значение ImageStretchType.</param>
        /// <returns>ImageStretchType, соответствующий заданной строке.</returns>
        public static ImageStretchType FromUserString(string userString)
        {
            // The match is exact and case-sensitive, unlike the case-insensitive
            // ScheduleRepeatType lookup; the first matching value is returned.
            foreach (var type in Enum.GetValues(typeof(ImageStretchType)).Cast<ImageStretchType>().Where(type => ToUserString(type) == userString))
            {
                return type;
            }

            // An unknown string falls back to Automatic, which is also the display fallback in
            // ToUserString.
            return ImageStretchType.Automatic;
        }
    }
}
