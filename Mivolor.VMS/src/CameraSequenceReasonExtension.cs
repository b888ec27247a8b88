namespace Mivolor.VMS
{
    public enum CameraSequenceReason
    {
        Demand,
        Constant,
        Motion
    }

    /// <summary>
    /// Причина поступления видеоряда для записи.
    /// </summary>
    public static class CameraSequenceReasonExtension
    {
        /// <summary>
        /// Возвращает строковое представление типа причины для записи видеоряда. 
        /// </summary>
        /// <param name="reason">Причина записи видеоряда.</param>
        public static string ToShortUserString(this CameraSequenceReason reason)
        {
            // Every reason not listed, including unknown values, is shown with the detector label.
            switch (reason)
            {
                case CameraSequenceReason.Constant:
                    return Properties.Resources.CameraSequenceReason_constant;

                case CameraSequenceReason.Motion:
                    return Properties.Resources.CameraSequenceReason_motion;

                case CameraSequenceReason.Demand:
                    return Properties.Resources.CameraSequenceReason_demand;

                default:
                    return Properties.Resources.CameraSequenceReason_detector;
            }
		}
    }
}
