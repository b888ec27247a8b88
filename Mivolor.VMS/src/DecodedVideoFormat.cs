/*
 * I420 (planar YUV 4:2:0) is 0, the default; RGB32 is 1.
 */
namespace Mivolor.VMS
{
	public enum DecodedVideoFormat
	{
		I420,
		RGB32
	}
}
