/*
 * Pairs a camera identifier with an analytics module identifier in one serializable value type.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public struct AnalyticsModuleInfo
    {
        public Guid CameraID;
        public Guid ModuleID;


        public AnalyticsModuleInfo(Guid cameraId, Guid moduleId)
        {
            CameraID = cameraId;
            ModuleID = moduleId;
        }
    }
}
