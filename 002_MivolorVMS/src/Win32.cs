using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
	/// <summary>
	/// The kernel32 console calls DebugLog makes on Windows.
	/// </summary>
	public static class Win32
	{
		/// <summary>
		/// Attaches the process to the console of the given process; -1 stands for the parent.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool AttachConsole(int dwProcessId);

		/// <summary>
		/// Opens a new console for the process.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool AllocConsole();
	}
}
