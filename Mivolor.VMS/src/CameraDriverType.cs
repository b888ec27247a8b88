/*
 * Values numbered 0 to 3 in order; RtspVideo, 0, is the default.
 */
namespace Mivolor.VMS
{
	public enum CameraDriverType
	{
		RtspVideo,
		HttpSnapshot,
		HttpVideo,
		AutomaticVideo
	}
}
