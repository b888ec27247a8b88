using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Params for motion events. They hold no filter of their own, so every motion event info
    /// passes; anything else is rejected.
    /// </summary>
    [Serializable]
    public class CameraScriptMotionParams : CameraScriptParams
    {
        public CameraScriptMotionParams()
        {
        }

        public override object Clone()
        {
            return new CameraScriptMotionParams();
        }

        public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasMotionParams(type);
        }

        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            return eventInfo is CameraMotionEventInfo;
        }

        public static bool TypeHasMotionParams(CameraEventType type)
        {
            return type == CameraEventType.Motion;
        }
    }
}
