using System;

namespace Mivolor.VMS
{
    #region Class Record

    /// <summary>
    /// Класс, описывающий внутренний объект записи видеоархива (папку записи)
    /// </summary>
    [Serializable]
    public class Record : BaseObject
    {
        #region Properties

        /// <summary>
        /// Id диска
        /// </summary>
        public Guid DiskID { get; set; }

        /// <summary>
        /// Дата-время начала записи
        /// </summary>
        public DateTime RecordStart { get; set; }

        /// <summary>
        /// Дата-время конца записи
        /// </summary>
        public DateTime? RecordEnd { get; set; }

        /// <summary>
        /// Признак. устаревшее значение Id папки
        /// </summary>
        public bool IsOutdated { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает объект типа <see cref="Record"/>
        /// </summary>
        public Record()
        {
        }

        /// <summary>
        /// Создает объект типа <see cref="Record"/> на основе заранее созданного
        /// </summary>
        /// <param name="record">Объект типа <see cref="Record"/>, на основе которого создается новый</param>
        protected Record(Record record)
            : base(record)
        {
            DiskID      = record.DiskID;
            RecordStart = record.RecordStart;
            RecordEnd   = record.RecordEnd;
            IsOutdated  = record.IsOutdated;
        }

        #endregion

        #region Overrides

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            Record b = (Record)obj;

            return (DiskID == b.DiskID)
                && (RecordStart == b.RecordStart)
                && (RecordEnd == b.RecordEnd)
                && (IsOutdated == b.IsOutdated);
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            return new Record(this);
        }

        #endregion

        #region Methods

        public string GetTimeDescription()
        {
            // An open-ended record, with no end value, is shown as "..".
            return string.Format("{0} - {1}", RecordStart.ToString(), RecordEnd.HasValue ? RecordEnd.Value.ToString() : "..");
        }

        #endregion
    }

    #endregion
}
