using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Определяет статус диска
	/// </summary>
	[Serializable]
	public sealed class DiskStatus : BaseObject, ICloneable
	{
		/// <summary>
		/// Fps записи
		/// </summary>
		public int FpsWrote { get; set; }

		/// <summary>
		/// Kbps записи
		/// </summary>
		public double KbpsWrote { get; set; }

		/// <summary>
		/// Признак, что имеется проблема с доступом к диску
		/// </summary>
		public bool IsError { get; set; }

        public DiskStatus() { }

        private DiskStatus(DiskStatus diskStatus) : base(diskStatus)
        {
            FpsWrote = diskStatus.FpsWrote;
            KbpsWrote = diskStatus.KbpsWrote;
            IsError = diskStatus.IsError;
        }

        /// <summary>
        /// Equality needs base equality first, then the same write rate and error flag; Kbps is
        /// compared as an exact double.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(!base.Equals(obj))
            {
                return false;
            }

            DiskStatus disk = (DiskStatus)obj;
            return FpsWrote == disk.FpsWrote && KbpsWrote == disk.KbpsWrote && IsError == disk.IsError;
        }

        /// <summary>
        /// Hash uses only ID, so changing counters keeps the hash stable.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

	    public override object Clone()
	    {
		    return new DiskStatus(this);
	    }
	}
}
