/*
 * Conversions for video frame formats and related enums: parsing and printing VideoFrameFormat,
 * mapping it to and from the content types used in HTTP headers, a bit test for flag enums, and
 * scaling a PtzZoomSpeed to a numeric level. ToContentType and FromContentType mirror each other.
 * FromContentType matches only prefixes, so the "; frametype=" suffix written by ToContentType
 * does not stop the format from being read back.
 */
using System;

namespace Mivolor.VMS
{
    //*********************************************************************
    /// <summary>
    /// Методы-расширения для перечислимых типов и хелперы их конвертации
    /// </summary>
    public static class VideoFrameFormatExtension
    {
        //*********************************************************************
        /// <summary>
        /// Определить формат кадра по его строковому представлению
        /// </summary>
        public static VideoFrameFormat FromString(string formatString)
        {
            // Lower-casing and removing spaces, dots and dashes lets "H.264", "h 264" and "H-264"
            // all match "h264". A null string throws here.
            formatString = formatString.ToLowerInvariant()
                .Replace(" ", string.Empty)
                .Replace(".", string.Empty)
                .Replace("-", string.Empty);
            
            if (formatString == "mpeg4")
                return VideoFrameFormat.Mpeg4;
            
            if (formatString == "h264")
                return VideoFrameFormat.H264;
            
            if (formatString == "h265")
                return VideoFrameFormat.H265;
            
            if (formatString == "sync")
                return VideoFrameFormat.Sync;
            
            // Anything unrecognised becomes Jpeg.
            return VideoFrameFormat.Jpeg;
        }

        //*********************************************************************
        /// <summary>
        /// Получить строковое представление формата кадра
        /// </summary>
        public static string ToString(
            this VideoFrameFormat format, 
            bool h26xWithDot, 
            bool jpegAsMjpeg)
        {
            // With h26xWithDot, H264 and H265 print as "H.264" and "H.265"; with jpegAsMjpeg, Jpeg
            // prints as "MJPEG". Sync is always "SYNC".
            if (h26xWithDot && format == VideoFrameFormat.H264)
                return "H.264";
            
            if (h26xWithDot && format == VideoFrameFormat.H265)
                return "H.265";
            
            if (jpegAsMjpeg && format == VideoFrameFormat.Jpeg)
                return "MJPEG";
            
            if (format == VideoFrameFormat.Sync)
                return "SYNC";
            
            // Other formats fall back to the enum member's name, for example Mpeg4 gives "Mpeg4".
            // This call is the parameterless Enum.ToString, not this method.
            return(format.ToString());
        }

        //*********************************************************************
        /// <summary>
        /// Получить тип содержимого для устанавливаемого в заголовке HTTP запроса, ответа, постинга по формату кадра
        /// и типу кадра
        /// </summary>
        public static string ToContentType(
            this VideoFrameFormat format, 
            VideoFrameType? type = null)
        {
            string result;
            // Any format other than Jpeg, Sync, H265 and H264 gets the mpeg4 type. The frame type
            // is appended only for the three rsvid video formats, for example H264 with a type
            // gives "rsvid/h264; frametype=" followed by the type's string form.
            if (format == VideoFrameFormat.Jpeg)
                result = "image/jpeg";
            else if (format == VideoFrameFormat.Sync)
                result = "rsvid/sync";
            else
            {
                if (format == VideoFrameFormat.H265)
                    result = "rsvid/h265";
                else if (format == VideoFrameFormat.H264)
                    result = "rsvid/h264";
                else
                    result = "rsvid/mpeg4";
                
                if (type != null && format.In(VideoFrameFormat.H265, VideoFrameFormat.H264, VideoFrameFormat.Mpeg4))
                    result += "; frametype=" + type;
            }
            return result;
        }

        //*********************************************************************
        /// <summary>
        /// Получить формат кадра по типу содержимого
        /// </summary>
        public static VideoFrameFormat? FromContentType(string contentType)
        {
            // Null returns null. Matching is by case-insensitive prefix, so parameters after the
            // media type are ignored, and anything unmatched also returns null.
            if (contentType == null)
                return null;

            if (contentType.StartsWith("image/jpeg", StringComparison.OrdinalIgnoreCase))
                return VideoFrameFormat.Jpeg;
            
            if (contentType.StartsWith("rsvid/mpeg4", StringComparison.OrdinalIgnoreCase))
                return VideoFrameFormat.Mpeg4;
            
            if (contentType.StartsWith("rsvid/h264", StringComparison.OrdinalIgnoreCase))
                return VideoFrameFormat.H264;
            
            if (contentType.StartsWith("rsvid/h265", StringComparison.OrdinalIgnoreCase))
                return VideoFrameFormat.H265;
            
            if (contentType.StartsWith("rsvid/sync", StringComparison.OrdinalIgnoreCase))
                return VideoFrameFormat.Sync;
            
            return null;
        }
    }

    //*********************************************************************
    /// <summary>
    /// Методы-расширения для перечислимых типов
    /// </summary>
    public static class EnumExtension
    {
        public static bool IsSet<Enum>(this Enum thisEnum, Enum flag)
        {
            // Both values go through Convert.ToUInt32, and the result is true when they share any
            // set bit. For example, 5 (101) with flag 4 (100) is true, a flag with several bits is
            // true when any one of them is set, and a zero flag is always false.
            return (Convert.ToUInt32(thisEnum) & Convert.ToUInt32(flag)) != 0;
        }
    }

    public static class PtzZoomSpeedExtension
    {
        public const int MaxSpeed = 3;

        public static int ToLevelValue(this PtzZoomSpeed speed)
        {
            return (int) speed + 1;
        }

        /// <summary>
        /// Scales maxValue by level with integer division. For 100, Level3 gives 100, Level2 gives
        /// 66, and every other level gives 33.
        /// </summary>
        public static int ToLevelValue(this PtzZoomSpeed speed, int maxValue)
        {
            switch (speed)
            {
                case PtzZoomSpeed.Level3:
                    return maxValue;
                
                case PtzZoomSpeed.Level2:
                    return maxValue * 2 / 3;
                
                default:
                    return maxValue / 3;
            }
        }
    }
}
