/*
 * Each capability is one bit, so a model's set combines with | and is tested with &; 0 means none.
 */
using System;

namespace Mivolor.VMS
{
	[Flags]
	public enum CameraModelCapabilities
	{
		MotionDetection = 0x1,
		InputOutput = 0x2,
		SeveralConnections = 0x4,
		CameraNumber = 0x8,
		CompressionParam = 0x10,
		RtspUrlParams = 0x20,
		UrlParamsBaseSourceOnly = 0x40,
		FpsParam = 0x80,
		ReceiveAudio = 0x100,
		RtspAudioWithVideoInOneStream = 0x200,
		RtspAudioWithVideoInOneStreamByDefault = 0x400,
		SendAudio = 0x800,
		BuiltInAnalyticsTypeA = 0x1000,
		BuiltInAnalyticsTypeB = 0x2000,
		BuiltInExtAnalyticsHuawei = 0x4000,
		BuiltInExtAnalyticsTypeFR = 0x8000,
		BuiltInArchive = 0x10000,
		/// <summary>
		/// Bit 17 is the highest; another capability would take 0x40000.
		/// </summary>
		JpegBaseSourceOnly = 0x20000
	}
}
