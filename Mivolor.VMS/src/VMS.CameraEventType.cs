/*
 * Gives each camera event type a localized display text, converts such text back to a type, and
 * sorts event types into groups: those that come from cameras, those that are indexed, and those
 * that cannot be delayed. ToUserString is the only source of the texts. FromUserString and
 * GetAllUserStrings both walk Enum.GetValues in ascending value order and call it, so changing a
 * text changes what both accept and list. The grouping methods use fixed lists, so a new enum
 * member counts as a camera event but is neither indexable nor undelayable until it is added to
 * them.
 */
using System;
using System.Collections.Generic;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	/// <summary>
	/// The values are explicit and sent as one byte in the analytics stream (BinaryReadHelper), where
	/// the markers 251 and up mean other data: keep every value below 251 and never renumber one.
	/// </summary>
	public enum CameraEventType
	{
		Motion = 0,
		CameraConnectionRestored = 1,
		CameraConnectionLost = 2,
		PelririaDetector = 3,
		LPR = 4,
		Sabotage = 5,
		Smoke = 6,
		Face = 7,
		Human = 8,
		Package = 9,
		DiskProblem = 10,
		Fire = 11,
		Transport = 12,
		TrackEvent = 13,
		WNR = 14,
		Queue = 15,
		SprutSessionStart = 16,
		SprutSessionStop = 17,
		OrionPro = 18,
		Sigur = 19,
		FaceRecognition = 20,
		LoudSound = 21,
		VAD = 22,
		RdcRfid = 23,
		Fight = 24,
		Inactivity = 25,
		External = 26,
		CameraInputPort = 27,
		POS = 28,
		UserAction = 29,
		Gate = 30,
		Schedule = 31,
		HostConnectionRestored = 32,
		HostConnectionLost = 33,
		PPEEvent = 34,
		NNEvent = 35,
		PPEDangerAreaEvent = 36,
		PPEStaffControlEvent = 37,
		PPEWeaponEvent = 38,
		CameraConnectionCannotRestore = 39,
		PPEFireSmokeEvent = 40,
		BarCodeEvent = 41,
		CameraTestEvent = 42,
		PPEPackageEvent = 43,
		NNFireSmokeEvent = 44,
		PPEPhoneEvent = 45,
		PPEPeopleActionEvent = 46,
		Firesec = 47,
		RelayDeviceInputPort = 48,
		NNStaffControlEvent = 49,
		Device = 50
	}

	public static class CameraEventTypeExtension
	{
		/// <summary>
		/// Maps each event type to its localized resource text. Any value without a case, such as
		/// Device or an integer cast to the enum, falls through to "?".
		/// </summary>
		public static string ToUserString(this CameraEventType type, bool removeSuffix = false)
		{
			switch (type)
			{
				case CameraEventType.Motion:
					return Resources.CameraEventType_Motion;

				case CameraEventType.CameraConnectionRestored:
					return Resources.CameraEventType_CameraConnectionRestored;

				case CameraEventType.CameraConnectionLost:
					return Resources.CameraEventType_CameraConnectionLost;

				case CameraEventType.PelririaDetector:
					return Resources.CameraEventType_PelririaDetector;

				case CameraEventType.LPR:
					return Resources.CameraEventType_LPR;

				case CameraEventType.Sabotage:
					return Resources.CameraEventType_Sabotage;

				case CameraEventType.Smoke:
					return Resources.CameraEventType_Smoke;

				case CameraEventType.Face:
					return Resources.CameraEventType_Face;

				case CameraEventType.Human:
					return Resources.CameraEventType_Human;

				case CameraEventType.Package:
					return Resources.CameraEventType_Package;

				case CameraEventType.DiskProblem:
					return Resources.CameraEventType_DiskProblem;

				case CameraEventType.Fire:
					return Resources.CameraEventType_Fire;

				case CameraEventType.Transport:
					return Resources.CameraEventType_Transport;

				case CameraEventType.TrackEvent:
					return Resources.CameraEventType_TrackEvent;

				case CameraEventType.WNR:
					return Resources.CameraEventType_WNR;

				case CameraEventType.Queue:
					return Resources.CameraEventType_Queue;

				case CameraEventType.SprutSessionStart:
					return Resources.CameraEventType_SprutSessionStart;

				case CameraEventType.SprutSessionStop:
					return Resources.CameraEventType_SprutSessionStop;

				case CameraEventType.OrionPro:
					return Resources.CameraEventType_OrionPro;

				case CameraEventType.Sigur:
					return Resources.CameraEventType_Sigur;

				case CameraEventType.FaceRecognition:
					return Resources.CameraEventType_FaceRecognition;

				case CameraEventType.LoudSound:
					return Resources.CameraEventType_LoudSound;

				case CameraEventType.VAD:
					return Resources.CameraEventType_VAD;

				case CameraEventType.RdcRfid:
					return Resources.CameraEventType_RdcRfid;

				case CameraEventType.Fight:
					return Resources.CameraEventType_Fight;

				case CameraEventType.Inactivity:
					return Resources.CameraEventType_Inactivity;

				case CameraEventType.External:
					return Resources.CameraEventType_External;

				case CameraEventType.CameraInputPort:
					return Resources.CameraEventType_CameraInputPort;

				case CameraEventType.POS:
					return Resources.CameraEventType_POS;

				case CameraEventType.UserAction:
					return Resources.CameraEventType_UserAction;

				case CameraEventType.Gate:
					return Resources.CameraEventType_Gate;

				case CameraEventType.Schedule:
					return Resources.CameraEventType_Schedule;

				case CameraEventType.HostConnectionRestored:
					return Resources.CameraEventType_HostConnectionRestored;

				case CameraEventType.HostConnectionLost:
					return Resources.CameraEventType_HostConnectionLost;

				case CameraEventType.PPEEvent:
					return Resources.CameraEventType_PPEEvent;

				case CameraEventType.NNEvent:
					return Resources.CameraEventType_NNEvent;

				case CameraEventType.PPEDangerAreaEvent:
					return Resources.CameraEventType_PPEDangerAreaEvent;

				case CameraEventType.PPEStaffControlEvent:
					return Resources.CameraEventType_PPEStaffControlEvent;

				case CameraEventType.PPEWeaponEvent:
					return Resources.CameraEventType_PPEWeaponEvent;

				case CameraEventType.CameraConnectionCannotRestore:
					return Resources.CameraEventType_CameraConnectionCannotRestore;

				case CameraEventType.PPEFireSmokeEvent:
					return Resources.CameraEventType_PPEFireSmokeEvent;

				case CameraEventType.BarCodeEvent:
					return Resources.CameraEventType_BarCodeEvent;

				case CameraEventType.CameraTestEvent:
					return Resources.CameraEventType_CameraTestEvent;

				case CameraEventType.PPEPackageEvent:
					return Resources.CameraEventType_PPEPackageEvent;

				case CameraEventType.NNFireSmokeEvent:
					return Resources.CameraEventType_NNFireSmokeEvent;

				case CameraEventType.PPEPhoneEvent:
					return Resources.CameraEventType_PPEPhoneEvent;

				case CameraEventType.PPEPeopleActionEvent:
					return Resources.CameraEventType_PPEPeopleActionEvent;

				case CameraEventType.Firesec:
					return Resources.CameraEventType_Firesec;

				case CameraEventType.RelayDeviceInputPort:
					return Resources.CameraEventType_RelayDeviceInputPort;
				case CameraEventType.NNStaffControlEvent:
					return Resources.CameraEventType_NNStaffControlEvent;
			}

			// Fallback text for values with no case. FromUserString can match this text back to a
			// member; see there.
			return "?";
		}

		/// <summary>
		/// Reverse of ToUserString: compares each member's text with userString under
		/// current-culture rules, ignoring case, and returns the first match, so if two texts are
		/// equal the lower value wins. Because Device maps to "?", the input "?" yields Device
		/// rather than External, unless some resource text is also "?".
		/// </summary>
		public static CameraEventType FromUserString(string userString)
		{
			foreach (CameraEventType type in Enum.GetValues(typeof(CameraEventType)))
			{
				if (string.Compare(ToUserString(type), userString, StringComparison.CurrentCultureIgnoreCase) == 0 )
					return type;
			}

			// Unmatched text lands here, and External is also a real member, so callers cannot
			// tell unmatched input from a genuine External text by the result alone.
			return CameraEventType.External;
		}

		/// <summary>
		/// Lists every member's display text in value order. The values now run from 0 to 50
		/// without gaps, so the item at index i is the text for value i, and the last item is "?"
		/// for Device.
		/// </summary>
		public static List<string> GetAllUserStrings()
		{
			var strings = new List<string>();
			foreach (CameraEventType type in Enum.GetValues(typeof(CameraEventType)))
			{
				strings.Add(ToUserString(type));
			}

			return strings;
		}

		/// <summary>
		/// True for every type except the ten listed. A new enum member counts as a camera event
		/// unless it is added to this list.
		/// </summary>
		public static bool IsCameraEvent(this CameraEventType type)
		{
			return type.NotIn(CameraEventType.DiskProblem, CameraEventType.OrionPro, CameraEventType.Sigur, CameraEventType.Gate, CameraEventType.Firesec,
				CameraEventType.UserAction, CameraEventType.Schedule,CameraEventType.HostConnectionLost,CameraEventType.HostConnectionRestored, CameraEventType.RelayDeviceInputPort);
		}

		/// <summary>
		/// Builds a new list on each call, so a caller can change it without affecting other
		/// callers. Only these four types are included.
		/// </summary>
		public static List<CameraEventType> GetIndexable()
		{
			return new List<CameraEventType>()
			{
				CameraEventType.Motion,
				CameraEventType.Face,				
				CameraEventType.Human,				
				CameraEventType.Transport
			};
		}

		/// <summary>
		/// True only for the nineteen listed types. Any type not named here, including any new
		/// member, returns false.
		/// </summary>
		public static bool CannotBeDelayed(this CameraEventType type)
		{
			return type.In(CameraEventType.LPR, CameraEventType.FaceRecognition, CameraEventType.WNR, CameraEventType.TrackEvent, CameraEventType.Motion,
				CameraEventType.POS, CameraEventType.UserAction, CameraEventType.Schedule, CameraEventType.PPEEvent, CameraEventType.PPEDangerAreaEvent,
				CameraEventType.PPEStaffControlEvent, CameraEventType.PPEWeaponEvent, CameraEventType.PPEFireSmokeEvent, CameraEventType.PPEPhoneEvent,
				CameraEventType.PPEPackageEvent, CameraEventType.PPEPeopleActionEvent, CameraEventType.BarCodeEvent, CameraEventType.NNEvent, CameraEventType.NNStaffControlEvent);
		}
	}
}
