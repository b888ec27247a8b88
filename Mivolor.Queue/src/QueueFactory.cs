namespace Mivolor.Queue
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    using Mivolor.VMS;

    /// <summary>
    /// Предоставляет фабрику для создания модулей видеоанализа.
    /// </summary>
    public static class QueueFactory
    {
        #region Private fields
        private static object _syncRoot;
        private static bool _isLoaded;
        private static bool _isInitialized;
        private static Version _vmsVersion;
        #endregion

        static QueueFactory()
        {
            _syncRoot = new object();

            // Touching AssemblyResolver runs its static constructor, which registers the resolve
            // handler before any wrapper type is needed.
            AssemblyResolver.Initialize();
        }

        #region Interface methods

        /// <summary>
        /// Возвращает версию колоды.
        /// </summary>
        /// <returns>Версия колоды.</returns>
        public static Version GetVersion()
        {
            return Kernel.GetVersion();
        }

        /// <summary>
        /// Инициализирует колоду. Вызов должен быть до вызова любых других методов.
        /// </summary>
        /// <param name="vmsVersion">Версия ПО видеоаналитики, использующее данную колоду.</param>
        public static void Initialize( Version vmsVersion )
        {
            try
            {
                lock( _syncRoot )
                {
                    // Native libraries are loaded once per process; later calls only reset the
                    // initialized state.
                    if( !_isLoaded )
                    {
                        string moduleDir = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location );

                        // The working directory is switched to the plug-in folder so native
                        // dependencies and relative data paths resolve from there.
                        Directory.SetCurrentDirectory( moduleDir );

                        // The native head library is loaded before its wrapper, from the subfolder
                        // for the current process architecture.
                        LibraryModule.LoadModule( Path.Combine( moduleDir, LibraryModule.GetArchitectureSubDirectory(), "tvaheads.dll" ) );

                        LibraryModule.LoadModule( Path.Combine( moduleDir, LibraryModule.GetArchitectureSubDirectory(), "Tevian.HeadSdkWrapper.dll" ) );

                        _isLoaded = true;
                    }

                    // The initialized flag is cleared first, so if the version check throws the
                    // factory stays uninitialized.
                    Free();

                    CheckVersion( vmsVersion );
                    _vmsVersion = vmsVersion;
                    _isInitialized = true;
                }
            }
            catch( Exception ex )
            {
                QueueLog.Default.WriteError( "Factory initialize error.", ex );

                throw;
            }
        }

        /// <summary>
        /// Сбрасывает признак инициализации. После вызова требуется повторная инициализация.
        /// </summary>
        public static void Free()
        {
            lock( _syncRoot )
            {
                _isInitialized = false;
            }
        }

        /// <summary>
        /// Создает детектор очередей.
        /// </summary>
        /// <param name="module">Параметры, заданные пользователем.</param>
        /// <returns>Экземпляр класса IQueueDetector.</returns>
        public static IQueueDetector CreateDetector( QueueCameraModule module )
        {
            if( module == null )
            {
                throw new ArgumentNullException();
            }

            try
            {
                // The lock keeps detector creation from overlapping Initialize or Free.
                lock( _syncRoot )
                {
                    if( !_isInitialized )
                    {
                        throw new ApplicationException( "Factory not initialized." );
                    }

                    return NewDetector( module );
                }
            }
            catch( Exception ex )
            {
                QueueLog.Default.WriteError( "Factory create detector.", ex );

                throw;
            }
        }

        /// <summary>
        /// Uses the calling assembly's location, so the result depends on who calls it.
        /// </summary>
        public static string GetModuleDirectory()
        {
            return Path.GetDirectoryName( Assembly.GetCallingAssembly().Location );
        }

        #endregion

        #region Class methods

        private static void CheckVersion( Version vmsVersion )
        {
        }

        /// <summary>
        /// Kept out of CreateDetector, so compiling that method does not need QueueDetector's layout
        /// (and with it the SDK wrapper) before AssemblyResolver is registered.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        private static IQueueDetector NewDetector( QueueCameraModule module )
        {
            return new QueueDetector( module );
        }

        #endregion
    }
}
