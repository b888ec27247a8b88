/*
 * An immutable description of an external action, identified by a plugin Guid together with an
 * assembly name and a type name. The copy constructor and Clone produce field-for-field copies.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class ExternalActionDesc : ICloneable
	{
		public readonly Guid PluginID;
		public readonly string AssemblyName;
		public readonly string TypeName;

		#region ================== PUBLIC ==================

		public ExternalActionDesc(Guid pluginId, string assemblyName, string typeName)
		{
			// Both names must be non-null. Any Guid, including Guid.Empty, is accepted.
			if ((assemblyName == null) || (typeName == null))
				throw new ArgumentNullException();

			this.PluginID = pluginId;
			this.AssemblyName = assemblyName;
			this.TypeName = typeName;
		}

		public ExternalActionDesc(ExternalActionDesc desc)
		{
			if (desc == null)
				throw new ArgumentNullException();

			this.PluginID = desc.PluginID;
			this.AssemblyName = desc.AssemblyName;
			this.TypeName = desc.TypeName;
		}
		
		public object Clone()
		{
			return new ExternalActionDesc(this);
		}

		#endregion

	}
}
