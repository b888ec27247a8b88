using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	/// <summary>
	/// Вспомогательный класс, предоставляющий работу со специфичными данными кадра звука формата AAC.
	/// </summary>
	public static class AACFrameHelper
	{
		/// <summary>
		/// Номер профиля AAC по умолчанию.
		/// </summary>
		public const int DefaultProfileNumber = 2;

		/// <summary>
		/// Получить номер профиля AAC из кадра.
		/// </summary>
		/// <param name="frame">Кадр звука формата AAC.</param>
		public static int GetProfileNumber( AudioFrame frame )
		{
			// Both null and a non-AAC frame throw, so callers cannot read a profile number from a
			// PCM frame by mistake.
			if( frame == null )
				throw new ArgumentNullException();

			if( frame.Format != AudioFrameFormat.AAC )
				throw new ArgumentOutOfRangeException();

			// SpecificParam is shared between formats; for AAC it holds the profile number, for
			// PCM the bits per sample.
			return frame.SpecificParam;
		}

		/// <summary>
		/// Задать номер профиля AAC в кадре.
		/// </summary>
		/// <param name="frame">Кадр звука формата AAC.</param>
		/// <param name="value">Номер профиля AAC.</param>
		public static void SetProfileNumber( AudioFrame frame, int value )
		{
			if( frame == null )
				throw new ArgumentNullException();

			if( frame.Format != AudioFrameFormat.AAC )
				throw new ArgumentOutOfRangeException();

			// No range check is made on the profile number; any int is stored as given.
			frame.SpecificParam = value;
		}

		/// <summary>
		/// Разделить сырые данные кадра AAC на фрагменты, содержащие отдельные кадры.
		/// </summary>
		/// <remarks>
		/// <para>
		/// В данных кадров формата AAC могут помещаться несколько кадров звука.
		/// Данный метод анализирует сырые данные (<see cref="AudioFrame.RawData"/>) и разделяет их
		/// на фрагменты, каждый из которых содержит отдельный кадр.
		/// </para>
		/// <para>
		/// Данный метод может применяться только для кадров звука формата AAC с ADTS заголовками.
		/// </para>
		/// </remarks>
		/// <param name="entireFrameData">Кадр AAC, содержащий несколько звуковых кадров.</param>
		/// <returns>Список байтовых массивов, содержащих фрагменты, каждый из которых представляет
		/// отдельный кадр звука.</returns>
		public static List<byte[]> SplitFrameData( byte[] entireFrameData )
		{
			if( entireFrameData == null )
				throw new ArgumentNullException();

			// Input shorter than two bytes or without the 0xFFF sync word is returned whole as a
			// single chunk, not split.
			if( entireFrameData.Length < 2 ||
				entireFrameData[ 0 ] != 0xFF || // Проверка на сихронизирующее слово (поле syncword)
				( entireFrameData[ 1 ] & 0xF0 ) != 0xF0 )		// Проверка на сихронизирующее слово (поле syncword)
			{
				// Это не ADTS AAC кадр, не разделяем
				return new List<byte[]> { entireFrameData };
			}

			var pos = 0;
			var chunks = new List<byte[]>();

			// The loop needs at least bytes pos..pos+7 to read the header; a trailing remainder of
			// 7 bytes or fewer is dropped.
			while( pos + 7 < entireFrameData.Length )
			{
				// When the low bit of byte 1 is set there is no CRC and the header is 7 bytes;
				// otherwise a 2-byte CRC follows, making 9.
				var headerLen = ( entireFrameData[ pos + 1 ] & 0x01 ) == 0x01 ? 7 : 9;
				// The 13-bit frame length includes the header: 2 bits from byte 3, 8 from byte 4,
				// 3 from byte 5. For example, bytes 0x01, 0x40, 0x20 give 1<<11 + 0x40<<3 + 1 =
				// 2048 + 512 + 1 = 2561.
				var frameLen = ( ( ( entireFrameData[ pos + 3 ] & 0x03 ) << 11 ) +
					( entireFrameData[ pos + 4 ] << 3 ) + ( entireFrameData[ pos + 5 ] >> 5 ) );
				// По смещению pos располагается начало очередного кадра, длина которого указана выше

				if( frameLen < headerLen || frameLen > entireFrameData.Length - pos )
					break;

				// Each chunk holds only the payload; the ADTS header is stripped.
				var chunk = new byte[ frameLen - headerLen ];
				Array.Copy( entireFrameData, pos + headerLen, chunk, 0, chunk.Length );
				chunks.Add( chunk );

				pos += frameLen;
			}

			// A malformed length stops the split, and only the frames parsed so far are returned,
			// which can be an empty list.
			return chunks;
		}
	}
}
