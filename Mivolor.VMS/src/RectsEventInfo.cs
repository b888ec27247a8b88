/*
 * Event data holding a plain list of rectangles. It gives no short or long user description and
 * reports the rectangles only in its CSV text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Mivolor.VMS
{
	/// <summary>
	/// Simple collection of rectangles "as is"
	/// </summary>
	[Serializable]
	public class RectsEventInfo : CameraEventInfo
	{
		//--

		public List<RectangleF> Rects
		{
			get { return _rects; }
			// Null is replaced with an empty list, so Rects is never null and the CSV loop can
			// always read Count.
			set { _rects = value ?? new List<RectangleF>(); }
		}
		private List<RectangleF>	_rects = new List<RectangleF>();
		//--

		public RectsEventInfo()
		{
		}

		public RectsEventInfo( List<RectangleF> rects )
		{
			Rects = rects;
		}

		public RectsEventInfo( RectsEventInfo ei ) : base( ei )
		{
			Rects = ei.Rects.CreateItemsCopy();
		}

		//--

		public override string GetShortUserDescription()
		{
			return string.Empty;
		}

		public override string GetLongUserDescription()
		{
			return string.Empty;
		}

		public override string GetCsvDescription()
		{
			// The invariant culture keeps the decimal separator a period on any locale, so commas
			// only separate rectangles.
			var format = System.Globalization.CultureInfo.InvariantCulture;
			System.Text.StringBuilder rects = new System.Text.StringBuilder();
			rects.Append( "Rects=[" );
			for( int i = 0; i < Rects.Count; i++ )
			{
				if( i != 0 )
					rects.Append( "," );
				// Doubled braces give literal braces. Example: one rectangle at 1.5, 2 with size 3
				// by 4 gives "Rects=[{X=1.5;Y=2;Width=3;Height=4}]", and an empty list gives
				// "Rects=[]".
				rects.Append( string.Format( "{{X={0};Y={1};Width={2};Height={3}}}",
					Rects[ i ].X.ToString( format ), Rects[ i ].Y.ToString( format ),
					Rects[ i ].Width.ToString( format ), Rects[ i ].Height.ToString( format ) ) );
			}
			rects.Append( "]" );
			return rects.ToString();
		}

		public override object Clone()
		{
			return new RectsEventInfo( this );
		}
	}
}
