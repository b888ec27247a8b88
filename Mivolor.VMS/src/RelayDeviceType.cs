namespace Mivolor.VMS
{
	/// <summary>
	/// Тип релейного устройства
	/// </summary>
	public enum RelayDeviceType
	{
		/// <summary>
		/// Implicit values from 0; append new device types only at the end.
		/// </summary>
		USK04,
		USK04M,
		SpinparkSP703,
	}
}
