/*
 * An immutable record that pairs a loaded plugin DLL's path with its Assembly and exported types;
 * the constructor rejects a null for any of the three.
 */
using System;
using System.Reflection;

namespace Mivolor.VMS
{
    public class PluginAssemblyDesc
    {
        public readonly string FilePath;
        public readonly Assembly Assembly;
        public readonly Type[] Types;

        public PluginAssemblyDesc(string filePath, Assembly assembly, Type[] types)
        {
            Kernel.ThrowIfNull(filePath, assembly, types);
            FilePath = filePath;
            Assembly = assembly;
            Types = types;
        }
    }
}
