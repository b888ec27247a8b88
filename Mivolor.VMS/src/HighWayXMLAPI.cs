namespace Mivolor.VMS
{
	/// <summary>
	/// Тип события RPC-R
	/// </summary>
	public enum WNRPassage { None, Entrance, Exit }

	/// <summary>
	/// Направление движения
	/// </summary> 
	public enum WNRMovementDirection	
	{ 
		/// <summary>
		/// Zero means no direction was reported.
		/// </summary>
		Undefined = 0,
		LeftRight = 1, 
		RightLeft = 2 
	}

	/// <summary>
	/// Тип камеры
	/// </summary>
	public enum WNRCameraType
	{
		/// <summary>
		/// Implicit values from 0; order fixes the stored number of each camera type.
		/// </summary>
		LeftTop,
		LeftBottom,
		RightTop,
		RightBottom,
		FullnessDetection
	}
}
