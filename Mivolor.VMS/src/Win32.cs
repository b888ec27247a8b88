using System;
using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
	/// <summary>
	/// The kernel32 calls made on Windows: console (DebugLog), library loading (LibraryModule).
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

		/// <summary>
		/// Loads a native library into the process; IntPtr.Zero on failure (see GetLastError).
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern IntPtr LoadLibrary(string fileName);
	}
}
