using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Flags checked with HasPermissions. Full is every view right, and Granted, the value GetRole reads
	/// as a granted role, equals Full, the value SetRole stores.
	/// </summary>
	[Flags]
	public enum AccessPermissions
	{
		None = 0,
		LifeView = 1,
		ArchiveView = 2,
		Full = LifeView | ArchiveView,
		Granted = Full
	}
}
