using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    public static class WNRCameraTypeExtension
    {
        /// <summary>
        /// Возвращает текстовое описание типа камеры распознавания, которое будет отображено в 
        /// пользовательском интерфейсе.
        /// </summary>
        public static string ToUserString(this WNRCameraType type)
        {
            // Any value other than the four corner positions is described as FullnessDetection.
            switch (type)
            {
                case WNRCameraType.LeftTop:
                    return Resources.WNRCameraType_LeftTop;
                case WNRCameraType.LeftBottom:
                    return Resources.WNRCameraType_LeftBottom;
                case WNRCameraType.RightTop:
                    return Resources.WNRCameraType_RightTop;
                case WNRCameraType.RightBottom:
                    return Resources.WNRCameraType_RightBottom;
                default:
                    return Resources.WNRCameraType_FullnessDetection;
            }
        }

        /// <summary>
        /// Возвращает тип камеры распознавания, соответствующий заданному текстовому описанию,
        /// отображаемому в пользовательском интерфейсе.
        /// </summary>
        public static WNRCameraType FromUserString(string userString)
        {
            // The comparison is exact and case-sensitive. Any string that matches none of the four
            // corner texts, including null, maps to FullnessDetection.
            if (userString == Resources.WNRCameraType_LeftTop)
            {
                return WNRCameraType.LeftTop;
            }
            else if (userString == Resources.WNRCameraType_LeftBottom)
            {
                return WNRCameraType.LeftBottom;
            }
            else if (userString == Resources.WNRCameraType_RightTop)
            {
                return WNRCameraType.RightTop;
            }
            else if (userString == Resources.WNRCameraType_RightBottom)
            {
                return WNRCameraType.RightBottom;
            }
            else
            {
                return WNRCameraType.FullnessDetection;
            }
        }

        /// <summary>
        /// Возвращает двухсимвольную строку, определяющую тип камеры распознавания
        /// </summary>
        public static string ToTwoLetterString(this WNRCameraType type)
        {
            // Every value that is not LT, LB or RT, including FullnessDetection, maps to "RB".
            switch (type)
            {
                case WNRCameraType.LeftTop:
                    return "LT";
                case WNRCameraType.LeftBottom:
                    return "LB";
                case WNRCameraType.RightTop:
                    return "RT";
                default:
                    return "RB";
            }
        }

        /// <summary>
        /// Возвращает значение, определяющее, является ли данная камера базовой в комплексе WNR
        /// </summary>
        public static bool IsBase(this WNRCameraType type)
        {
            // Only the left-top camera counts as the base camera of the set.
            return (type == WNRCameraType.LeftTop);
        }

        /// <summary>
        /// Возвращает значение, определяющее, стоит ли данная камера с правой стороны
        /// </summary>
        public static bool IsRightSide(this WNRCameraType type)
        {
            return type.In(WNRCameraType.RightTop, WNRCameraType.RightBottom);
        }

        /// <summary>
        /// Возвращает значение, определяющее, соответствует ли данный тип камере распознавания номеров
        /// </summary>
        public static bool IsNumberDetection(this WNRCameraType type)
        {
            // Only the four corner positions count as number-detection types, so FullnessDetection
            // returns false.
            return type.In(WNRCameraType.LeftTop, WNRCameraType.LeftBottom, WNRCameraType.RightTop, WNRCameraType.RightBottom);
        }
    }
}
