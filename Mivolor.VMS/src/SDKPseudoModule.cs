/*
 * Provides a fixed, readonly module GUID and the module name "SDK".
 */
using System;

namespace Mivolor.VMS
{
	public static class SDKPseudoModule
	{
		public static readonly Guid ModuleID = new Guid("{D712FF6E-A597-4FC4-9E9F-39CE0023E001}");
		public static string ModuleName { get { return "SDK"; } }
	}
}
