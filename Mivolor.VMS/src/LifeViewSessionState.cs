/*
 * Serializable holder for a session Guid, average FPS and delay in milliseconds.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class LifeViewSessionState
	{
		public Guid	SessionID { get; set; }
		public int	AverageFps{ get; set; }
		public int	DelayMs	{ get; set; }
		
		public LifeViewSessionState() {}
	}
}
