using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Вспомогательный класс, предоставляющий работу со специфичными данными кадра звука формата PCM.
	/// </summary>
	public static class PCMFrameHelper
	{
		/// <summary>
		/// Получить количество бит на один сэмпл из кадра.
		/// </summary>
		/// <param name="frame">Кадр звука формата PCM.</param>
		public static int GetBitsPerSample( AudioFrame frame )
		{
			if( frame == null )
				throw new ArgumentNullException();

			// Both null and a non-PCM frame throw, so SpecificParam is never read as bits per
			// sample for another format.
			if( frame.Format != AudioFrameFormat.PCM )
				throw new ArgumentOutOfRangeException();

			return frame.SpecificParam;
		}

		/// <summary>
		/// Задать количество бит на один сэмпл в кадре.
		/// </summary>
		/// <param name="frame">Кадр звука формата PCM.</param>
		/// <param name="value">Количество бит на один сэмпл.</param>
		public static void SetBitsPerSample( AudioFrame frame, int value )
		{
			if( frame == null )
				throw new ArgumentNullException();

			if( frame.Format != AudioFrameFormat.PCM )
				throw new ArgumentOutOfRangeException();

			// The value is stored without validation, so zero or negative bit depths are accepted.
			frame.SpecificParam = value;
		}
	}
}
