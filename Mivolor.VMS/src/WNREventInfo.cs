/*
 * Event record for a recognized vehicle plate, with direction, passage, measurements and an
 * optional frame. It implements best-frame access so the frame can be detached and reattached. The
 * copy constructor copies every field and can leave out the frame: Clone keeps it,
 * CloneWithoutFrames drops it, and GetFrames and SetFrames move it in and out through a
 * CameraEventInfoFrames wrapper.
 */
using System;
using System.Drawing;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	[Serializable]
    public class WNREventInfo : CameraEventInfo, IBestFramesInfo
	{
		public int GroupIndex { get; set; }

		/// <summary>
		/// Plate text that marks a failed recognition; IsUnrecognized compares against it exactly.
		/// </summary>
		public const string UnrecognizedPlate = "#########";

		public DateTime Time { get; set; }

		public string Plate
		{
			get { return _plate; }
			// A null value becomes empty, so Plate is never null for descriptions or comparisons.
			set { _plate = value ?? string.Empty; }
		}

		public string Stencil
		{
			get { return _stencil; }
			set { _stencil = value ?? string.Empty; }
		}

		public RectangleF Zone { get; set; }

		public WNRMovementDirection Direction { get; set; }

		public WNRPassage Passage { get; set; }

		public VideoFrame Frame { get; set; }

        private string _plate = string.Empty;

		private string _stencil = string.Empty;

		public bool IsUnrecognized
		{
			get { return Plate == UnrecognizedPlate; }
		}

		public double Weight { get; set; }

		public int Number { get; set; }

		public float Speed { get; set; }

		public double FullnessPercent { get; set; }

		public DateTime FullnessTime { get; set; }

		public bool IsFullnessSet
		{
			// DateTime.MinValue, the default, means fullness was never set; constructing an event
			// leaves it that way.
			get { return FullnessTime != DateTime.MinValue; }
		}

		public WNREventInfo()
		{
		}

		public WNREventInfo(WNREventInfo ei, bool suppressFrames = false)
			: base(ei)
		{
			GroupIndex = ei.GroupIndex;
			Time = ei.Time;
			Plate = ei.Plate;
			Stencil = ei.Stencil;
			Direction = ei.Direction;
			Passage = ei.Passage;
			Zone = ei.Zone;
			Weight = ei.Weight;
			Number = ei.Number;
			Speed = ei.Speed;
			FullnessPercent = ei.FullnessPercent;
			FullnessTime = ei.FullnessTime;

			// When the frame is kept, the reference is shared with the source, not copied.
			if (!suppressFrames)
				Frame = ei.Frame;
		}

		public override string GetShortUserDescription()
		{
			return Plate;
		}

		public override string GetLongUserDescription()
		{
			return string.Format(
				Resources.WNREventInfo_LongDescX3,
				Plate,
				Direction.ToUserString(),
				Passage.ToUserString());
		}

		public override string GetCsvDescription()
		{
			// Joins key=value pairs with semicolons. Enums use ToString rather than localized
			// text, speed and fullness use two decimals, and times carry milliseconds.
			return "Plate=" + Plate +
                   ";Direction=" + Direction.ToString() +
                   ";Passage=" + Passage.ToString() +
                   ";Number=" + Number.ToString() +
                   ";Speed=" + Speed.ToString(@"f2") +
                   ";TealTime=" + Time.ToString(@"yyyy-MM-ddTHH:mm:ss.fff") +
			       ";FullnessPercent=" + FullnessPercent.ToString(@"f2") +
			       ";FullnessTime=" + FullnessTime.ToString(@"yyyy-MM-ddTHH:mm:ss.fff") +
			       ";GroupIndex=" + GroupIndex;
		}

		public override object Clone()
		{
			return new WNREventInfo(this);
		}

		public CameraEventInfo CloneWithoutFrames()
		{
			return new WNREventInfo(this, suppressFrames: true);
		}

		public CameraEventInfoFrames GetFrames()
		{
			// With no frame, the result is null; passing null to SetFrames clears the frame.
			if (Frame == null)
				return null;

			return new CameraEventInfoFrames(Frame);
		}

		public void SetFrames(CameraEventInfoFrames info)
		{
			Frame = info != null ? info.Frame : null;
		}

	    public string PreparePlate()
	    {
	        return PreparePlate(Plate, Stencil);
	    }

        /// <summary>
        /// Returns the plate with null turned into an empty string.
        /// </summary>
        public static string PreparePlate(string plate, string stencil)
        {
            if (plate == null)
                plate = string.Empty;

            if (stencil == null)
                stencil = string.Empty;

            return plate;
        }

	}
}
