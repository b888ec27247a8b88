/*
 * Governs a face-search engine: Initialize it with database config, VMS version, file name,
 * license count and demo flag, check IsInitialized, then create detectors and matchers or run
 * one-off searches and presence checks, and call Free at the end.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface IFRInternalFactory
    {
        bool IsInitialized { get; }
        void Initialize(FirebirdConfig firebirdConfig, 
                        Version vmsVersion, 
                        string dbFileName, 
                        int licenseCount, 
                        bool isDemoMode);
        void Free();

        Version GetVersion();
        int GetChannelCount();
        IFRInternalDetector CreateDetector(Guid cameraId, FRCameraModule module);

        IFRInternalDescriptorMatcher CreateDescriptorMatcher(FRMatcherAlgorithm algorithm);

        List<FRFoundFace> FindFaces(byte[] imageBytes, FRMatcherAlgorithm matcherAlgorithm);
        List<FRFoundPerson> FindPersonsInDB(byte[] faceDescriptor, int matchPrecision, FRMatcherAlgorithm matcherAlgorithm);
        FRVerificationResult CheckPresence(Guid cameraId, Guid personId);
        /// <summary>
        /// Two CheckPresence overloads: one checks a stored person by Guid, the other checks raw
        /// image bytes.
        /// </summary>
        FRVerificationResult CheckPresence(Guid cameraId, byte[] imageData);
        /// <summary>
        /// timeoutMs is in milliseconds, unlike the durations in seconds on IApiContext.
        /// </summary>
        void StartOnDemand(Guid cameraId, string requestId, int timeoutMs);

        int GetAdvancedPort();
    }
}
