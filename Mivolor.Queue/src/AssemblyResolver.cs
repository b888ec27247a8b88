/*
 * Lets the runtime find dependency assemblies that sit in an architecture-specific subfolder of
 * the module directory. Calling the empty Initialize runs the static constructor, which registers
 * the resolve handler once per application domain.
 */
namespace Mivolor.Queue
{
    using System;
    using System.IO;
    using System.Reflection;
    using Mivolor.VMS;

    internal static class AssemblyResolver
    {
        static AssemblyResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        #region Public

        public static void Initialize()
        {
            // Пустой метод
        }

        #endregion
        #region Private

        /// <summary>
        /// Keeps only the simple name before the first comma, so "Foo, Version=..." becomes
        /// "Foo.dll". A name without a comma, or a file that is not there, returns null and leaves
        /// resolution to the runtime's normal behaviour.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve( object sender, ResolveEventArgs args )
        {
            int pos = args.Name.IndexOf( ',' );

            if( pos != -1 )
            {
                string archSubdir = LibraryModule.GetArchitectureSubDirectory();
                string assemblyName = args.Name.Substring( 0, pos ) + ".dll";
                string assemblyPath = Path.Combine( QueueFactory.GetModuleDirectory(), archSubdir, assemblyName );

                if( File.Exists( assemblyPath ) )
                {
                    Assembly assembly = Assembly.LoadFrom( assemblyPath );

                    return assembly;
                }
            }

            return null;
        }


        #endregion
    }
}
