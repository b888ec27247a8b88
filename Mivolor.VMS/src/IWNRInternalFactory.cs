/*
 * Same engine lifecycle as ILPRInternalFactory, but detectors are created per camera Guid and
 * there is no GetAdvancedPort.
 */
using System;

namespace Mivolor.VMS
{
    public interface IWNRInternalFactory
    {
        bool IsInitialized { get; }
        void Initialize(Version vmsVersion,
            byte internalLicenseCount,
            bool isDemoMode);
        void Free();

        Version GetVersion();
        int GetChannelCount();
        IWNRInternalDetector CreateDetector(Guid cameraId, WNRCameraModule module);
    }
}
