// Stand-in for the value types of the vendor's head-detection SDK (Tevian.HeadSdkWrapper):
// SizeTva, Roi and ScoredBbox, with only the members the queue plug-in uses.

namespace Tevian.HeadSdkWrapper
{
	/// <summary>
	/// A head size limit in pixels; 0 means no limit from the caller.
	/// </summary>
	public struct SizeTva
	{
		public uint Width;
		public uint Height;

		public SizeTva( uint width, uint height )
		{
			Width = width;
			Height = height;
		}
	}

	/// <summary>
	/// The region of the image searched for heads, in pixels.
	/// </summary>
	public struct Roi
	{
		public uint X;
		public uint Y;
		public uint Width;
		public uint Height;

		public Roi( uint x, uint y, uint width, uint height )
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}
	}

	/// <summary>
	/// A found head: its box in pixels and its score from 0 to 1.
	/// </summary>
	public class ScoredBbox
	{
		public int X { get; }
		public int Y { get; }
		public int W { get; }
		public int H { get; }
		public float Score { get; }

		public ScoredBbox( int x, int y, int w, int h, float score )
		{
			X = x;
			Y = y;
			W = w;
			H = h;
			Score = score;
		}
	}
}
