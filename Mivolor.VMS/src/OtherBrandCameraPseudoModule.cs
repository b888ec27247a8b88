/*
 * Provides only an ID and a display name, so it is static and does not derive from CameraModule.
 */
using System;

namespace Mivolor.VMS
{
	// A pseudo module, has no config
	
	public static class OtherBrandCameraPseudoModule
	{
		public static readonly Guid ModuleID = new Guid("{CD91FF70-FBB4-431F-988E-3EA09EF1FC35}");

		public static string ModuleName
		{
			get { return Properties.Resources.OtherBrandCameraPseudoModule_ModuleName; }
		}
	}
}
