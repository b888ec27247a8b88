#region Using Directives


#endregion

namespace Mivolor.VMS
{
	// Класс, содержащий в себе вспомогательные функции для работы с буферами видео
	public static class VideoBufferHelper
	{
		#region Public Methods

		// Вычисление длины буфера, который нужен для хранения кадра с видео в формате I420
		public static int CalculateBufferLengthForI420(int width, int height)
		{
			if (width <= 0 || height <= 0)
				return 0;

			// I420 halves chroma in both directions, so odd sizes round up to even: 5x3 becomes
			// 6x4, giving 6*4*3/2 = 36 bytes.
			width = width + (width % 2);
			height = height + (height % 2);
			return width * height * 3 / 2;
		}

		// Расчёт достаточных для I420 ширины или высоты
		public static int CalculateWidthOrHeightAdaptedForI420(int widthOrHeight)
		{
			if (widthOrHeight <= 0)
				return 0;

			return widthOrHeight + (widthOrHeight % 2);
		}

		// Вычисление длины буфера, который нужен для хранения кадра с видео в формате ARGB
		public static int CalculateBufferLengthForARGB(int width, int height)
		{
			if (width <= 0 || height <= 0)
				return 0;

			// No overflow check: very large sizes wrap the int.
			return width * height * 4;
		}

		// Вычисление шага строки, который нужен для хранения кадра с видео в формате ARGB
		public static int CalculateStrideForARGB(int width)
		{
			if (width <= 0)
				return 0;

			return width * 4;
		}

		// Вычисление длины буфера, который нужен для хранения кадра с видео в формате RGB24
		public static int CalculateBufferLengthForRGB24(int width, int height)
		{
			if (width <= 0 || height <= 0)
				return 0;

			return CalculateStrideForRGB24(width) * height;
		}

		// Вычисление шага строки, который нужен для хранения кадра с видео в формате RGB24
		public static int CalculateStrideForRGB24(int width)
		{
			int stride = width > 0 ? width * 3 : 0;
			if (stride > 0)
				stride += (4 - stride % 4) % 4;
			return stride;
		}
		#endregion
	}
}
