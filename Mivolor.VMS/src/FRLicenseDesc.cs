using System;

namespace Mivolor.VMS
{
    // Описание одного типа лицензии + кол-во таких лицензий.
    public class FRLicenseDesc : ICloneable
    {
        public FRLicenseType Type; // Тип лицензии
        public int Count;          // Кол-во лицензий данного типа

        public FRLicenseDesc(FRLicenseType type, int count)
        {
            this.Type = type;
            this.Count = count;
        }

        public FRLicenseDesc(FRLicenseDesc desc)
        {
            if (desc == null) throw new ArgumentNullException();
            this.Type = desc.Type;
            this.Count = desc.Count;
        }

        /// <summary>
        /// Check in FRLicenseInfo decrements the counts of clones, so this copy must stay
        /// independent of the original.
        /// </summary>
        public object Clone()
        {
            return new FRLicenseDesc(this);
        }
    }
}
