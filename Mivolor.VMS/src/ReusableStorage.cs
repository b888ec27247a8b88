using System;
using System.Buffers;

namespace Mivolor.VMS
{
	/// <summary>
	/// Представляет хранилище объектов, которые могут переиспользоваться.
	/// Потокобезопастный.
	/// </summary>
	public class ReusableStorage : IDisposable
	{
		#region ================== PUBLIC ==================
		
		public static readonly ReusableStorage Default = new ReusableStorage();

		/// <summary>
		/// Возращает объект указанного размера, если он уже имеется.
		/// Если он отсутствует, то создает новый объект.
		/// </summary>
		public byte[] Rent(int size)
		{
			return ArrayPool<byte>.Shared.Rent(size);
		}

		/// <summary>
		/// Возвращает занятый объект обратно в хранилище объектов.
		/// </summary>
		public void Return(byte[] array)
		{
			ArrayPool<byte>.Shared.Return(array, clearArray: false);
		}

		/// <summary>
		/// Holds no resources; the shared pool owns the arrays.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion

		#region ================== PRIVATE ==================

		private ReusableStorage()
		{
		}

		#endregion

	}
}
