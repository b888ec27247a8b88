/*
 * Describes a condition on licence-plate recognition events and decides whether an event matches
 * it. Each of the four criteria is optional: a null value, or an empty group list, accepts any
 * event. CheckEventInfo requires all four to pass. Owner data comes from the caller's advancedData
 * list and is matched to the event by plate text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
	/// <summary>
	/// Параметры условий для событий распознавания номеров.
	/// </summary>
	[Serializable]
    public class CameraScriptLPRParams : CameraScriptParams
    {
        #region Properties

		/// <summary>
        /// Есть ли номер в карточках.
		/// </summary>
        public bool? IsInCards { get; set; }

		/// <summary>
        /// Идентификаторы групп, в которые входит найденный номер.
		/// </summary>
        public List<Guid> GroupsIDs 
		{ 
			get
			{
				return _groupIds;
			}
			set
			{
				// Null becomes an empty list, so the Count and Contains calls in CheckEventInfo
				// never see null.
				_groupIds = value ?? new List<Guid>();
			}
		} 

		/// <summary>
        /// Направление проезда машины через контрольную зону камеры.
		/// </summary>
        public LPRPassage? Passage { get; set; }

		/// <summary>
        /// Признак соответствия разрешения на проезд у данной машины с направлением ее движения.
		/// </summary>
        public LPRPassagePermission? PassagePermission { get; set; }
        
        private List<Guid> _groupIds = new List<Guid>();

		#endregion

        #region Ctors
        /// <summary>
        /// Конструктор.
        /// </summary>
        public CameraScriptLPRParams()
		{
		}

        /// <summary>
        /// Конструктор копирования.
        /// </summary>
        protected CameraScriptLPRParams(CameraScriptLPRParams parms)
        {
            if (parms == null)
            {
                throw new ArgumentNullException();
            }

            IsInCards = parms.IsInCards;
            // The group list goes through CreateItemsCopy, while the three nullable values are
            // assigned directly.
            GroupsIDs = parms.GroupsIDs.CreateItemsCopy();
            Passage = parms.Passage;
            PassagePermission = parms.PassagePermission;
        }
        #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            // The cast runs only after base.Equals has returned true for obj.
            CameraScriptLPRParams parms = (CameraScriptLPRParams) obj;

            return IsInCards == parms.IsInCards
                   && GroupsIDs.AreItemsEqual(parms.GroupsIDs)
                   && Passage == parms.Passage
                   && PassagePermission == parms.PassagePermission;
        }

        public override int GetHashCode()
        {
            // The hash depends only on the runtime type, so it does not change when the mutable
            // properties are set.
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new CameraScriptLPRParams(this);
        }
		#endregion

		#region Public methods

		/// <summary>
        /// Указывает, поддерживается ли условие для заданного типа.
		/// </summary>
		public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasLPRParams(type);
        }

        /// <summary>
        /// Проверяет, подходит ли указанное событие под условие.
        /// </summary>
		public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            var lprEvent = eventInfo as LPREventInfo;
            
            // All flags start false, so the method returns false when eventInfo is not an
            // LPREventInfo or advancedData is null.
            bool isInCards = false, areGroupsEqual = false, arePassagesEqual = false, arePassagePermissionsEqual = false;
            
            if (lprEvent != null && advancedData != null)
            {
                if (!IsInCards.HasValue)
                {
                    isInCards = true;
                }
                else
                {
                    // Takes the first advancedData item whose runtime type is exactly
                    // List<LPROwner>. If there is none, an empty list makes the owner lookup find
                    // nothing.
                    var owners = (List<LPROwner>)advancedData.Find(d => (d.GetType() == typeof(List<LPROwner>)))
                        ?? new List<LPROwner>();

                    // Plates are compared ignoring case under the current culture. For example, an
                    // unknown plate with IsInCards set to false gives true.
                    var owner = owners.Find(o => o.Plate.Equals(lprEvent.Plate, StringComparison.CurrentCultureIgnoreCase));
				    
                    // номер есть в карточках, если объект найден в advancedData
                    isInCards = ((owner != null) == IsInCards.Value);
                }

			    if (GroupsIDs.Count == 0)
			    {
				    areGroupsEqual = true;
			    }
			    else
			    {
                    // The same lookup is repeated here because the first one runs only when
                    // IsInCards has a value.
                    var owners = (List<LPROwner>)advancedData.Find(d => (d.GetType() == typeof(List<LPROwner>)))
                        ?? new List<LPROwner>();

				    var owner = owners.Find(o => o.Plate.Equals(lprEvent.Plate, StringComparison.CurrentCultureIgnoreCase));

                    // Passes only when an owner is found and Find returns one of its group IDs
                    // that GroupsIDs contains. For example, owner groups {A, B} pass with
                    // GroupsIDs {B} and fail with {C}.
                    areGroupsEqual = (owner != null) && (owner.GroupIDs.Find(id => GroupsIDs.Contains(id)) != Guid.Empty);
			    }

                // An unset Passage or PassagePermission accepts whatever value the event carries.
                if (!Passage.HasValue)
                {
                    arePassagesEqual = true;
                }
                else
                {
                    arePassagesEqual = (lprEvent.Passage == Passage.Value);
                }

                if (!PassagePermission.HasValue)
                {
                    arePassagePermissionsEqual = true;
                }
                else
                {
                    arePassagePermissionsEqual = (lprEvent.PassagePermission == PassagePermission.Value);
                }
		    }

            return (isInCards && areGroupsEqual && arePassagesEqual && arePassagePermissionsEqual);
        }

        /// <summary>
        /// Определяет, поддерживает ли условие для данного типа события.
		/// </summary>
		public static bool TypeHasLPRParams(CameraEventType type)
		{
			// IsTypeSupported relies on this, so the condition applies only to
			// CameraEventType.LPR.
			return type == CameraEventType.LPR;
		}
		#endregion

		#region Serialization/Deserialization
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Formatter deserialization restores fields without running the field initializer or
            // the setter, so a null list is replaced here to keep GroupsIDs non-null.
            if (_groupIds == null)
			{
				_groupIds = new List<Guid>();
			}
        }
		#endregion
    }
}
