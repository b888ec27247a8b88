/*
 * Holds a process-wide client Guid, made fresh when the type loads and replaceable later, plus the
 * Kernel-reported version captured once.
 */
using System;

namespace Mivolor.VMS.CSPE
{
	public static class ClientIdentifierHolder
	{
		public static Guid ID { get; private set; }
		public static Version Version { get; private set; }

		static ClientIdentifierHolder()
		{
			ID = Guid.NewGuid();
			Version = Kernel.GetVersion();
		}

		public static void ReNewID()
		{
			ID = Guid.NewGuid();
		}

		public static void SetID(Guid id)
		{
			ID = id;
		}
	}
}
