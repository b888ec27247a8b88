using System;
using System.Linq;
using System.Text;

namespace Mivolor.VMS
{
    /// <summary>
    /// Класс, описывающий событие полученное от Орион Про.
    /// </summary>
    [Serializable]
    public class OrionEventInfo : CameraEventInfo
    {
        #region Fields

        /// <summary>
        /// Тип события.
        /// </summary>
        public OrionEventType EventType;

        /// <summary>
        /// Время события.
        /// </summary>
        public DateTime Time;

        /// <summary>
        /// IDComp is written out in the descriptions and in the CSV, and can be used as a condition
        /// Variable.
        /// </summary>
        public int IDComp;
        
        /// <summary>
        /// Номер COM порта.
        /// </summary>
        public int Par1;

        /// <summary>
        /// Номер пульта.
        /// </summary>
        public int Par2;

        /// <summary>
        /// Номер прибора.
        /// </summary>
        public int Par3;

        /// <summary>
        /// Номер шлейфа или других агрегатов прибора.
        /// </summary>
        public int Par4;

        /// <summary>
        /// Индекс раздела.
        /// </summary>
        public int RazdIndex;

        /// <summary>
        /// Идентификатор хоз органа.
        /// </summary>
        public int HozOrgan;

        /// <summary>
        /// Идентификатор посетителя.
        /// </summary>
        public int HozGuest;

        /// <summary>
        /// Индекс точки доступа.
        /// </summary>
        public int DoorIndex;

        /// <summary>
        /// Режим прохода.
        /// </summary>
        public int Mode;

        /// <summary>
        /// Индекс считывателя.
        /// </summary>
        public int ReaderIndex;

        /// <summary>
        /// Индекс зоны.
        /// </summary>
        public int IndexZone;
        #endregion

        #region Constructors
        /// <summary>
        /// Конструктор.
        /// </summary>
        public OrionEventInfo()
        {
        }

		/// <summary>
        /// Конструктор копирования.
        /// </summary>
        /// <param name="oei">Объект из которого копируются параметры..</param>
        public OrionEventInfo(OrionEventInfo oei) : base(oei)
        {
            EventType = oei.EventType;
            Time = oei.Time;
		    
            IDComp = oei.IDComp;
            
            Par1 = oei.Par1;
            Par2 = oei.Par2;
            Par3 = oei.Par3;
            Par4 = oei.Par4;

            RazdIndex = oei.RazdIndex;
            HozOrgan = oei.HozOrgan;
            HozGuest = oei.HozGuest;
            DoorIndex = oei.DoorIndex;
            Mode = oei.Mode;
            ReaderIndex = oei.ReaderIndex;
            IndexZone = oei.IndexZone;
        }
		#endregion


		#region Overrides
        
        /// <summary>
        /// Возвращает короткое описание события.
        /// </summary>
        public override string GetShortUserDescription()
        {
            return EventType.ToUserString();
        }
        
        /// <summary>
        /// Возвращает полное описание события.
        /// </summary>
        public override string GetLongUserDescription()
        {
            var sb = new StringBuilder();

            // In any non-Russian culture only the event type is written; all other fields appear
            // only in the Russian text.
            if (!GlobalAppConfig.IsRussianCulture)
            {
                sb.Append("Type: ");
			    sb.Append(EventType.ToString());
			    sb.Append(Environment.NewLine);
            }
            else
		    {
		        sb.Append("Тип события: ");
		        sb.Append(EventType.ToString());
			    sb.Append(Environment.NewLine);
		        sb.Append("Идентификатор конкретного компьютера: ");
		        sb.Append(IDComp);
			    sb.Append(Environment.NewLine);
		        sb.Append("№ COM-порта: ");
		        sb.Append(Par1);
			    sb.Append(Environment.NewLine);
		        sb.Append("№ пульта: ");
		        sb.Append(Par2);
			    sb.Append(Environment.NewLine);
		        sb.Append("№ прибора: ");
		        sb.Append(Par3);
			    sb.Append(Environment.NewLine);
		        sb.Append("№ шлейфа или иного агрегата прибора: ");
		        sb.Append(Par4);
			    sb.Append(Environment.NewLine);
		        sb.Append("Индекс раздела: ");
		        sb.Append(RazdIndex);
			    sb.Append(Environment.NewLine);
		        sb.Append("Идентификатор хозоргана: ");
		        sb.Append(HozOrgan);
	            sb.Append(Environment.NewLine);
		        sb.Append("Идентификатор посетителя: ");
		        sb.Append(HozGuest);
			    sb.Append(Environment.NewLine);
		        sb.Append("Индекс точки доступа: ");
		        sb.Append(DoorIndex);
			    sb.Append(Environment.NewLine);
		        sb.Append("Режим прохода: ");
		        sb.Append(Mode);
			    sb.Append(Environment.NewLine);
		        sb.Append("Индекс считывателя: ");
		        sb.Append(ReaderIndex);
			    sb.Append(Environment.NewLine);
		        sb.Append("Индекс зоны: ");
		        sb.Append(IndexZone);
		    }
			
            return sb.ToString();
        }

        /// <summary>
        /// Возвращает описание события для записи в .csv файл.
        /// </summary>
        public override string GetCsvDescription()
        {
            // The format is semicolon-separated key=value pairs. The time is written in a fixed
            // format with milliseconds and no offset, and the numbers are formatted under the
            // current culture.
            return (
                "EventType=" + EventType.ToString() +
                ";RealTime=" + Time.ToString("yyyy-MM-ddTHH:mm:ss.fff") +
                ";IDComp=" + IDComp.ToString() +
                ";Par1=" + Par1.ToString() +
                ";Par2=" + Par2.ToString() +
                ";Par3=" + Par3.ToString() +
                ";Par4=" + Par4.ToString() +
                ";RazdIndex=" + RazdIndex.ToString() +
                ";HozOrgan=" + HozOrgan.ToString() +
                ";HozGuest=" + HozGuest.ToString() +
                ";DoorIndex=" + DoorIndex.ToString() +
                ";Mode=" + Mode.ToString() +
                ";ReaderIndex=" + ReaderIndex.ToString() +
                ";IndexZone=" + IndexZone.ToString()
            );
        }
        
        /// <summary>
        /// Выполняет глубокое копирование объектов.
        /// </summary>
        /// <returns>Глубокая копия объекта с размещенным типом.</returns>
        public override object Clone()
        {
            // The copy constructor copies every field one by one, so a field added to this class
            // must also be added there or clones will lose it.
            return new OrionEventInfo(this);
        }

        #endregion
    }
}
