/*
 * Carries a camera's in and out counts together with the times counting started and was last
 * updated. The copy constructor copies all five properties, and Clone returns such a copy.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class CounterCameraState : ICloneable
    {
        public Guid CameraID { get; set; }
        public uint In { get; set; }
        public uint Out { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime UpdateTime { get; set; }

        public CounterCameraState() { }

        public CounterCameraState(CounterCameraState ccs)
        {
            // A null source is rejected before any property is read.
            if (ccs == null)
                throw new ArgumentNullException();

            CameraID = ccs.CameraID;
            In = ccs.In;
            Out = ccs.Out;
            StartTime = ccs.StartTime;
            UpdateTime = ccs.UpdateTime;
        }

        #region ICloneable Members

        public object Clone()
        {
            return new CounterCameraState(this);
        }

		#endregion
    }
}
