using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Class describes <see cref="IExternalModule"/> instance creation.
    /// </summary>
    [Serializable]
    public class ExternalModuleDesc : ICloneable
    {
        /// <summary>
        /// Private ID of module. Same as <see cref="IExternalModule.ID"/>.
        /// </summary>
        public readonly Guid ModuleID;
        /// <summary>
        /// Name of module for representing.
        /// </summary>
        public readonly string ModuleName;
        /// <summary>
        /// Amount of <see cref="CameraModule"/> into general license.
        /// </summary>
        public readonly int LicenseCount;
        /// <summary>
        /// Plugin that registered <see cref="IExternalModule"/>.
        /// </summary>
        public readonly Guid PluginID;
        /// <summary>
        /// Assembly name of module.
        /// </summary>
        public readonly string AssemblyName;
        /// <summary>
        /// Base type of module.
        /// </summary>
        public readonly string TypeName;


        // ===========================================================================================

        public ExternalModuleDesc(Guid moduleId, string moduleName, int licenseCount, Guid pluginId, string assemblyName, string typeName)
        {
            // Name, assembly and type must be non-null. The Guid and count arguments are not
            // checked.
            Kernel.ThrowIfNull(moduleName, assemblyName, typeName);
            ModuleID = moduleId;
            ModuleName = moduleName;
            LicenseCount = licenseCount;
            PluginID = pluginId;
            AssemblyName = assemblyName;
            TypeName = typeName;
        }

        /// <summary>
        /// All fields are readonly and are immutable values or strings, so a field-by-field copy is
        /// a full copy.
        /// </summary>
        public ExternalModuleDesc(ExternalModuleDesc desc)
        {
            if (desc == null)
                throw new ArgumentNullException();

            ModuleID = desc.ModuleID;
            ModuleName = desc.ModuleName;
            LicenseCount = desc.LicenseCount;
            PluginID = desc.PluginID;
            AssemblyName = desc.AssemblyName;
            TypeName = desc.TypeName;
        }

        public object Clone()
        {
            return new ExternalModuleDesc(this);
        }
    }
}
