/*
 * Maps Acoustic to its display text and every other event type to the System text.
 */
namespace Mivolor.VMS
{
    public static class PelririaEventTypeExtension
    {
        public static string ToUserString(this PelririaEventType type)
        {
            if (type == PelririaEventType.Acoustic)
                return Properties.Resources.PelririaEventType_Acoustic;
            return Properties.Resources.PelririaEventType_System;
        }
    }
}
