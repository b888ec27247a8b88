/*
 * Detects the operating system platform, whether the process runs on Mono, and the Mono version.
 * All of these are computed once in the static constructor and exposed as read-only statics. The
 * Linux build setting is a separate compile-time constant. ThrowIfNotWindows and ThrowIfNotLinux
 * use that constant, not the platform detected at runtime.
 */
using System;
using System.Reflection;

namespace Mivolor.VMS
{
	public static class PlatformHelper
	{
		#region ================== PUBLIC ==================

		public static readonly bool IsCompiledForLinux;
		public static readonly bool IsRunningOnMono;
		public static readonly bool IsRunningOnLinux;
		
		public static readonly PlatformID PlatformID;
		public static readonly Version MonoVersion;

		#endregion

		#region ================== PRIVATE ==================

		private const bool COMPILE_FOR_LINUX = false;

		#endregion

		#region ================== PUBLIC (constructor) ==================

		static PlatformHelper()
		{
			IsCompiledForLinux = COMPILE_FOR_LINUX;

			// Any exception during detection leaves the defaults of a Windows NT process without
			// Mono and version 0.0, so type initialization itself never fails.
			try
			{
				PlatformID = Environment.OSVersion.Platform;
				IsRunningOnLinux = IsLinuxOrMacOS(PlatformID);
				// Mono is recognised by whether the type Mono.Runtime can be resolved.
				IsRunningOnMono = (Type.GetType("Mono.Runtime") != null);
				MonoVersion = GetMonoVersion();
			}
			catch
			{
				PlatformID = PlatformID.Win32NT;
				IsRunningOnLinux = false;
				IsRunningOnMono = false;
				MonoVersion = new Version(0, 0);
			}
		}

		#endregion

		#region ================== PUBLIC ==================

		public static void ThrowIfNotWindows()
		{
			if (IsCompiledForLinux)
				throw new PlatformNotSupportedException();
		}

		public static void ThrowIfNotLinux()
		{
			if (!IsCompiledForLinux)
				throw new PlatformNotSupportedException();
		}

		public static bool IsMonoV5OrOlder()
		{
			// Major version 0 means Mono was not found, so the result is false. A Mono 5.x version
			// gives true and a 6.x version gives false.
			return (MonoVersion.Major != 0) && (MonoVersion.Major <= 5);
		}

		/// <summary>
		/// Returns true for Unix, for MacOSX, and for the raw value 128.
		/// </summary>
		public static bool IsLinuxOrMacOS(PlatformID platformId)
		{
			return
				platformId.In(PlatformID.Unix, PlatformID.MacOSX) ||
				((int)platformId == 128); // Значение "128" платформы "Unix" для старых версий Mono
		}

		#endregion

		#region ================== PRIVATE ==================

		private static Version GetMonoVersion()
		{
			// The version stays 0.0 when Mono.Runtime or its GetDisplayName method is missing.
			var version = new Version(0, 0);

			var type = Type.GetType("Mono.Runtime");
			if (type != null)
			{
				// GetDisplayName is a non-public static method, so it can only be reached through
				// reflection with these binding flags.
				var method = type.GetMethod("GetDisplayName", BindingFlags.Static | BindingFlags.NonPublic);
				if (method != null)
				{
					var displayName = (method.Invoke(null, null) ?? string.Empty).ToString();
					// Only the text before the first space is kept for parsing, for example
					// "5.18.0 (extra)" becomes "5.18.0".
					var index = displayName.IndexOf(' ');
					if (index != -1)
						displayName = displayName.Substring(0, index);
					Version.TryParse(displayName, out version);
				}
			}

			return version;
		}

		#endregion

	}
}
