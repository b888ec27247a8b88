namespace Mivolor.VMS
{
	/// <summary>
	/// Подписчик опорного кадра
	/// </summary>
	public enum RefFrameSubscriber
	{
		/// <summary>
		/// Values are implicit; adding a subscriber anywhere but the end shifts every later value.
		/// </summary>
		Default,
		NS,
		SK,
		CW,
		MD,
		RB,
		JT,
		VG,
		DW,
		AN,
		LF,
		TS,
		SR,
	}

	/// <summary>
	/// Тип поддержания RTSP соединения
	/// </summary>
	public enum RtspKeepAliveType
	{
		Default,
	}

	/// <summary>
	/// Формат видеокадра
	/// </summary>
	public enum VideoFrameFormat
	{
		Jpeg,
		Mpeg4,
		H264,
		H265,
		Sync,
	}

	/// <summary>
	/// Тип видеокадра
	/// </summary>
	public enum VideoFrameType
	{
		/// <summary>
		/// Unknown comes last, so its value is 4, not 0; a zeroed field reads as I.
		/// </summary>
		I,
		P,
		B,
		S,
		Unknown,
	}

	/// <summary>
	/// Свойства ячейки профиля просмотра
	/// </summary>
	[System.Flags]
	public enum ViewProfileCellProperties
	{
		/// <summary>
		/// Bit flags; each new property needs the next unused power of two, here 0x400.
		/// </summary>
		None = 0x0,
		PlayAudio = 0x1,
		ChangeSourceWhenMaximized = 0x2,
		OverrideViewParams = 0x4,
		ShowMotion = 0x8,
		ShowAnalytics = 0x10,
		/// <summary>
		/// Both stretch bits can be set at once; the type itself does not prevent it.
		/// </summary>
		StretchWithRatio = 0x20,
		StretchNoRatio = 0x40,
		TrackHideZones = 0x80,
		TrackHideTrajectories = 0x100,
		TrackHideRegions = 0x200,
	}
}
