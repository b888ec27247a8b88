/*
 * Engine lifecycle: Initialize with a version, a byte license count and a demo flag, create
 * detectors per module, then Free.
 */
using System;

namespace Mivolor.VMS
{
    public interface ILPRInternalFactory
    {
        bool IsInitialized { get; }
        void Initialize(Version vmsVersion,
            byte internalLicenseCount,
            bool isDemoMode);
        void Free();

        Version GetVersion();
        int GetChannelCount();
        ILPRInternalDetector CreateDetector(LPRCameraModule module);
        
        int GetAdvancedPort();
    }
}
