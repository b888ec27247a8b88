/*
 * Base type for the optional parameter objects that narrow which camera events a script graph
 * reacts to. Each concrete subclass supplies Clone, IsTypeSupported and CheckEventInfo, and
 * exposes its own static predicate telling which event types it applies to. The two static helpers
 * walk those predicates in one fixed order. CreateIfTypeHasParams builds a fresh instance of the
 * first matching kind. TypeHasParams answers whether a given kind, or any kind, applies to an
 * event type. A new parameter kind has to be added to both chains in the same position to keep
 * them in step.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Параметры события.
    /// Используются для уточнения того, на какое событие ставить граф:
    /// только на даннное событие или на всё.
    /// Описывает общий класс, другие классы совместимы
    /// </summary>
    [Serializable]
    public abstract class CameraScriptParams : ICloneable
    {
        #region ICloneable Members

        /// <summary>
        /// Each subclass returns a copy of its own concrete type; because Equals requires matching
        /// runtime types, a copy of any other type would never compare equal to its source.
        /// </summary>
        public abstract object Clone();

        #endregion

        #region Object members

        /// <summary>
        /// At this level equality only checks identity, null and exact runtime type, so any two
        /// instances of the same subclass match here; subclasses such as CameraScriptPostponeParams
        /// call this first and then compare their own fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(this, obj))
                return true;
            // If one is null, but not both, return false.
            if (obj == null || GetType() != obj.GetType())
                return false;
            // Return true if the fields match:
            CameraScriptParams scriptParams = (CameraScriptParams)obj;
            return
                true;
        }
        public override int GetHashCode()
        {
            // Hashing only the runtime type keeps equal objects at equal hashes whatever their
            // field values, since equal instances always share a type; the cost is that every
            // instance of one subclass gets the same hash.
            return GetType().GetHashCode();
        }

        #endregion

        #region Checking

        //проверяет, подходит ли эти параметры данному событию
        public abstract bool IsTypeSupported(CameraEventType type);

        //проверяет, подходят ли данные события в событии
        public abstract bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData);

        #endregion

        #region Helpers

        //создает пустую версию параметра, на заданное событие
        public static CameraScriptParams CreateIfTypeHasParams(CameraEventType type)
        {
            // The checks run in a fixed order and the first matching predicate wins, so if two
            // kinds ever claimed the same event type only the earlier one would be created; for
            // example a type accepted by both the motion and the postpone predicates would get
            // CameraScriptMotionParams.
            if (CameraScriptMotionParams.TypeHasMotionParams(type))
                return new CameraScriptMotionParams();
            if (CameraScriptPostponeParams.TypeHasPostponeParams(type))
                return new CameraScriptPostponeParams();
            if (CameraScriptPelririaParams.TypeHasPelririaParams(type))
                return new CameraScriptPelririaParams();
            if (CameraScriptLPRParams.TypeHasLPRParams(type))
                return new CameraScriptLPRParams();
            if (CameraScriptFRParams.TypeHasFRParams(type))
                return new CameraScriptFRParams();
            if (CameraScriptOrionProParams.TypeHasOrionProParams(type))
                return new CameraScriptOrionProParams();
            if (CameraScriptSigurParams.TypeHasSigurParams(type))
                return new CameraScriptSigurParams();
            if (CameraScriptRdcRfidParams.TypeHasRdcRfidParams(type))
                return new CameraScriptRdcRfidParams();
            if (CameraScriptWNRParams.TypeHasWNRParams(type))
                return new CameraScriptWNRParams();
            if (CameraScriptTrackParams.TypeHasTrackParams(type))
                return new CameraScriptTrackParams();
            if (CameraScriptExternalParams.TypeHasExternalParams(type))
                return new CameraScriptExternalParams();
            if (CameraScriptInputPortParams.TypeHasInputPortParams(type))
                return new CameraScriptInputPortParams();
            if (CameraScriptPosParams.TypeHasPosParams(type))
                return new CameraScriptPosParams();
            if (CameraScriptUserActionParams.TypeHasUserActionParams(type))
                return new CameraScriptUserActionParams();
            if (CameraScriptGateParams.TypeHasGateParams(type))
                return new CameraScriptGateParams();
            if (CameraScriptNNParams.TypeHasNNParams(type))
                return new CameraScriptNNParams();
            if (CameraScriptPPEParams.TypeHasPPEParams(type))
                return new CameraScriptPPEParams();
            if (CameraScriptRelayDeviceParams.TypeHasRelayDeviceParams(type))
                return new CameraScriptRelayDeviceParams();
            if (CameraScriptFiresecParams.TypeHasFiresecParams(type))
                return new CameraScriptFiresecParams();
            // Null means the event type takes no parameters, and callers have to handle it.
            return null;
        }

        public static bool TypeHasParams(CameraEventType type)
        {
            // Passing null as the type filter asks whether any parameter kind applies.
            return TypeHasParams(type, null);
        }
        public static bool TypeHasParams(CameraEventType type, Type paramsType)
        {
            // Each check pairs a kind's event predicate with the filter: a null paramsType accepts
            // any kind, otherwise only the exact Type matches, not a subclass. For example
            // CameraConnectionLost with typeof(CameraScriptPostponeParams) passes the postpone
            // predicate and the filter and returns true.
            if (CameraScriptMotionParams.TypeHasMotionParams(type) && (paramsType == null || paramsType == typeof(CameraScriptMotionParams)))
                return true;
            if (CameraScriptPostponeParams.TypeHasPostponeParams(type) && (paramsType == null || paramsType == typeof(CameraScriptPostponeParams)))
                return true;
            if (CameraScriptPelririaParams.TypeHasPelririaParams(type) && (paramsType == null || paramsType == typeof(CameraScriptPelririaParams)))
                return true;
            if (CameraScriptLPRParams.TypeHasLPRParams(type) && (paramsType == null || paramsType == typeof(CameraScriptLPRParams)))
                return true;
            if (CameraScriptFRParams.TypeHasFRParams(type) && (paramsType == null || paramsType == typeof(CameraScriptFRParams)))
                return true;
            if (CameraScriptOrionProParams.TypeHasOrionProParams(type) && (paramsType == null || paramsType == typeof(CameraScriptOrionProParams)))
                return true;
            if (CameraScriptSigurParams.TypeHasSigurParams(type) && (paramsType == null || paramsType == typeof(CameraScriptSigurParams)))
                return true;
            if (CameraScriptRdcRfidParams.TypeHasRdcRfidParams(type) && (paramsType == null || paramsType == typeof(CameraScriptRdcRfidParams)))
                return true;
            if (CameraScriptWNRParams.TypeHasWNRParams(type) && (paramsType == null || paramsType == typeof(CameraScriptWNRParams)))
                return true;
            if (CameraScriptTrackParams.TypeHasTrackParams(type) && (paramsType == null || paramsType == typeof(CameraScriptTrackParams)))
                return true;
            if (CameraScriptExternalParams.TypeHasExternalParams(type) && (paramsType == null || paramsType == typeof(CameraScriptExternalParams)))
                return true;
            if (CameraScriptInputPortParams.TypeHasInputPortParams(type) && (paramsType == null || paramsType == typeof(CameraScriptInputPortParams)))
                return true;
            if (CameraScriptPosParams.TypeHasPosParams(type) && (paramsType == null || paramsType == typeof(CameraScriptPosParams)))
                return true;
            if (CameraScriptUserActionParams.TypeHasUserActionParams(type) && (paramsType == null || paramsType == typeof(CameraScriptUserActionParams)))
                return true;
            if (CameraScriptGateParams.TypeHasGateParams(type) && (paramsType == null || paramsType == typeof(CameraScriptGateParams)))
                return true;
            if (CameraScriptNNParams.TypeHasNNParams(type) && (paramsType == null || paramsType == typeof(CameraScriptNNParams)))
                return true;
            if (CameraScriptPPEParams.TypeHasPPEParams(type) && (paramsType == null || paramsType == typeof(CameraScriptPPEParams)))
                return true;
            if (CameraScriptRelayDeviceParams.TypeHasRelayDeviceParams(type) && (paramsType == null || paramsType == typeof(CameraScriptRelayDeviceParams)))
                return true;
            if (CameraScriptFiresecParams.TypeHasFiresecParams(type) && (paramsType == null || paramsType == typeof(CameraScriptFiresecParams)))
                return true;
            // Reached when no kind both applies to the event type and passes the filter.
            return false;
        }

        #endregion
    }
}
