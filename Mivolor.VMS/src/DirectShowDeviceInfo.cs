using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// One video or audio capture device of a host, as EnumerateDirectShowDevicesResponse returns
	/// them.
	/// </summary>
	[Serializable]
	public class DirectShowDeviceInfo
	{
	}
}
