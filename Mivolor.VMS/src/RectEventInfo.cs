/*
 * Camera event carrying only a rectangle, with empty user descriptions and a CSV form that lists
 * X, Y, Width and Height.
 */
#region

using System;
using System.Drawing;
using System.Globalization;

#endregion

namespace Mivolor.VMS
{
	[Serializable]
	public class RectEventInfo: CameraEventInfo
	{
		public RectEventInfo()
		{
		}

		public RectEventInfo(RectangleF rect)
		{
			Rect = rect;
		}

		public RectEventInfo(RectEventInfo ei): base(ei)
		{
			Rect = ei.Rect;
		}

		public RectangleF Rect { get; set; }

		public override String GetShortUserDescription()
		{
			return String.Empty;
		}

		public override String GetLongUserDescription()
		{
			return String.Empty;
		}

		public override String GetCsvDescription()
		{
			var invariant = CultureInfo.InvariantCulture;
			// Doubled braces write literal braces, e.g.
			// "Rect={X=0.5;Y=0.25;Width=0.1;Height=0.2}"; the invariant culture keeps the dot as
			// the decimal separator.
			return String.Format("Rect={{X={0};Y={1};Width={2};Height={3}}}", Rect.X.ToString(invariant), Rect.Y.ToString(invariant), Rect.Width.ToString(invariant), Rect.Height.ToString(invariant));
		}

		public override Object Clone()
		{
			return new RectEventInfo(this);
		}
	}
}
