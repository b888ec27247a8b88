using System;

namespace Mivolor.VMS
{
	// A pseudo module, has no config

	public static class MicrophonePseudoModule
	{
		/// <summary>
		/// The first client version that knows microphones; older clients get view profiles without
		/// microphone states (OldVersionSupportHelper.ProcessViewProfile). The code names no version
		/// for it; this is the gate of the first audio script action.
		/// </summary>
		public static readonly Version MinimumVersion = new Version(2, 1, 3, 134);
	}
}
