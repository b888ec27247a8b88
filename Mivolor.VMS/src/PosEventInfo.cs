/*
 * Event details for a POS terminal operation: terminal, operation type, user and workplace. An
 * instance can be built from a PosOperation or copied from another instance. It renders itself as
 * short and long localized text and as a CSV-style string.
 */
using System;
using System.Text;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	[Serializable]
	public class PosEventInfo : CameraEventInfo
	{
		private string _userName = string.Empty;

		private int _workPlaceID;

		public Guid TerminalID
		{
			get;
			set;
		}

		public PosOperationType OperationType
		{
			get;
			set;
		}

		public int UserID
		{
			get;
			set;
		}

		public string UserName
		{
			get
			{
				return _userName;
			}
			set
			{
				// Null is stored as empty, so the descriptions never print null.
				_userName = (value ?? string.Empty);
			}
		}

		public int WorkPlaceID
		{
			get
			{
				return _workPlaceID;
			}
			set
			{
				// Negative values clamp to 0, so -5 is stored as 0.
				_workPlaceID = ((value < 0) ? 0 : value);
			}
		}

		public PosEventInfo()
		{
		}

		/// <summary>
		/// Fills only the POS-specific properties from the operation and passes nothing to the base
		/// class, unlike the copy constructor.
		/// </summary>
		public PosEventInfo(PosOperation operation)
		{
			if (operation == null)
			{
				throw new ArgumentNullException();
			}
			TerminalID = operation.PosTerminalID;
			UserID = operation.UserID;
			UserName = operation.UserName;
			OperationType = operation.OperationType;
			WorkPlaceID = operation.WorkPlaceID;
		}

		public PosEventInfo(PosEventInfo ei)
			: base(ei)
		{
			TerminalID = ei.TerminalID;
			OperationType = ei.OperationType;
			UserID = ei.UserID;
			UserName = ei.UserName;
			WorkPlaceID = ei.WorkPlaceID;
		}

		public override string GetShortUserDescription()
		{
			return OperationType.ToUserString();
		}

		public override string GetLongUserDescription()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Builds four label: value lines joined by CRLF, with no line break after the last.
			stringBuilder.Append(string.Format("{0}: {1}\r\n", Resources.PosEventInfo_OperationType, OperationType.ToUserString()));
			stringBuilder.Append(string.Format("{0}: {1}\r\n", Resources.PosEventInfo_UserID, UserID));
			stringBuilder.Append(string.Format("{0}: {1}\r\n", Resources.PosEventInfo_UserName, UserName));
			stringBuilder.Append(string.Format("{0}: {1}", Resources.PosEventInfo_WorkPlaceID, WorkPlaceID));
			return stringBuilder.ToString();
		}

		public override string GetCsvDescription()
		{
			// Builds semicolon-separated key=value pairs. OperationType uses its enum name rather
			// than the localized string, and UserName is wrapped in single quotes.
			return "OperationType=" + OperationType.ToString() + ";UserID=" + UserID + ";UserName='" + UserName + "';TerminalID=" + TerminalID + ";WorkPlaceID=" + WorkPlaceID;
		}

		public override object Clone()
		{
			return new PosEventInfo(this);
		}
	}
}
