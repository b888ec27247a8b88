using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Mivolor.VMS.AsyncBinaryReaderWriter
{
	/// <summary>
	/// Reads the little-endian values BinaryReader reads, from a stream and asynchronously. As with
	/// BinaryReader, a value cut short by the end of the stream throws EndOfStreamException, while
	/// ReadBytesAsync returns fewer bytes and ReadAsync the count it got. Characters are UTF-8.
	/// </summary>
	public class AsyncBinaryReader
	{
		private readonly Stream _stream;
		private readonly Decoder _decoder = new UTF8Encoding().GetDecoder();
		private readonly byte[] _buffer = new byte[8];
		private readonly char[] _char = new char[1];

		public AsyncBinaryReader(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			_stream = stream;
		}

		public async Task<byte> ReadByteAsync()
		{
			await FillBufferAsync(1);
			return _buffer[0];
		}

		public async Task<byte[]> ReadBytesAsync(int count)
		{
			if (count < 0)
				throw new ArgumentOutOfRangeException("count");

			byte[] result = new byte[count];
			int read = 0;
			while (read < count)
			{
				int n = await _stream.ReadAsync(result, read, count - read);
				if (n == 0)
					break;
				read += n;
			}

			if (read != count)
				Array.Resize(ref result, read);
			return result;
		}

		/// <summary>
		/// Reads the bytes of one UTF-8 character, one at a time, so nothing past it is taken.
		/// </summary>
		public async Task<char> ReadCharAsync()
		{
			while (true)
			{
				int n = await _stream.ReadAsync(_buffer, 0, 1);
				if (n == 0)
				{
					_decoder.Reset();
					throw new EndOfStreamException();
				}
				if (_decoder.GetChars(_buffer, 0, 1, _char, 0) == 1)
					return _char[0];
			}
		}

		public async Task<short> ReadInt16Async()
		{
			await FillBufferAsync(2);
			return (short)(_buffer[0] | _buffer[1] << 8);
		}

		public async Task<int> ReadInt32Async()
		{
			await FillBufferAsync(4);
			return (int)ToUInt32(0);
		}

		public async Task<ushort> ReadUInt16Async()
		{
			await FillBufferAsync(2);
			return (ushort)(_buffer[0] | _buffer[1] << 8);
		}

		public async Task<uint> ReadUInt32Async()
		{
			await FillBufferAsync(4);
			return ToUInt32(0);
		}

		public async Task<ulong> ReadUInt64Async()
		{
			await FillBufferAsync(8);
			return ToUInt64();
		}

		public async Task<double> ReadDoubleAsync()
		{
			await FillBufferAsync(8);
			return BitConverter.Int64BitsToDouble((long)ToUInt64());
		}

		/// <summary>
		/// Reads up to count bytes into buffer and returns how many were read; 0 at the end of the
		/// stream.
		/// </summary>
		public Task<int> ReadAsync(byte[] buffer, int index, int count)
		{
			return _stream.ReadAsync(buffer, index, count);
		}

		private async Task FillBufferAsync(int count)
		{
			int read = 0;
			while (read < count)
			{
				int n = await _stream.ReadAsync(_buffer, read, count - read);
				if (n == 0)
					throw new EndOfStreamException();
				read += n;
			}
		}

		/// <summary>
		/// Assembles a value from the little-endian bytes at offset, whatever the machine's byte order.
		/// </summary>
		private uint ToUInt32(int offset)
		{
			return (uint)(_buffer[offset] | _buffer[offset + 1] << 8 | _buffer[offset + 2] << 16 | _buffer[offset + 3] << 24);
		}

		private ulong ToUInt64()
		{
			return ToUInt32(0) | (ulong)ToUInt32(4) << 32;
		}
	}
}
