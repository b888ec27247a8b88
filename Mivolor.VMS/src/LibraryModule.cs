using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
	/// <summary>
	/// Loads module files (.NET assemblies and native libraries) into the process.
	/// </summary>
	public static class LibraryModule
	{
		#region ================== PRIVATE ==================

		private const int RTLD_NOW = 2;
		private const int RTLD_GLOBAL = 0x100;

		[DllImport("libdl.so.2")]
		private static extern IntPtr dlopen(string fileName, int flags);

		[DllImport("libdl.so.2")]
		private static extern IntPtr dlerror();

		#endregion

		#region ================== PUBLIC ==================

		/// <summary>
		/// Subfolder of a module directory that holds the modules for the running process's bitness.
		/// </summary>
		public static string GetArchitectureSubDirectory()
		{
			return Environment.Is64BitProcess ? "x64" : "x86";
		}

		/// <summary>
		/// Loads a .NET assembly with Assembly.LoadFrom, any other file as a native library.
		/// Throws when the file is missing or cannot be loaded.
		/// </summary>
		public static void LoadModule(string path)
		{
			if (!File.Exists(path))
				throw new FileNotFoundException("Module not found.", path);

			if (IsAssembly(path))
			{
				Assembly.LoadFrom(path);
			}
			else if (PlatformHelper.IsRunningOnLinux)
			{
				if (dlopen(path, RTLD_NOW | RTLD_GLOBAL) == IntPtr.Zero)
					throw new DllNotFoundException("Cannot load module " + path + ": " + Marshal.PtrToStringAnsi(dlerror()));
			}
			else
			{
				if (Win32.LoadLibrary(path) == IntPtr.Zero)
					throw new DllNotFoundException("Cannot load module " + path + ".", new Win32Exception(Marshal.GetLastWin32Error()));
			}
		}

		#endregion

		#region ================== PRIVATE ==================

		/// <summary>
		/// A file without CLI metadata (a native library) gives BadImageFormatException.
		/// </summary>
		private static bool IsAssembly(string path)
		{
			try
			{
				AssemblyName.GetAssemblyName(path);
				return true;
			}
			catch (BadImageFormatException)
			{
				return false;
			}
		}

		#endregion
	}
}
