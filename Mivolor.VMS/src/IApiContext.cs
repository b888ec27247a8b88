/*
 * Is the context handed to IPlugin.Initialize: subscribers for camera events, server health and
 * HTTP requests are added and removed in Register/UnRegister pairs, script actions and modules are
 * registered by Type, and configuration objects can be listed, looked up, changed or deleted
 * alongside analytics reads, event raising, PTZ and per-camera recording controls.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface IApiContext
    {
        void RegisterScriptAction(Type actionType);
        /// <summary>
        /// licenseCount is a byte, so a module can request at most 255.
        /// </summary>
        void RegisterModule(Guid moduleId, string moduleName, byte licenseCount, Type moduleType);
        void RegisterEventSubsciber(IEventSubscriber subsciber);
        void UnRegisterEventSubsciber(IEventSubscriber subsciber);
        void RegisterServerHealthSubsciber(IServerHealthSubscriber subsciber);
        void UnRegisterServerHealthSubsciber(IServerHealthSubscriber subsciber);
        void RegisterHttpRequestResponder(IHttpRequestResponder responder);
        void UnRegisterHttpRequestResponder(IHttpRequestResponder responder);

        void DeleteFRCardsByGroupName(string groupName);
        ServerInfo GetServerInfo();
        List<T> GetConfigurationObjects<T>() where T : class;
        /// <summary>
        /// The Guid and Predicate lookups require IObject, the name lookup requires INamed; all
        /// three require a reference type.
        /// </summary>
        T GetConfigurationObject<T>(Guid id) where T : class, IObject;
        T GetConfigurationObject<T>(string name) where T : class, INamed;
        T GetConfigurationObject<T>(Predicate<T> match) where T : class, IObject;
        void ChangeConfigurationObject(BaseObject obj);
        void DeleteConfigurationObject(BaseObject obj);
        CounterAnalyticsResult GetCounterState(Guid cameraId);
        List<FRAnalyticsResult> GetFRCounterStates(Guid cameraId);
        void RaiseEvent(Guid cameraId, CameraAlarmLevel level, string message, string description);
        void RaiseEvent(Guid cameraId, CameraAlarmLevel level, ExternalEventInfo info);
        IPtzControl CreatePtzControl();
        bool StartForcedRecord(Guid cameraId, int lengthInSec);
        bool StopForcedRecord(Guid cameraId);
        bool SwitchToBaseStream(Guid cameraId, int lengthInSec);
        bool DisableFrameSkipping(Guid cameraId, int lengthInSec);
    }
}
