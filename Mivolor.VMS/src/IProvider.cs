/*
 * Is a client session's surface toward the server. It reads limits, drives and configuration, and
 * adds, changes and deletes configuration objects. It also manages camera events and archive
 * sequences, drives CSPE sessions by Guid, stores map images and face data, controls active dome
 * cameras and user actions, and queries remote hosts; Close ends the session.
 */
using System.Collections.Generic;
using System;

namespace Mivolor.VMS
{
    public interface IProvider       
    {
        List<CameraPeriod> GetLimits();
        List<Drive> GetDrives();
        ServerConfiguration GetConfiguration();
        ServerSyncInfo Synchronize();
        void Close();
        /// <summary>
        /// additionalInfo is typed object, so the caller and the implementation must agree on its
        /// runtime type; DeleteObject follows the same pattern.
        /// </summary>
        void AddObject(BaseObject obj, object additionalInfo);
        void AddObject(BaseObject obj);
        void ChangeObject(BaseObject obj);
        void DeleteObject(BaseObject obj, object additionalInfo);
        void DeleteObject(BaseObject obj);
        void SaveUserProfiles(List<ObjectOperation> viewProfileOperations);
        PingResult PingCamera(string address);
        string[] GetComPorts();
        void ExecuteScriptAction(CameraScriptAction action);
        /// <summary>
        /// Returns both the video and the audio device lists through out parameters.
        /// </summary>
        void EnumerateDirectShowDevices(out List<DirectShowDeviceInfo> videoDevices, out List<DirectShowDeviceInfo> audioDevices);
        bool StartForcedRecord(Guid cameraId, int lengthInSec);
        void StopForcedRecord(Guid cameraId);
        /// <summary>
        /// Camera events are addressed by Guid plus time here, just as in UpdateCameraEvent and
        /// DeleteCameraEvent.
        /// </summary>
        CameraEvent SearchCameraEvent(Guid eventId, DateTime eventTime);
        bool AddCameraEvent(CameraEvent cameraEvent);        
        bool UpdateCameraEvent(Guid eventId, DateTime eventTime, CameraEventInfo info);
        bool DeleteCameraEvent(Guid eventId, DateTime eventTime);
        List<CameraSequence> GetArchiveSequences(Guid cameraId, DateTime timeFrom, DateTime timeTo);
        /// <summary>
        /// The CSPE calls address an existing session by sessionId rather than by camera.
        /// </summary>
        void CSPEUpdateLifeViewSource(Guid sessionId, bool baseSource);
        void CSPEResetLifeViewAnalytics(Guid sessionId);
        void CSPECloseLifeViewSource(Guid sessionId);
        void CSPEUpdateArchiveReadState(Guid sessionId, CSPE.ArchiveReadState state, double speed);
        InteractiveMapImage GetInteractiveMapImage(Guid mapId);
        void SaveInteractiveMapImage(InteractiveMapImage mapImage);
        List<LPRInsideInfo> GetLPRInsideInfos();
        /// <summary>
        /// Faces and descriptors come back as two separate lists through out parameters, and
        /// SaveFRFaces takes them in the same shape.
        /// </summary>
        void GetFRFaces(Guid personId, out List<FRFace> faces, out List<FRFaceDescriptor> descriptors);
        FRFace GetFRMainFace(Guid personId);
        void SaveFRFaces(Guid personId, List<FRFace> faces, List<FRFaceDescriptor> descriptors);
        List<FRFoundFace> FRFindFaces(byte[] imageBytes);
        List<FRFoundPerson> FRFindPersonsInDB(byte[] faceDescriptor, int faceMatchPrecision);
        bool GetActiveDomeAutomatic(Guid ptzCameraId);
        void SetActiveDomeAutomatic(Guid ptzCameraId, bool value);
        void PauseActiveDome(Guid ptzCameraId);
        void ResetActiveDomePause(Guid ptzCameraId);

        void ResetCounterState(Guid cameraId);
        void ExecuteUserAction(UserAction action);

        ServerInfo GetRemoteHostInfo(string hostAddress, int hostPort, NamePasswordHashPair authPair);
    }
}
