/*
 * Records a licence plate together with the camera and the time it entered, as a BaseObject with
 * member-wise equality. A companion class maps LPRPassagePermission values to and from resource
 * texts.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class LPRInsideInfo : BaseObject
    {
        public string Plate
        {
            get
            {
                return this._plate;
            }
            set
            {
                this._plate = (value ?? string.Empty);
            }
        }

        public DateTime EntranceTime { get; set; }
        public Guid CameraID { get; set; }

        private string _plate = string.Empty;

        public LPRInsideInfo()
        {
        }

        public LPRInsideInfo(LPRInsideInfo info) : base(info)
        {
            Plate = info.Plate;
            EntranceTime = info.EntranceTime;
            CameraID = info.CameraID;
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            LPRInsideInfo lpri = (LPRInsideInfo)obj;
            // Plate is compared with ==, which is ordinal and case-sensitive, so "a123bc" and
            // "A123BC" differ.
            return Plate == lpri.Plate && EntranceTime == lpri.EntranceTime && CameraID == lpri.CameraID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override object Clone()
        {
            return new LPRInsideInfo(this);
        }
    }

    public static class LPRPassagePermissionExtension
    {
        /// <summary>
        /// Granted and Denied have their own resource texts. Every other value, including integers
        /// cast to the enum without a name, gets the Undefined text.
        /// </summary>
        public static string ToUserString(this LPRPassagePermission type)
        {
            if (type != LPRPassagePermission.Granted)
            {
                if (type != LPRPassagePermission.Denied)
                {
                    return Properties.Resources.LPRPassagePermission_Undefined;
                }

                return Properties.Resources.LPRPassagePermission_Denied;
            }

            return Properties.Resources.LPRPassagePermission_Granted;
        }

        /// <summary>
        /// Compares exactly and case-sensitively against the resource texts. Null or any unmatched
        /// string yields Undefined. When the Granted and Denied texts differ, a round trip returns
        /// those two values unchanged and maps every other value to Undefined.
        /// </summary>
        public static LPRPassagePermission FromUserString(string userString)
        {
            if (userString == Properties.Resources.LPRPassagePermission_Granted)
            {
                return LPRPassagePermission.Granted;
            }

            if (userString == Properties.Resources.LPRPassagePermission_Denied)
            {
                return LPRPassagePermission.Denied;
            }

            return LPRPassagePermission.Undefined;
        }
    }
}
