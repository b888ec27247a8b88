/*
 * Loads every DLL in the modules folder under Kernel.Directory once and records each one as a
 * PluginAssemblyDesc in a shared static list. TryCreateAction and TryCreateModule search that list
 * for the assembly full name and type full name given in a descriptor, then instantiate the type.
 * TryCreatePlugins instantiates each IPlugin type in one descriptor and initializes it with a
 * context built from the plugin's ID. Initialize must run first; until then the list is empty, so
 * lookups return null. Load and creation failures are logged to PluginLog and reported as null, an
 * empty or partial list, or false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Mivolor.VMS
{
    /// <summary>
    /// Initializer and helper for DLLs from directory "&lt;VMS&gt;modules".
    /// </summary>
    public static class PluginInitializer
    {
        /// <summary>
        /// Guards _isInitialized and _assemblyDescs during loading and during the type lookups.
        /// </summary>
        private static object _syncRoot = new object();
        /// <summary>
        /// Once set to true it is never reset, so the folder is scanned at most once per process.
        /// </summary>
        private static bool _isInitialized;
        private static List<PluginAssemblyDesc> _assemblyDescs = new List<PluginAssemblyDesc>();


        // ===========================================================================================

        /// <summary>
        /// Initializes all external plugins from directory.
        /// </summary>
        public static bool Initialize()
        {
            try
            {
                string path = Path.Combine(Kernel.Directory, "modules");
                // If the folder is missing, nothing is loaded and the flag stays false, yet true
                // is still returned. A later call can then load the folder once it exists.
                if (Directory.Exists(path))
                {
                    lock (_syncRoot)
                    {
                        // The flag is set before loading, so the folder is loaded once; a file
                        // that cannot be loaded is logged and skipped.
                        if (!_isInitialized)
                        {
                            _isInitialized = true;

                            // Registered before any file is loaded, so dependencies needed while
                            // the types are read can be found in the same folder.
                            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                            string[] filePaths = Directory.GetFiles(path, "*.dll");
                            foreach (string filePath in filePaths)
                            {
                                try
                                {
                                    LoadPluginsFromFile(filePath);
                                }
                                catch (Exception err)
                                {
                                    PluginLog.Default.WriteErrorFormated(err, "Cannot load assembly {0}.", filePath);
                                }
                            }
                        }
                    }
                }

                // Returns true even if some files failed to load; only an exception outside the
                // per-file handler yields false.
                return true;
            }
            catch (Exception err)
            {
                PluginLog.Default.WriteError("Cannot initialize plugins.", err);
                return false;
            }
        }

        /// <summary>
        /// Returns all detected external plugins.
        /// </summary>
        public static List<PluginAssemblyDesc> GetDescriptors()
        {
            // Returns a new list, so callers can iterate or change it without affecting the shared
            // list; the descriptors themselves are shared.
            return new List<PluginAssemblyDesc>(_assemblyDescs);
        }

        /// <summary>
        /// Tries to create instance of <see cref="IExternalAction"/> implementation.
        /// </summary>
        /// <returns>Instance of <see cref="IExternalAction"/> implementation, null if cannot create instance.</returns>
        public static IExternalAction TryCreateAction(ExternalActionDesc desc)
        {
            if (desc != null)
            {
                lock (_syncRoot)
                {
                    try
                    {
                        foreach (PluginAssemblyDesc ad in _assemblyDescs)
                        {
                            // The name must match the assembly's full display name exactly, for
                            // example "Vendor.Lib, Culture=neutral, PublicKeyToken=null", and
                            // TypeName must be the namespace-qualified type name. The first match
                            // wins.
                            if (ad.Assembly.FullName == desc.AssemblyName)
                            {
                                foreach (Type type in ad.Types)
                                {
                                    if (type.FullName == desc.TypeName)
                                    {
                                        // Activator needs a public parameterless constructor. If
                                        // the type lacks one or does not implement the interface,
                                        // the exception is logged below and null is returned.
                                        return (IExternalAction)Activator.CreateInstance(type);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        PluginLog.Default.WriteErrorFormated(err, "Cannot create external action: {0}/{1}/{2}.", desc.PluginID, desc.AssemblyName, desc.TypeName);
                    }
                }
            }

            // Null is returned when desc is null, when nothing matches, or when creation failed.
            return null;
        }

        /// <summary>
        /// Tries to create all implementations of <see cref="IPlugin"/> from <see cref="PluginAssemblyDesc"/>.
        /// </summary>
        public static List<IPlugin> TryCreatePlugins(PluginAssemblyDesc desc, Func<Guid, IApiContext> contextCreateFunc)
        {
            List<IPlugin> list = new List<IPlugin>();

            if (desc != null && contextCreateFunc != null)
            {
                try
                {
                    foreach (Type type in desc.Types)
                    {
                        // GetInterfaces also lists inherited interfaces, so derived types of an
                        // IPlugin class match too. An exception from any type ends the loop, but
                        // plugins created before it stay in the returned list.
                        if (Array.IndexOf(type.GetInterfaces(), typeof(IPlugin)) > -1)
                        {
                            IPlugin plugin = (IPlugin)Activator.CreateInstance(type);

                            // Each plugin gets its own context, built from its ID before
                            // Initialize is called.
                            IApiContext context = contextCreateFunc(plugin.ID);
                            plugin.Initialize(context);
                            list.Add(plugin);

                            PluginLog.Default.WriteDebugFormated("Plugin loaded.\r\nID = {0}\r\nName = {1}\r\nDescription = {2}.", plugin.ID, plugin.Name, plugin.Description);
                        }
                    }
                }
                catch (Exception err)
                {
                    PluginLog.Default.WriteErrorFormated(err, "Cannot load plugin {0}.", desc.FilePath);
                }
            }

            return list;
        }

        /// <summary>
        /// Tries to create instance of <see cref="IExternalModule"/>.
        /// </summary>
        /// <returns>Instance of <see cref="IExternalModule"/>, null if cannot create instance.</returns>
        public static IExternalModule TryCreateModule(ExternalModuleDesc desc)
        {
            if (desc != null)
            {
                lock (_syncRoot)
                {
                    try
                    {
                        foreach (PluginAssemblyDesc ad in _assemblyDescs)
                        {
                            if (ad.Assembly.FullName == desc.AssemblyName)
                            {
                                foreach (Type type in ad.Types)
                                {
                                    if (type.FullName == desc.TypeName)
                                    {
                                        // This works the same way as TryCreateAction: a public
                                        // parameterless constructor is needed, and a failed cast
                                        // is logged and yields null.
                                        return (IExternalModule)Activator.CreateInstance(type);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        PluginLog.Default.WriteErrorFormated(err, "Cannot create external analytics module: {0}/{1}/{2}.", desc.PluginID, desc.AssemblyName, desc.TypeName);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Tries to free <see cref="IPlugin"/>.
        /// </summary>
        public static bool TryFreePlugin(IPlugin plugin)
        {
            if (plugin != null)
            {
                try
                {
                    // Returns true only if Free completes without throwing.
                    plugin.Free();
                    return true;
                }
                catch (Exception err)
                {
                    PluginLog.Default.WriteErrorFormated(err, "Cannot free plugin {0}.", plugin.ID);
                }
            }

            return false;
        }


        // ===========================================================================================

        static void LoadPluginsFromFile(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            PluginLog.Default.WriteDebugFormated("Loading assembly {0}.", fileName);

            // If GetTypes throws, the file is not added and the exception reaches the per-file
            // handler in Initialize.
            Assembly assembly = Assembly.LoadFrom(filePath);
            PluginAssemblyDesc ad = new PluginAssemblyDesc(filePath, assembly, assembly.GetTypes());
            // Called only from Initialize while _syncRoot is held.
            _assemblyDescs.Add(ad);
        }

        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Only the simple name before the first comma is used, so "Vendor.Lib,
            // Culture=neutral" becomes modules\Vendor.Lib.dll. A name with no comma is not
            // resolved.
            int i = args.Name.IndexOf(',');
            if (i != -1)
            {
                string path = Path.Combine(Kernel.Directory, "modules", args.Name.Substring(0, i) + ".dll");
                if (File.Exists(path))
                    return Assembly.LoadFrom(path);
            }

            // Returning null lets the runtime report the resolution failure as it would without
            // this handler.
            return null;
        }
    }
}
