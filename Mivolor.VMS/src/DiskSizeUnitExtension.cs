using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	/// <summary>
	/// Each value is one step of 1024 above the previous one; Kernel.ConvertSize relies on it.
	/// </summary>
	public enum DiskSizeUnit
	{
		Byte = 0,
		KByte = 1,
		MByte = 2,
		GByte = 3,
		TByte = 4
	}

	//*********************************************************************
	/// <summary>
	/// Методы-расширения для перечислимого типа DiskSizeUnitExtension
	/// </summary>
	public static class DiskSizeUnitExtension
	{
		//*********************************************************************
		/// <summary>
		/// Получить строковое представление единицы размера диска на языке пользователя
		/// </summary>
		public static string ToUserString(this DiskSizeUnit sizeUnit)
		{
			switch (sizeUnit)
			{
				case DiskSizeUnit.Byte:
					return Resources.DiskSizeUnit_Byte;
         
				case DiskSizeUnit.KByte:
					return Resources.DiskSizeUnit_KByte;
				
				case DiskSizeUnit.MByte:
					return Resources.DiskSizeUnit_MByte;
				
				case DiskSizeUnit.GByte:
					return Resources.DiskSizeUnit_GByte;
				
				case DiskSizeUnit.TByte:
					return Resources.DiskSizeUnit_TByte;
				
				default:
					return Resources.EnumExtensions_shared_Unknown;
			}
		}
	}
}
