/*
 * Concrete camera script actions, each a serializable settings object derived from
 * CameraScriptAction that reports a fixed action type, copies itself through a protected copy
 * constructor used by Clone, and compares by the base fields plus its own. Prepare turns a stored
 * action into one ready to run: it clones the action and, for the FTP, TCP and Wiegand actions,
 * substitutes %Variable% tokens from a list such as the one CameraScriptAction.CreateVariables
 * builds; the other actions return an unchanged clone. GetUserParamsDescription gives the short
 * text shown for the action in the editing dialog. The TCP and Wiegand actions also turn their hex
 * text body into bytes with PrepareToSend, which belongs after Prepare for TCP, because a body
 * still holding %...% tokens does not parse as hex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptSaveFrameAction : CameraScriptAction
	{
		/// <summary>
		/// Returns a constant, which matters because the base constructor reads Type before this
		/// constructor body runs, to pick the default repeat interval; SaveFrame is in neither
		/// special list there, so it starts at 5 seconds.
		/// </summary>
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.SaveFrame; }
		}

		/// <summary>
		/// Never null: the setter swaps null for an empty list, and the copy constructor and
		/// OnDeserialized rely on that.
		/// </summary>
		public List<Guid> CameraIds
		{
			get { return _cameraIds; }
			set { _cameraIds = value ?? new List<Guid>(); }
		}
		private List<Guid> _cameraIds = new List<Guid>();

		public bool CurrentCameraOnly { get; set; }
		
		public string Directory 
		{ 
			get { return _directory; }
			set { _directory = value ?? string.Empty; }
		}
		private string _directory = string.Empty;

		/// <summary>
		/// Only values above zero reach GetUserParamsDescription; zero or less leaves the size out
		/// of the description.
		/// </summary>
		public int MaxDirectorySizeMb { get; set; }

		public bool DrawZoneAndBlob { get; set; }

		/// <summary>
		/// The repeat interval has already been set by the base constructor from Type; only
		/// CurrentCameraOnly needs a non-default value here.
		/// </summary>
		public CameraScriptSaveFrameAction()
		{
			CurrentCameraOnly = true;
		}

		/// <summary>
		/// Assigns through the property setters, so the null guards run again; the base copy
		/// constructor copies the repeat settings.
		/// </summary>
		protected CameraScriptSaveFrameAction(CameraScriptSaveFrameAction action)
			:base(action)
		{
			CameraIds = action.CameraIds.CreateItemsCopy();
			CurrentCameraOnly = action.CurrentCameraOnly;
			Directory = action.Directory;
			MaxDirectorySizeMb = action.MaxDirectorySizeMb;
			DrawZoneAndBlob = action.DrawZoneAndBlob;
		}

		/// <summary>
		/// Prepare builds the runnable action from this clone, so a field added to this class must
		/// also be copied in the copy constructor or the prepared action will lose it.
		/// </summary>
		public override object Clone() { return new CameraScriptSaveFrameAction(this); }

		/// <summary>
		/// The cast is reached only after base.Equals has matched Type, and each action class in
		/// this file reports a different Type, so obj is already this class here.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(!base.Equals(obj)) 
				return false;

			var action = (CameraScriptSaveFrameAction) obj;
			return 
				CameraIds.AreItemsEqual(action.CameraIds) &&
				CurrentCameraOnly == action.CurrentCameraOnly && 
				Directory == action.Directory &&
				MaxDirectorySizeMb == action.MaxDirectorySizeMb &&
				DrawZoneAndBlob == action.DrawZoneAndBlob;
		}

		/// <summary>
		/// Hashes by ID only, through CameraScriptAction; the fields compared in Equals do not
		/// enter the hash.
		/// </summary>
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Saving a frame uses no variables, so the list is ignored and the prepared action is a
		/// plain clone.
		/// </summary>
		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			return (CameraScriptSaveFrameAction) Clone();
		}

		/// <summary>
		/// Example: Directory "frames" with MaxDirectorySizeMb 500 gives "frames, 500" followed by
		/// the megabyte unit text.
		/// </summary>
		public override string GetUserParamsDescription()
		{
			var result = Directory;
			if(MaxDirectorySizeMb > 0)
				result += string.Format(", {0}{1}", MaxDirectorySizeMb, DiskSizeUnit.MByte.ToUserString());

			return result;
		}

		/// <summary>
		/// Runs after binary deserialization, which skips field initializers; when the stored data
		/// has no camera list, _cameraIds comes back null, and this restores an empty list and sets
		/// CurrentCameraOnly to true.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		// ReSharper disable UnusedMember.Local
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		// ReSharper restore UnusedMember.Local
		{
			if (_cameraIds == null)
			{
				_cameraIds = new List<Guid>();
				CurrentCameraOnly = true;
			}
		}
	}

	[Serializable]
	public class CameraScriptDisableFrameSkippingAction : CameraScriptAction
	{
		/// <summary>
		/// Not in either special list of the base, so the default repeat interval is 5 seconds.
		/// </summary>
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.DisableFrameSkipping; }
		}

		public List<Guid> CameraIds
		{
			get { return _cameraIds; }
			set { _cameraIds = value ?? new List<Guid>(); }
		}
		private List<Guid> _cameraIds = new List<Guid>();

		public bool CurrentCameraOnly { get; set; }

		public int LengthInSec { get; set; }

		/// <summary>
		/// Defaults: current camera only and a length of 10 seconds.
		/// </summary>
		public CameraScriptDisableFrameSkippingAction()
		{
			CurrentCameraOnly = true;
			LengthInSec = 10;
		}

		protected CameraScriptDisableFrameSkippingAction(CameraScriptDisableFrameSkippingAction action)
			: base(action)
		{
			CameraIds = action.CameraIds.CreateItemsCopy();
			CurrentCameraOnly = action.CurrentCameraOnly;
			LengthInSec = action.LengthInSec;
		}

		public override object Clone() { return new CameraScriptDisableFrameSkippingAction(this); }

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var action = (CameraScriptDisableFrameSkippingAction)obj;
			return
			CameraIds.AreItemsEqual(action.CameraIds) &&
			CurrentCameraOnly == action.CurrentCameraOnly &&
			LengthInSec == action.LengthInSec;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			return (CameraScriptDisableFrameSkippingAction)Clone();
		}

		/// <summary>
		/// Float division keeps fractions so that % 1 == 0 finds a whole unit, tried from hours
		/// down: 7200 gives 2 hours, 600 gives 10 minutes, 90 gives 1.5 minutes and 0.025 hours and
		/// falls back to "90" seconds; zero and negative lengths fail both &gt; 0 tests and are
		/// shown in seconds.
		/// </summary>
		public override string GetUserParamsDescription()
		{
			var minutes = LengthInSec / 60f;
			var hours = minutes / 60f;
			if (hours > 0 && hours % 1 == 0) return hours.ToString("f0") + " " + Resources.Abberviation_Hour;
			if (minutes > 0 && minutes % 1 == 0) return minutes.ToString("f0") + " " + Resources.Abberviation_Minute;
			return LengthInSec + " " + Resources.Abberviation_Second;
		}
	}

	[Serializable]
	public class CameraScriptUploadFrameToFtpAction : CameraScriptAction
	{
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.UploadFrameToFtp; }
		}

		public List<Guid> CameraIds
		{
			get { return _cameraIds; }
			set { _cameraIds = value ?? new List<Guid>(); }
		}
		private List<Guid> _cameraIds = new List<Guid>();

		public bool CurrentCameraOnly { get; set; }

		/// <summary>
		/// The only field this action's Prepare runs through variable substitution; UserName and
		/// Password stay as stored.
		/// </summary>
		public string Uri
		{
			get { return _uri; }
			set { _uri = value ?? string.Empty; }
		}
		private string _uri = string.Empty;

		public string UserName
		{
			get { return _userName; }
			set { _userName = value ?? string.Empty; }
		}
		private string _userName = string.Empty;

		public string Password
		{
			get { return _password; }
			set { _password = value ?? string.Empty; }
		}
		private string _password = string.Empty;

		public bool UsePassiveMode { get; set; }

		public bool DrawZoneAndBlob { get; set; }

		public CameraScriptUploadFrameToFtpAction()
		{
			CurrentCameraOnly = true;
		}

		protected CameraScriptUploadFrameToFtpAction(CameraScriptUploadFrameToFtpAction action)
			:base(action)
		{
			CameraIds = action.CameraIds.CreateItemsCopy();
			CurrentCameraOnly = action.CurrentCameraOnly;
			Uri = action.Uri;
			UserName = action.UserName;
			Password = action.Password;
			UsePassiveMode = action.UsePassiveMode;
			DrawZoneAndBlob = action.DrawZoneAndBlob;
		}

		public override object Clone() { return new CameraScriptUploadFrameToFtpAction(this); }

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj)) 
				return false;

			var action = (CameraScriptUploadFrameToFtpAction)obj;
			return
				CameraIds.AreItemsEqual(action.CameraIds) &&
				CurrentCameraOnly == action.CurrentCameraOnly &&
				Uri == action.Uri &&
				UserName == action.UserName &&
				Password == action.Password &&
				UsePassiveMode == action.UsePassiveMode &&
				DrawZoneAndBlob == action.DrawZoneAndBlob;
		}

		public override int GetHashCode() 
		{ 
			return base.GetHashCode();
		}

		/// <summary>
		/// Substitution happens on the clone, so the stored action keeps its %Variable% tokens for
		/// later events; e.g. a Uri ending in "/%CameraName%/" becomes "/Gate/" when the CameraName
		/// variable holds "Gate". A null list throws ArgumentNullException.
		/// </summary>
		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			var action = (CameraScriptUploadFrameToFtpAction)Clone();
			action.Uri = ReplaceVariablesWithValues(action.Uri, variables);
			return action;
		}

		/// <summary>
		/// Returns the stored Uri, tokens included.
		/// </summary>
		public override string GetUserParamsDescription()
		{
			return Uri;
		}

		/// <summary>
		/// Same restore as in the frame saving action: a null camera list after deserialization
		/// becomes empty, with CurrentCameraOnly set to true.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		// ReSharper disable UnusedMember.Local
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		// ReSharper restore UnusedMember.Local
		{
			if (_cameraIds == null)
			{
				_cameraIds = new List<Guid>();
				CurrentCameraOnly = true;
			}
		}
	}

	[Serializable]
	public class CameraScriptSwitchToBaseStreamAction : CameraScriptAction
	{
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.SwitchToBaseStream; }
		}

		public List<Guid> CameraIds
		{
			get { return _cameraIds; }
			set { _cameraIds = value ?? new List<Guid>(); }
		}
		private List<Guid> _cameraIds = new List<Guid>();

		public bool CurrentCameraOnly { get; set; }

		/// <summary>
		/// Same meaning and default (10) as in the frame skipping action.
		/// </summary>
		public int LengthInSec { get; set; }

		public CameraScriptSwitchToBaseStreamAction()
		{
			CurrentCameraOnly = true;
			LengthInSec = 10;
		}

		protected CameraScriptSwitchToBaseStreamAction(CameraScriptSwitchToBaseStreamAction action)
			:base(action)
		{
			CameraIds = action.CameraIds.CreateItemsCopy();
			CurrentCameraOnly = action.CurrentCameraOnly;
			LengthInSec = action.LengthInSec;
		}

		public override object Clone() { return new CameraScriptSwitchToBaseStreamAction(this); }

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var action = (CameraScriptSwitchToBaseStreamAction)obj;
			return
				CameraIds.AreItemsEqual(action.CameraIds) &&
				CurrentCameraOnly == action.CurrentCameraOnly &&
				LengthInSec == action.LengthInSec;
		}

		public override int GetHashCode() 
		{ 
			return base.GetHashCode();
		}

		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			return (CameraScriptSwitchToBaseStreamAction) Clone();
		}

		/// <summary>
		/// Same unit choice as the frame skipping action: 3600 shows as 1 hour, 120 as 2 minutes,
		/// 45 as 45 seconds.
		/// </summary>
		public override string GetUserParamsDescription()
		{
			var minutes = LengthInSec / 60f;
			var hours = minutes / 60f;
			if (hours > 0 && hours % 1 == 0) return hours.ToString("f0") + " " + Resources.Abberviation_Hour;
			if (minutes > 0 && minutes % 1 == 0) return minutes.ToString("f0") + " " + Resources.Abberviation_Minute;
			return LengthInSec + " " + Resources.Abberviation_Second;
		}
	}

	[Serializable]
	public class CameraScriptSetIORelayPortAction : CameraScriptAction
	{
		/// <summary>
		/// SetIORelayPort is in the base's zero list, so this action starts with a repeat interval
		/// of 0.
		/// </summary>
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.SetIORelayPort; }
		}

		public string Address
		{
			get { return _address; }
			set { _address = value ?? string.Empty; }
		}
		private string _address = string.Empty;

		public string UserName
		{
			get { return _userName; }
			set { _userName = value ?? string.Empty; }
		}
		private string _userName = string.Empty;

		public string Password
		{
			get { return _password; }
			set { _password = value ?? string.Empty; }
		}
		private string _password = string.Empty;

		/// <summary>
		/// Clamped to at least 1 with no upper bound: 0 or -5 become 1.
		/// </summary>
		public int Port
		{
			get { return _port; }
			set { _port = value < 1 ? 1 : value; }
		}
		private int _port = 1;

		public bool Value { get; set; }

		public RelayDeviceType DeviceType { get; set; }

		public CameraScriptSetIORelayPortAction() 
		{ 
		}

		protected CameraScriptSetIORelayPortAction(CameraScriptSetIORelayPortAction action) 
			:base(action)
		{
			Address = action.Address;
			UserName = action.UserName;
			Password = action.Password;
			Port = action.Port;
			Value = action.Value;
			DeviceType = action.DeviceType;
		}

		public override object Clone() { return new CameraScriptSetIORelayPortAction(this); }

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var action = (CameraScriptSetIORelayPortAction)obj;
			return
				Address == action.Address &&
				UserName == action.UserName &&
				Password == action.Password &&
				Port == action.Port &&
				Value == action.Value &&
				DeviceType == action.DeviceType;
		}

		public override int GetHashCode() 
		{ 
			return base.GetHashCode();
		}

		/// <summary>
		/// No field is substituted; address, credentials and port are used as stored.
		/// </summary>
		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			return (CameraScriptSetIORelayPortAction)Clone();
		}

		/// <summary>
		/// Example: Address "relay1", Port 3 and Value true give "relay1, 3 -&gt; 1".
		/// </summary>
		public override string GetUserParamsDescription()
		{
			return string.Format("{0}, {1} -> {2}", Address, Port, Value ? "1" : "0");
		}
	}

	[Serializable]
	public class CameraScriptPauseAction : CameraScriptAction
	{
		/// <summary>
		/// Pause is in the base's zero list, so its default repeat interval is 0.
		/// </summary>
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.Pause; }
		}

		/// <summary>
		/// In milliseconds, default 1000; the setter accepts any int.
		/// </summary>
		public int LengthInMs { get; set; }

		public CameraScriptPauseAction()
		{
			LengthInMs = 1000;
		}

		protected CameraScriptPauseAction(CameraScriptPauseAction action)
			: base(action)
		{
			LengthInMs = action.LengthInMs;
		}

		public override object Clone() { return new CameraScriptPauseAction(this); }

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var action = (CameraScriptPauseAction)obj;
			return LengthInMs == action.LengthInMs;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			return (CameraScriptPauseAction)Clone();
		}

		public override string GetUserParamsDescription()
		{
			return LengthInMs + " " + Resources.Abberviation_Millisecond;
		}
	}

	[Serializable]
	public class CameraScriptTcpRequestAction : CameraScriptAction
	{
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.TcpRequest; }
		}

		public string Address
		{
			get { return _address; }
			set { _address = value ?? string.Empty; }
		}
		private string _address = string.Empty;

		/// <summary>
		/// Passed through LimitToRange with bounds 1 and 65535; default 1000.
		/// </summary>
		public int Port
		{
			get { return _port; }
			set { _port = value.LimitToRange(1, 65535); }
		}
		private int _port = 1000;

		/// <summary>
		/// Hex text: bytes written as hex tokens separated by whitespace, which PrepareToSend turns
		/// into bytes.
		/// </summary>
		public string RequestBody 
		{
			get { return _requestBody; }
			set { _requestBody = value ?? string.Empty; }
		}
		private string _requestBody = string.Empty;

		public CameraScriptTcpRequestAction()
		{
		}

		protected CameraScriptTcpRequestAction(CameraScriptTcpRequestAction action)
			: base(action)
		{
			Address = action.Address;
			Port = action.Port;
			RequestBody = action.RequestBody;
		}

		public override object Clone() { return new CameraScriptTcpRequestAction(this); }

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var action = (CameraScriptTcpRequestAction)obj;
			return
				Address == action.Address &&
				Port == action.Port &&
				RequestBody == action.RequestBody;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Address gets plain text substitution, but the body gets each value as ASCII hex through
		/// ReplaceVariablesWithValuesInHex, so the body stays hex text for PrepareToSend.
		/// </summary>
		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			var action = (CameraScriptTcpRequestAction) Clone();
			action.Address = ReplaceVariablesWithValues(action.Address, variables);
			action.RequestBody = ReplaceVariablesWithValuesInHex(action.RequestBody, variables);
			return action;
		}

		public override string GetUserParamsDescription()
		{
			return string.Concat(Address, ":", Port);
		}

		/// <summary>
		/// Splits the body on spaces, tabs, CR and LF, dropping empty pieces; a token of one or two
		/// characters is one byte, a longer one is read two digits at a time. Example: "1 ABC"
		/// gives 0x01, then 0x0A, 0xBC. A non-hex character makes byte.Parse throw FormatException;
		/// an empty body gives an empty array.
		/// </summary>
		public byte[] PrepareToSend()
		{
			var requestBodyStrings = RequestBody.Split(new [] { '\r', '\t', '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			var bytes = new List<byte>();
			foreach (var bodyString in requestBodyStrings)
			{
				if (bodyString.Length <= 2)
				{
					var b = byte.Parse(bodyString, System.Globalization.NumberStyles.HexNumber);
					bytes.Add(b);
				}
				else
				{
					// Left padding keeps the pairs aligned from the right: "ABC" reads as 0A BC,
					// not AB then C.
					var bs = bodyString.Length % 2 == 0 ? bodyString : "0" + bodyString;
					for (var i = 0; i < bs.Length/2; i++)
					{
						var b = byte.Parse(bs.Substring(i*2, 2), System.Globalization.NumberStyles.HexNumber);
						bytes.Add(b);
					}
				}
			}

			return bytes.ToArray();
		}

		/// <summary>
		/// Same token pattern as the base ReplaceVariablesWithValues, but each value goes through
		/// StringToHex first; e.g. the value "12" is inserted as "3132".
		/// </summary>
		private string ReplaceVariablesWithValuesInHex(string text, List<CameraScriptVariableValue> variables)
		{
			if (text == null || variables == null)
				throw new ArgumentNullException();

			var result = text;
			foreach (var variable in variables)
				result = result.Replace("%" + variable.Type + "%", StringToHex(variable.GetValueAsString()), StringComparison.OrdinalIgnoreCase);

			return result;
		}

		/// <summary>
		/// Encodes with ASCII and writes each byte as two uppercase hex digits, so the output is
		/// twice as long as the byte count; characters outside ASCII become '?' (3F) under
		/// Encoding.ASCII.
		/// </summary>
		private string StringToHex(string value)
		{
			var result = new StringBuilder();
			foreach (var b in Encoding.ASCII.GetBytes(value))
				result.Append(b.ToString("X2"));

			return result.ToString();
		}
	}

	[Serializable]
	public class CameraScriptCallPtzPresetAction : CameraScriptAction
	{
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.CallPtzPreset; }
		}

		public List<Guid> CameraIds
		{
			get { return _cameraIds; }
			set { _cameraIds = value ?? new List<Guid>(); }
		}
		private List<Guid> _cameraIds = new List<Guid>();

		public bool CurrentCameraOnly { get; set; }
		
		/// <summary>
		/// Passed through LimitToRange with bounds 1 and 255; default 1.
		/// </summary>
		public int PresetNumber
		{
			get { return _presetNumber; }
			set { _presetNumber = value.LimitToRange(1, 255); }
		}
		private int _presetNumber = 1;

		public CameraScriptCallPtzPresetAction()
		{
			CurrentCameraOnly = true;
		}

		protected CameraScriptCallPtzPresetAction(CameraScriptCallPtzPresetAction action)
			:base(action)
		{
			CameraIds = action.CameraIds.CreateItemsCopy();
			CurrentCameraOnly = action.CurrentCameraOnly;
			PresetNumber = action.PresetNumber;
		}

		public override object Clone() { return new CameraScriptCallPtzPresetAction(this); }

		public override bool Equals(object obj)
		{
			if(!base.Equals(obj)) 
				return false;

			var action = (CameraScriptCallPtzPresetAction) obj;
			return 
				CameraIds.AreItemsEqual(action.CameraIds) &&
				CurrentCameraOnly == action.CurrentCameraOnly && 
				PresetNumber == action.PresetNumber;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			return (CameraScriptCallPtzPresetAction) Clone();
		}

		public override string GetUserParamsDescription()
		{
			return PresetNumber.ToString();
		}
	}

	[Serializable]
	public class CameraScriptWiegandRequestAction : CameraScriptAction
	{
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.WiegandRequest; }
		}

		public string Address
		{
			get { return _address; }
			set { _address = value ?? string.Empty; }
		}
		private string _address = string.Empty;

		/// <summary>
		/// Passed through LimitToRange with bounds 1 and 65535; default 5000.
		/// </summary>
		public int Port
		{
			get { return _port; }
			set { _port = value.LimitToRange(1, 65535); }
		}
		private int _port = 5000;

		public string RequestBody 
		{
			get { return _requestBody; }
			set { _requestBody = value ?? string.Empty; }
		}
		private string _requestBody = string.Empty;

		public CameraScriptWiegandRequestAction()
		{
		}

		protected CameraScriptWiegandRequestAction(CameraScriptWiegandRequestAction action)
			: base(action)
		{
			Address = action.Address;
			Port = action.Port;
			RequestBody = action.RequestBody;
		}

		public override object Clone() { return new CameraScriptWiegandRequestAction(this); }

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj)) 
				return false;

			var action = (CameraScriptWiegandRequestAction) obj;
			return 
				Address == action.Address && Port == action.Port && RequestBody == action.RequestBody;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Unlike the TCP action, both Address and RequestBody get plain text substitution, so
		/// values land in the body as their string form, not as hex.
		/// </summary>
		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			var action = (CameraScriptWiegandRequestAction) Clone();
			action.Address = ReplaceVariablesWithValues(action.Address, variables);
			action.RequestBody = ReplaceVariablesWithValues(action.RequestBody, variables);
			return action;
		}

		public override string GetUserParamsDescription()
		{
			return string.Concat(Address, ":", Port);
		}

		/// <summary>
		/// Same parsing as the TCP action's PrepareToSend: whitespace-separated hex tokens, short
		/// tokens as one byte, longer ones left-padded to even length and read in pairs.
		/// </summary>
		public byte[] PrepareToSend()
		{
			var requestBodyStrings = RequestBody.Split(new[] { '\r', '\t', '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			var bytes = new List<byte>();
			foreach (var bodyString in requestBodyStrings)
			{
				if (bodyString.Length <= 2)
				{
					var b = byte.Parse(bodyString, System.Globalization.NumberStyles.HexNumber);
					bytes.Add(b);
				}
				else
				{
					var bs = bodyString.Length % 2 == 0 ? bodyString : "0" + bodyString;
					for (var i = 0; i < bs.Length / 2; i++)
					{
						var b = byte.Parse(bs.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
						bytes.Add(b);
					}
				}
			}

			return bytes.ToArray();
		}
	}

	[Serializable]
	public class CameraScriptExecuteCodeAction : CameraScriptAction
	{
		public override CameraScriptActionType Type
		{
			get { return CameraScriptActionType.ExecuteCode; }
		}

		public string Code
		{
			get { return _code; }
			set { _code = value ?? string.Empty; }
		}
		private string _code = string.Empty;

		/// <summary>
		/// Starts from the default code text held in the resources.
		/// </summary>
		public CameraScriptExecuteCodeAction()
		{
			Code = Resources.CameraScriptExecuteCodeAction_DefaultCode;
		}

		protected CameraScriptExecuteCodeAction(CameraScriptExecuteCodeAction action)
			:base(action)
		{
			Code = action.Code;
		}

		public override object Clone() { return new CameraScriptExecuteCodeAction(this); }

		public override bool Equals(object obj)
		{
			if(!base.Equals(obj)) 
				return false;

			var action = (CameraScriptExecuteCodeAction) obj;
			return Code == action.Code;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Code is not substituted; the prepared action is a plain clone.
		/// </summary>
		public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
		{
			return (CameraScriptExecuteCodeAction) Clone();
		}

		/// <summary>
		/// Returns an empty description, so the editor shows no parameters for this action.
		/// </summary>
		public override string GetUserParamsDescription()
		{
			return string.Empty;
		}
	}
}
