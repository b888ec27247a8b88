using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
    /// <summary>
    /// Параметры условий для событий Орион Про.
	/// </summary>
	[Serializable]
    public class CameraScriptOrionProParams : CameraScriptParams
    {
        #region Properties

		/// <summary>
        /// Условия для сравнения с параметрами события.
		/// </summary>
        public List<SimpleCondition> Conditions 
        { 
            get
            {
                return _conditions;
            }
            set
            {
                // Null is replaced by an empty list; with no conditions, every Orion event
                // matches.
                _conditions = value ?? new List<SimpleCondition>();
            }
        }

        private List<SimpleCondition> _conditions = new List<SimpleCondition>();

        #endregion

        #region Ctors
        /// <summary>
        /// Конструктор.
        /// </summary>
        public CameraScriptOrionProParams()
        {
        }

        /// <summary>
        /// Конструктор копирования.
        /// </summary>
        protected CameraScriptOrionProParams(CameraScriptOrionProParams parms)
        {
            if (parms == null)
            {
                throw new ArgumentNullException();
            }

            // Each condition is cloned, so editing a condition in a copy does not affect the
            // source.
            Conditions = parms.Conditions.CloneAllItems();
        }
        #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            CameraScriptOrionProParams parms = (CameraScriptOrionProParams)obj;

            return Conditions.AreItemsEqual(parms.Conditions);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new CameraScriptOrionProParams(this);
        }
        #endregion

        #region Public methods

		/// <summary>
        /// Указывает, поддерживается ли условие для заданного типа.
		/// </summary>
		public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasOrionProParams(type);
        }

        /// <summary>
        /// Проверяет, подходит ли указанное событие под условие.
        /// </summary>
        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            var eventOrionPro = eventInfo as OrionEventInfo;

            if (eventOrionPro == null)
            {
                return false;
            }

            var foundCondition = new List<string>();

            // Conditions that share a Variable are ORed together, and different Variables are
            // ANDed; for example, DoorIndex=1, DoorIndex=2 and Mode=0 match an event where
            // DoorIndex is 2 and Mode is 0.
            for (int i = 0; i < Conditions.Count; i++)
            {
                var condition = Conditions[i];

                // Matching uses public fields, which is why OrionEventInfo exposes its data as
                // fields rather than properties.
                bool? result = SimpleConditionChecker.CheckField(eventOrionPro, condition);

                // если проверить не удалось, условие считается невыполненным
                if ((result == null ? false : result.Value))
                {
                    if (!foundCondition.Contains(condition.Variable))
                    {
                        foundCondition.Add(condition.Variable);
                    }
                }
                else
                {
					/* если это последнее условие для данного параметра
                    * и ни одно из условий для него не выполнилось,
                    * то событие не подходит под заданные условия
                    */
                    if (Conditions.FindLastIndex(c => (c.Variable == condition.Variable)) == i
                            && !foundCondition.Contains(condition.Variable))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
			
        /// <summary>
        /// Определяет, поддерживает ли условие для данного типа события.
		/// </summary>
		public static bool TypeHasOrionProParams(CameraEventType type)
		{
			return type == CameraEventType.OrionPro;
		}
		#endregion
    }
}
