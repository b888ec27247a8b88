/*
 * Holds one licence plate recognition event: time, plate text, stencil, zone, direction, passage,
 * permission, a main frame and extra frames. Setters for Plate, Stencil and ExtraFrames replace
 * null with empty values, and OnDeserialized restores an empty frame list, so readers need no null
 * checks. Copies go through the copy constructor, which can skip frames for CloneWithoutFrames.
 * GetFrames and SetFrames move the frame pair in and out as one unit. PreparePlate turns raw plate
 * text into a spaced display form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;
using System.Diagnostics.CodeAnalysis;

namespace Mivolor.VMS
{
	[Serializable]
	public class LPREventInfo: CameraEventInfo, IBestFramesInfo
	{
		public static readonly Guid VBCPseudoCameraID = new Guid("{D04029DC-B637-4FC3-ACB2-512B0C630004}");

		/// <summary>
		/// IsUnrecognized compares Plate against this exact placeholder.
		/// </summary>
		public const String UnrecognizedPlate = "#########";

		public DateTime Time { get; set; }

		private String _plate = String.Empty;

		public String Plate { get { return _plate; } set { _plate = value ?? String.Empty; } }

		private String _stencil = String.Empty;

		public String Stencil { get { return _stencil; } set { _stencil = value ?? String.Empty; } }

		public RectangleF Zone { get; set; }
		public LPRMovementDirection Direction { get; set; }
		public LPRPassage Passage { get; set; }
		public VideoFrame Frame { get; set; }

		private List<Frame> _extraFrames = new List<Frame>();

		public List<Frame> ExtraFrames { get { return _extraFrames; } set { _extraFrames = value ?? new List<Frame>(); } }
		public Double Weight { get; set; }
		public LPRPassagePermission PassagePermission { get; set; }

		public Boolean IsUnrecognized { get { return Plate == UnrecognizedPlate; } }

		public LPREventInfo()
		{
		}

		public LPREventInfo(LPREventInfo ei, Boolean suppressFrames = false): base(ei)
		{
			Time = ei.Time;
			Plate = ei.Plate;
			Stencil = ei.Stencil;
			Direction = ei.Direction;
			Passage = ei.Passage;
			Zone = ei.Zone;
			Weight = ei.Weight;
			PassagePermission = ei.PassagePermission;
			// With suppressFrames the copy keeps Frame null and the empty ExtraFrames list from
			// the field initializer.
			if (!suppressFrames) {
				Frame = ei.Frame;
				// A new list is built, so adding or removing entries on one object's list leaves
				// the other's list as it was.
				ExtraFrames = new List<Frame>(ei.ExtraFrames);
			}
		}

		public override String GetShortUserDescription()
		{
			return Plate;
		}

		public override String GetLongUserDescription()
		{
			return String.Format(Resources.LPREventInfo_LongDescX3, Plate, Direction.ToUserString(), PassagePermission.ToUserString());
		}

		public override String GetCsvDescription()
		{
			// Semicolon-separated key=value pairs; the enum values appear by their member names.
			return "Plate=" + Plate + ";Direction=" + Direction + ";Passage=" + Passage + ";RealTime=" + Time.ToString("yyyy-MM-ddTHH:mm:ss.fff") 
				   + ";PassagePermission=" + PassagePermission;
		}

		public override Object Clone()
		{
			return new LPREventInfo(this);
		}

		public CameraEventInfo CloneWithoutFrames()
		{
			return new LPREventInfo(this, true);
		}

		public CameraEventInfoFrames GetFrames()
		{
			// Without a main frame nothing is returned, even when extra frames exist.
			if (Frame == null)
				return null;
			return new CameraEventInfoFrames(Frame, ExtraFrames);
		}

		public void SetFrames(CameraEventInfoFrames info)
		{
			// The list from info is assigned as is, so this object and info share it; a null info
			// clears the main frame and starts an empty list.
			if (info != null) {
				Frame = info.Frame;
				ExtraFrames = info.ExtraFrames;
				return;
			}
			Frame = null;
			ExtraFrames = new List<Frame>();
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "De/serialization")]
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Field initializers do not run during deserialization, so a stream without the list
			// leaves it null until this restores it.
			if (ExtraFrames == null)
				_extraFrames = new List<Frame>();
		}

		public String PreparePlate()
		{
			return PreparePlate(Plate, Stencil);
		}

		/// <summary>
		/// Inserts a separator wherever the text switches between digit and non-digit. For an RU
		/// stencil it also breaks after every three characters in a run, and for a BY stencil a
		/// break before the last character is a hyphen. E.g. "A123BC77" with "RU" gives "A 123 BC
		/// 77", "1234" with "RU" gives "123 4", and "1234AB7" with "BY" gives "1234 AB-7".
		/// </summary>
		public static String PreparePlate(String plate, String stencil)
		{
			if(plate == null)
				plate = String.Empty;
			if(stencil == null)
				stencil = String.Empty;
			var result = new StringBuilder();
			var lastSymbolDigit = false;
			var symbolCount = 0;
			var isRussia = stencil.ToUpperInvariant().StartsWith("RU");
			var isBelarus = stencil.ToUpperInvariant().StartsWith("BY");
			for (var i = 0; i < plate.Length; i++) {
				var symbolDigit = plate[i].BetweenII('0', '9');
				// && binds tighter than ||, so this reads (not first and type changed) or (RU and
				// three characters so far); symbolCount starts at 0, so no separator comes first.
				if (i != 0 && symbolDigit != lastSymbolDigit || isRussia && symbolCount == 3) {
					if (i == plate.Length - 1 & isBelarus)
						result.Append('-');
					else
						result.Append(' ');
					symbolCount = 0;
				}
				result.Append(plate[i]);
				lastSymbolDigit = symbolDigit;
				symbolCount++;
			}
			return result.ToString();
		}
	}
}
