/*
 * Enlarges a face rectangle by 40 percent of its size on every side and clips it to the 0 to 100
 * range.
 */
using System.Drawing;

namespace Mivolor.VMS
{
	public static class FaceRectPreparer
	{
		public static RectangleF Prepare( RectangleF faceRect )
		{
			// 1) zoom
			float percent = ( faceRect.Width / 100 ) * 40;
			// Example: X 10 and Width 20 give a pad of 8, so X becomes 2 and Width becomes 36.
			float percent2 = ( faceRect.Height / 100 ) * 40;

			var newRect = new RectangleF(
				faceRect.X - percent,
				faceRect.Y - percent2,
				faceRect.Width + ( percent * 2 ),
				faceRect.Height + ( percent2 * 2 ) );

			// 2) move
			if( newRect.X < 0 )
				newRect.X = 0;
			if( newRect.Y < 0 )
				newRect.Y = 0;
			if( newRect.Right > 100 )
				newRect.Width = 100 - newRect.X;
			if( newRect.Bottom > 100 )
				newRect.Height = 100 - newRect.Y;

			return newRect;
		}
	}
}
