/*
 * Parameters for connection-lost and connection-restored events: a postpone delay and a minimum
 * delay of the opposite event. CheckEventInfo accepts only a PostponeEventInfo whose
 * opposite-event delay is at least OppositeSeconds. CanBeCanceled reports whether a pending event
 * of one of those two types can be cancelled by the other. Equality compares both second counts on
 * top of the base type check.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptPostponeParams : CameraScriptParams
    {
        #region Fields

        //через сколько секунд нужно запустить событие
        private int _postponeSeconds;
        //время ожидания
        private int _oppositeSeconds;

        #endregion

        #region Properties

        public int PostponeSeconds
        {
            get { return _postponeSeconds; }
            set
            {
                _postponeSeconds = value;
            }
        }
        public int OppositeSeconds
        {
            get { return _oppositeSeconds; }
            set
            {
                _oppositeSeconds = value;
            }
        }

        #endregion

        #region Constructor

        public CameraScriptPostponeParams()
        { }

        protected CameraScriptPostponeParams(CameraScriptPostponeParams action)
        {
            // Throws at once on null instead of failing later on the property reads.
            if (action == null)
                throw new ArgumentNullException();

            PostponeSeconds = action.PostponeSeconds;
            OppositeSeconds = action.OppositeSeconds;
        }

        #endregion

        #region Object members

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptPostponeParams param = (CameraScriptPostponeParams)obj;
            return
                PostponeSeconds == param.PostponeSeconds &&
                OppositeSeconds == param.OppositeSeconds;
        }
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode();
        }

        #endregion

        #region CameraScriptParams
        public override object Clone()
        {
            return new CameraScriptPostponeParams(this);
        }
        public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasPostponeParams(type);
        }
        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            PostponeEventInfo info = eventInfo as PostponeEventInfo;
            //проверяем, соответствует ли задержка обратного события установленным параметрам графа
            bool oppositeCheck = true;
            //если задержка обратного события меньше установленного времени, то запускаем событие
            if (info != null && OppositeSeconds > info.OppositeSeconds)
                oppositeCheck = false;
            // Event info that is not a PostponeEventInfo, null included, is always rejected.
            return info != null && oppositeCheck;
        }

        public bool CanBeCanceled(CameraEventType parentType, CameraEventType cancelerType)
        {
            // Cancelling requires a positive PostponeSeconds; then only the two connection events
            // cancel each other, in either direction, for example a pending CameraConnectionLost
            // cancelled by CameraConnectionRestored.
            return PostponeSeconds > 0 &&
                ((parentType == CameraEventType.CameraConnectionLost && cancelerType == CameraEventType.CameraConnectionRestored) ||
                 (parentType == CameraEventType.CameraConnectionRestored && cancelerType == CameraEventType.CameraConnectionLost));
        }

        #endregion

        #region Statics

        //поддерживает ли событие эти параметры
        public static bool TypeHasPostponeParams(CameraEventType type)
        {
            return type.In(CameraEventType.CameraConnectionLost, CameraEventType.CameraConnectionRestored);
        }

        #endregion
    }
}
