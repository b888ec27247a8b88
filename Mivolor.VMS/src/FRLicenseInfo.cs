/*
 * Holds a list of license descriptions. It answers whether a camera's set of required license
 * types can be covered by them, and how many licenses there are in total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Mivolor.VMS
{
    // Информация о лицензиях
    public class FRLicenseInfo
    {
        public List<FRLicenseDesc> Descs
        {
            get { return _descs; }
            set { _descs = value ?? new List<FRLicenseDesc>(); }
        }
        List<FRLicenseDesc> _descs = new List<FRLicenseDesc>();

        public FRLicenseInfo()
        {
        }

        public FRLicenseInfo(List<FRLicenseDesc> descs)
        {
            if (descs == null) throw new ArgumentNullException();
            this.Descs = descs;
        }

        // Проверить, будет ли работать камера с данным типом лицензий
        public bool Check(List<FRLicenseType> cameraLicenseTypes)
        {
            if (cameraLicenseTypes == null) throw new ArgumentNullException();
            // Counts are decremented on the list returned by CloneAllItems rather than on Descs.
            // That list is sorted by ascending type, so the lowest supporting type is used up
            // first. For example, one description with Count 1 and two camera types it supports:
            // the first decrements it to 0, and the second finds nothing, so the result is false.
            List<FRLicenseDesc> currDescs = this.Descs.CloneAllItems();
            currDescs.Sort((x, y) => x.Type.CompareTo(y.Type));
            foreach (FRLicenseType cameraLicenseType in cameraLicenseTypes)
            {
                bool sub = false;
                foreach (FRLicenseDesc currDesc in currDescs)
                    if (currDesc.Count > 0 && currDesc.Type.CheckSupport(cameraLicenseType))
                    {
                        currDesc.Count--;
                        sub = true;
                        break;
                    }
                if (sub == false)
                    return false;
            }
            return true;
        }

        // Получить общее кол-во лицензий, не более 1023.
        public int GetTotalCount()
        {
            int sum = Descs.Sum(d => d.Count);
            // Any sum of 1024 or more is reported as 1023; for example, 1500 gives 1023.
            return sum < 1024 ? sum : 1023;
        }
    }
}
