/*
 * Converts ImageCompression to and from its localized display text taken from Resources.
 */
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	/// <summary>
	/// Методы-расширения для типа ImageCompression
	/// </summary>
	public static class ImageCompressionExtension
	{
		//*********************************************************************
		/// <summary>
		/// Получить строковое представление типа сжатия кадров на языке пользователяя
		/// </summary>
		public static string ToUserString(this ImageCompression compression)
		{
			// Values outside the four named members show the shared unknown text.
			switch (compression)
			{
			    case ImageCompression.Default:
					return Resources.ImageCompression_Default;
                
				case ImageCompression.High:
					return Resources.ImageCompression_High;
                
				case ImageCompression.Medium:
					return Resources.ImageCompression_Medium;
                
				case ImageCompression.Low:
					return Resources.ImageCompression_Low;
                
				default:
					return Resources.EnumExtensions_shared_Unknown;
			}
		}

		//*********************************************************************
		/// <summary>
		/// Получить тип сжатия на основе строкового представления на языке пользователя
		/// </summary>
		public static ImageCompression FromUserString(string userString)     
		{
		    ImageCompression compression;
            // Matching is exact and case-sensitive against the same resource strings ToUserString
            // returns, so High, Medium and Low round-trip. Any other text, including null and the
            // Default text, yields Default.
            if (userString == Resources.ImageCompression_High)
				compression = ImageCompression.High;
			else if (userString == Resources.ImageCompression_Medium)
                compression = ImageCompression.Medium;
			else if(userString == Resources.ImageCompression_Low)
				compression = ImageCompression.Low;
			else
				compression = ImageCompression.Default;
		    return compression;
		}
	}
}
