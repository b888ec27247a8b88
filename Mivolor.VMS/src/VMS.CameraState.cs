/*
 * Turns a camera state into localized display text for the user; each of the five enum values maps
 * to its own resource string.
 */
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	/// <summary>
	/// Members take implicit numbers 0 to 4 in declaration order, so inserting or reordering one
	/// renumbers those after it.
	/// </summary>
	public enum CameraStateType
	{
		Disabled,
		Error,
		RecordingIsOff,
		Writing,
		NotWriting
	}

	/// <summary>
	/// Maps a camera state to display text; unlisted states give "?".
	/// </summary>
	public static class CameraStateTypeExtension
	{
		public static string ToUserString(this CameraStateType stateType)
		{
			switch (stateType)
			{
				case CameraStateType.Disabled:
					return Resources.CameraStateType_Disabled;

				case CameraStateType.Error:
					return Resources.CameraStateType_Error;

				case CameraStateType.RecordingIsOff:
					return Resources.CameraStateType_RecordIsOff;

				case CameraStateType.Writing:
					return Resources.CameraStateType_Writing;

				case CameraStateType.NotWriting:
					return Resources.CameraStateType_NotWriting;
			}

			return "?";
		}
	}
}
