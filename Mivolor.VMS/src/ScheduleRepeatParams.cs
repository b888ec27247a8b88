using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Параметры повторения задачи по расписанию.
	/// </summary>
	[Serializable]
	public abstract class ScheduleRepeatParams : ICloneable
	{
		/// <summary>
		/// Тип параметров.
		/// </summary>
		public abstract ScheduleRepeatType Type { get; }

        #region ICloneable
        /// <summary>
        /// Создает копию параметров повторения.
        /// </summary>
        /// <returns>Копия параметров повторения.</returns>
        public abstract object Clone();
        #endregion
        
        protected ScheduleRepeatParams()
		{
			
		}

        #region Overrides
        /// <summary>
        /// Equality requires the exact runtime type, so an instance of a derived type never equals
        /// an instance of the base type. Derived classes call this method first and then compare
        /// their own fields.
        /// </summary>
        public override bool Equals(object obj)
        {
        	if (ReferenceEquals(this, obj))
        	{
        		return true;
        	}

            // GetType is compared instead of using "is", so that a By-days instance can never
            // equal a By-weeks instance even if a subclass were added later.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
		
			// ReSharper disable once UnusedVariable
			ScheduleRepeatParams param = (ScheduleRepeatParams)obj;

            return true;
        }
		
        public override int GetHashCode()
        {
            // Hashing by type alone keeps the hash consistent with any subclass's Equals, at the
            // cost of putting every instance of one type in the same bucket.
            return GetType().GetHashCode();
        }
        #endregion
    }
}
