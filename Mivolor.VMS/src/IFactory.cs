/*
 * Is the client entry point: the version, update and state queries take credentials directly, and
 * GetProvider opens a session to an observed address. Every remaining getter takes that IProvider
 * to build a live view, archive reader, statistics, PTZ control, camera detector, log reader or
 * archive searcher.
 */
using System;
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public interface IFactory
    {
        Version GetVersion();

        ClientUpdateInfo GetClientUpdateInfo(Version clientVersion, string username, string password);
        IClientUpdater GetClientUpdater(string observedAddress, string username, string password);


        CameraTotalStateInfo GetCameraTotalStateInfo(Version clientVersion, string username, string password);
        IProvider GetProvider(string observedAddress, Version clientVersion, string username, string password);

        ILifeView GetLifeView(IProvider provider, Camera camera, bool baseSource, int fps, bool useTestView);

        /// <summary>
        /// Playback starts at timeFrom; direction and recompression set how the sequence is read.
        /// </summary>
        IArchiveReader GetArchiveReader(IProvider provider, Guid cameraId, DateTime timeFrom, SequenceDirection direction, ArchiveRecompression recompression);
        IStatistics GetStatistics(IProvider provider);
        IPtzControl GetPtzControl(IProvider provider);
        ICameraDetector GetCameraDetector(IProvider provider, CameraScanParams scanParams, bool excludeAlreadyAdded);
        ILogReader GetLogReader(IProvider provider);
        IArchiveObjectSearcher GetArchiveObjectSearcher(IProvider provider, ObjectSearchParams searchParams);
        IArchiveEventSearcher GetArchiveEventSearcher(IProvider provider, CameraEventSearchParams searchParams);
    }
}
