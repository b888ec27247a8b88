/*
 * Evaluates a camera script's list of simple conditions against NN event data and supplies display
 * names and category tests for NN object types. CameraScriptNNParams turns a null condition list
 * into an empty one, copies conditions item by item when cloned and compares them item by item in
 * Equals. CheckEventInfo is the only method here that reads event data; the object type helpers
 * only map enum values to resource strings or membership tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptNNParams : CameraScriptParams
    {
        public List<SimpleCondition> Conditions
        {
            get { return _conditions; }
            set { _conditions = value ?? new List<SimpleCondition>(); }
        }

        private List<SimpleCondition> _conditions = new List<SimpleCondition>();

        public CameraScriptNNParams()
        {
        }

        /// <summary>
        /// Copy constructor behind Clone; each condition goes through CloneAllItems and a null
        /// source throws ArgumentNullException.
        /// </summary>
        protected CameraScriptNNParams(CameraScriptNNParams parms)
        {
            if (parms == null) throw new ArgumentNullException();
            Conditions = parms.Conditions.CloneAllItems();
        }

        public override bool Equals(object obj)
        {
            // The direct cast runs only after base.Equals accepted obj; equality then also needs
            // the two condition lists to be equal item by item.
            if (!base.Equals(obj)) return false;
            CameraScriptNNParams castedObj = (CameraScriptNNParams)obj;
            return Conditions.AreItemsEqual(castedObj.Conditions);
        }

        public override int GetHashCode()
        {
            // The hash depends on the runtime type alone, so editing Conditions leaves it
            // unchanged.
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new CameraScriptNNParams(this);
        }

        public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasNNParams(type);
        }

        /// <summary>
        /// Conditions that share a Variable act as alternatives and different variables must all
        /// hold: a failing condition rejects the event only when it is the last one for its
        /// variable and none earlier for that variable passed. For conditions [A=1, A=2, B&gt;5],
        /// an event with A=2, B=7 passes; with A=1, B=3 the first adds A, the second is skipped as
        /// A already passed, and the third, last for B, fails and returns false. An empty list
        /// accepts any NNEventInfo; other event types are rejected.
        /// </summary>
        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            NNEventInfo nnEventInfo = eventInfo as NNEventInfo;
            if (nnEventInfo == null) return false;

            List<String> trueConditions = new List<string>();
            for (int i = 0; i < Conditions.Count; i++)
            {
                SimpleCondition condition = Conditions[i];
                // A null from the field check falls through to the property check, and a null
                // there counts as not met.
                if (SimpleConditionChecker.CheckField(nnEventInfo, condition) ?? SimpleConditionChecker.CheckProperty(nnEventInfo, condition) ?? false)
                {
                    if (!trueConditions.Contains(condition.Variable))
                    {
                        trueConditions.Add(condition.Variable);
                    }
                }
                else if (Conditions.FindLastIndex(c => c.Variable == condition.Variable) == i && !trueConditions.Contains(condition.Variable))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both NNEvent and NNFireSmokeEvent carry these parameters; IsTypeSupported defers to
        /// this.
        /// </summary>
        public static bool TypeHasNNParams(CameraEventType type)
        {
            return type.In(CameraEventType.NNEvent,
                CameraEventType.NNFireSmokeEvent);
        }

    }

    #region NNObjectTypeExtension

    [Serializable]
    public static class NNObjectTypeExtension
    {
        /// <summary>
        /// Values without a case show the shared unknown text.
        /// </summary>
        public static string ToUserString(this NNObjectType type)
        {
            switch (type)
            {
                case NNObjectType.Person:
                    return Resources.NNObjectTypeExtension_Person;
                case NNObjectType.Bicycle:
                    return Resources.NNObjectTypeExtension_Bicycle;
                case NNObjectType.Car:
                    return Resources.NNObjectTypeExtension_Car;
                case NNObjectType.Motorbike:
                    return Resources.NNObjectTypeExtension_Motorbike;
                case NNObjectType.Aeroplane:
                    return Resources.NNObjectTypeExtension_Aeroplane;
                case NNObjectType.Bus:
                    return Resources.NNObjectTypeExtension_Bus;
                case NNObjectType.Train:
                    return Resources.NNObjectTypeExtension_Train;
                case NNObjectType.Truck:
                    return Resources.NNObjectTypeExtension_Truck;
                case NNObjectType.Boat:
                    return Resources.NNObjectTypeExtension_Boat;
                case NNObjectType.Bird:
                    return Resources.NNObjectTypeExtension_Bird;
                case NNObjectType.Cat:
                    return Resources.NNObjectTypeExtension_Cat;
                case NNObjectType.Dog:
                    return Resources.NNObjectTypeExtension_Dog;
                case NNObjectType.Horse:
                    return Resources.NNObjectTypeExtension_Horse;
                case NNObjectType.Sheep:
                    return Resources.NNObjectTypeExtension_Sheep;
                case NNObjectType.Cow:
                    return Resources.NNObjectTypeExtension_Cow;
                case NNObjectType.Elephant:
                    return Resources.NNObjectTypeExtension_Elephant;
                case NNObjectType.Bear:
                    return Resources.NNObjectTypeExtension_Bear;
                case NNObjectType.Zebra:
                    return Resources.NNObjectTypeExtension_Zebra;
                case NNObjectType.Giraffe:
                    return Resources.NNObjectTypeExtension_Giraffe;
                case NNObjectType.Suitcase:
                    return Resources.NNObjectTypeExtension_Suitcase;
                case NNObjectType.Fire:
                    return Resources.NNObjectType_Fire;
                case NNObjectType.Smoke:
                    return Resources.NNObjectType_Smoke;
                case NNObjectType.External:
                    return Resources.NNObjectType_External;
                case NNObjectType.Head:
                    return Resources.NNObjectType_Head;
                default:
                    return Resources.EnumExtensions_shared_Unknown;
            }
        }

        /// <summary>
        /// Five road types count as transport; Aeroplane, Train and Boat do not.
        /// </summary>
        public static bool IsTransport(this NNObjectType type)
        {
            return type.In(NNObjectType.Car, NNObjectType.Motorbike, NNObjectType.Bus, NNObjectType.Truck, NNObjectType.Bicycle);
        }

        /// <summary>
        /// Nine mammals count; Bird is not included.
        /// </summary>
        public static bool IsAnimal(this NNObjectType type)
        {
            return type.In(NNObjectType.Cat, NNObjectType.Dog, NNObjectType.Horse, NNObjectType.Sheep, NNObjectType.Cow, NNObjectType.Elephant, NNObjectType.Bear, NNObjectType.Zebra, NNObjectType.Giraffe);
        }
    }

    #endregion
}
