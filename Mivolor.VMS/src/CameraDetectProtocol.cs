/*
 * Values numbered 0 to 4 in order; Unknown, 0, is the default.
 */
namespace Mivolor.VMS
{
	public enum CameraDetectProtocol
	{
		Unknown,
		RtspVideo,
		HttpVideo,
		HttpJpeg,
		Automatic
	}
}
