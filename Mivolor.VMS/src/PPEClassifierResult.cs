/*
 * Records which PPE classifier types were detected on a person and which are missing. It also
 * holds the shared logic around those types: display names and their reverse lookup, packing a set
 * of types into an integer bit mask, the types each network type can report, and the missing list
 * computed from control zones. GetMissingTypes is the core of this. It gathers the required types
 * from every zone, drops those already detected or excluded by the person's orientation, and for
 * Type2 applies dependency rules between related items. The result class stores such lists and
 * renders them as comma-separated text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEClassifierResult : ICloneable
    {
        public List<PPEClassifierType> DetectedTypes
        {
            get { return _detectedTypes; }
            // Both list setters turn null into an empty list, so the string builders and Equals
            // can enumerate without checks.
            set { _detectedTypes = value ?? new List<PPEClassifierType>(); }
        }
        List<PPEClassifierType> _detectedTypes = new List<PPEClassifierType>();

        public List<PPEClassifierType> MissingTypes
        {
            get { return _missingTypes; }
            set { _missingTypes = value ?? new List<PPEClassifierType>(); }
        }
        List<PPEClassifierType> _missingTypes = new List<PPEClassifierType>();

        public PPEClassifierResult()
        {
        }

        /// <summary>
        /// Null lists passed here also become empty lists through the setters.
        /// </summary>
        public PPEClassifierResult(List<PPEClassifierType> detectedTypes, List<PPEClassifierType> missingTypes)
        {
            this.DetectedTypes = detectedTypes;
            this.MissingTypes = missingTypes;
        }

        public PPEClassifierResult(PPEClassifierResult result)
        {
            if (result == null) throw new ArgumentNullException();
            this.DetectedTypes = result.DetectedTypes.CreateItemsCopy();
            this.MissingTypes = result.MissingTypes.CreateItemsCopy();
        }

        public object Clone()
        {
            return new PPEClassifierResult(this);
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            PPEClassifierResult result = (PPEClassifierResult)obj;
            return
                this.DetectedTypes.AreItemsEqual(result.DetectedTypes) &&
                this.MissingTypes.AreItemsEqual(result.MissingTypes);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Names are joined with ", " and have no trailing separator. An empty list gives an empty
        /// string, and two types give "first, second" in list order.
        /// </summary>
        public string GetDetectedTypesString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (PPEClassifierType type in this.DetectedTypes)
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(type.ToUserString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same joining rule as the detected string, applied to MissingTypes.
        /// </summary>
        public string GetMissingTypesString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (PPEClassifierType type in this.MissingTypes)
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(type.ToUserString());
            }
            return sb.ToString();
        }
    }

    public static class PPEClassifierTypeExtension
    {
        /// <summary>
        /// A naming registered in PPEClassifierTypeNamingKeeper overrides the built-in resource
        /// text, so display names can be replaced without changing this switch.
        /// </summary>
        public static string ToUserString(this PPEClassifierType type)
        {
            PPEClassifierTypeNaming naming = PPEClassifierTypeNamingKeeper.GetNaming(type);
            if (naming != null)
                return naming.Description;
            switch (type)
            {
                case PPEClassifierType.HardHat:
                    return Properties.Resources.PPEClassifierType_HardHat;
                case PPEClassifierType.SurgicalMask:
                    return Properties.Resources.PPEClassifierType_SurgicalMask;
                case PPEClassifierType.SafetyVest:
                    return Properties.Resources.PPEClassifierType_SafetyVest;
                case PPEClassifierType.ProtectiveEyewear:
                    return Properties.Resources.PPEClassifierType_ProtectiveEyewear;
                case PPEClassifierType.Respirator:
                    return Properties.Resources.PPEClassifierType_Respirator;
                case PPEClassifierType.WorkGloves:
                    return Properties.Resources.PPEClassifierType_WorkGloves;
                case PPEClassifierType.ProtectiveFootwear:
                    return Properties.Resources.PPEClassifierType_ProtectiveFootwear;
                case PPEClassifierType.Overalls:
                    return Properties.Resources.PPEClassifierType_Overalls;
                case PPEClassifierType.Earmuffs:
                    return Properties.Resources.PPEClassifierType_Earmuffs;
                case PPEClassifierType.HardHatChinStrap:
                    return Properties.Resources.PPEClassifierType_HardHatChinStrap;
                case PPEClassifierType.WeldingHelmet:
                    return Properties.Resources.PPEClassifierType_WeldingHelmet;
                case PPEClassifierType.SafetyHarness:
                    return Properties.Resources.PPEClassifierType_SafetyHarness;
                case PPEClassifierType.LaboratoryCoat:
                    return Properties.Resources.PPEClassifierType_LaboratoryCoat;
                case PPEClassifierType.MedicalGloves:
                    return Properties.Resources.PPEClassifierType_MedicalGloves;
                case PPEClassifierType.FaceShield:
                    return Properties.Resources.PPEClassifierType_FaceShield;
                case PPEClassifierType.SimpleOveralls:
                    return Properties.Resources.PPEClassifierType_SimpleOveralls;
                case PPEClassifierType.DielectricGloves:
                    return Properties.Resources.PPEClassifierType_DielectricGloves;
                case PPEClassifierType.HeatProofOveralls:
                    return Properties.Resources.PPEClassifierType_HeatProofOveralls;
                case PPEClassifierType.HeatProofFaceShield:
                    return Properties.Resources.PPEClassifierType_HeatProofFaceShield;
                case PPEClassifierType.SleevesNotRolledUp:
                    return Properties.Resources.PPEClassifierType_SleevesNotRolledUp;
                case PPEClassifierType.OverallsFastened:
                    return Properties.Resources.PPEClassifierType_OverallsFastened;
                case PPEClassifierType.BootsNotOverTrousers:
                    return Properties.Resources.PPEClassifierType_BootsNotOverTrousers;
                case PPEClassifierType.GlovesNotUnderOveralls:
                    return Properties.Resources.PPEClassifierType_GlovesNotUnderOveralls;
                case PPEClassifierType.GlovesAreNotCurved:
                    return Properties.Resources.PPEClassifierType_GlovesAreNotCurved;
                case PPEClassifierType.WorkJacket:
                    return Properties.Resources.PPEClassifierType_WorkJacket;
                default:
                    // Values with no case fall back to a question mark instead of throwing.
                    return "?";
            }
        }

        /// <summary>
        /// Registered naming descriptions are searched before the enum values, so a custom
        /// description wins over an identical resource text. Null or unmatched text returns
        /// HardHat, the same result as a real HardHat match.
        /// </summary>
        public static PPEClassifierType FromUserString(string userString)
        {
            if (userString != null)
            {
                foreach (PPEClassifierTypeNaming naming in PPEClassifierTypeNamingKeeper.GetNamings())
                    if (userString.Equals(naming.Description, StringComparison.CurrentCultureIgnoreCase))
                        return naming.Type;
                foreach (PPEClassifierType type in Enum.GetValues(typeof(PPEClassifierType)))
                    if (userString.Equals(type.ToUserString(), StringComparison.CurrentCultureIgnoreCase))
                        return type;
            }
            return PPEClassifierType.HardHat;
        }

        /// <summary>
        /// Each type sets bit number (int)type in the result. Duplicates set the same bit, so
        /// neither repeats nor order survive a round trip through Unpack.
        /// </summary>
        public static int Pack(List<PPEClassifierType> types)
        {
            int val = 0;
            foreach (PPEClassifierType type in types)
                Kernel.SetBit(ref val, (int)type, true);
            return val;
        }

        /// <summary>
        /// Tests one bit per defined enum value, so set bits with no matching value are ignored.
        /// The list comes out in enum order, not in the order that was packed.
        /// </summary>
        public static List<PPEClassifierType> Unpack(int classifierPacked)
        {
            List<PPEClassifierType> types = new List<PPEClassifierType>();
            foreach (PPEClassifierType type in Enum.GetValues(typeof(PPEClassifierType)))
                if (Kernel.GetBit(classifierPacked, (int)type))
                    types.Add(type);
            return types;
        }

        /// <summary>
        /// Lists every enum value that IsAvailableForNetwork accepts for the network, in enum
        /// order.
        /// </summary>
        public static List<PPEClassifierType> GetByNetwork(PPENetworkType network)
        {
            List<PPEClassifierType> types = new List<PPEClassifierType>();
            foreach (PPEClassifierType type in Enum.GetValues(typeof(PPEClassifierType)))
                if (type.IsAvailableForNetwork(network))
                    types.Add(type);
            return types;
        }

        public static bool IsAvailableForNetwork(this PPEClassifierType type, PPENetworkType network)
        {
            // The nine weldingTypes are rebuilt on each call and decide availability below.
            PPEClassifierType[] weldingTypes = new PPEClassifierType[]
            {
                PPEClassifierType.SimpleOveralls,
                PPEClassifierType.DielectricGloves,
                PPEClassifierType.HeatProofOveralls,
                PPEClassifierType.HeatProofFaceShield,
                PPEClassifierType.SleevesNotRolledUp,
                PPEClassifierType.OverallsFastened,
                PPEClassifierType.BootsNotOverTrousers,
                PPEClassifierType.GlovesNotUnderOveralls,
                PPEClassifierType.GlovesAreNotCurved,
            };

            // Type2 offers HardHat plus the nine weldingTypes; every other network offers
            // everything except those nine. This makes HardHat the only type available on both.
            if (network == PPENetworkType.Type2)
                return type == PPEClassifierType.HardHat || weldingTypes.IndexOf(type) >= 0;
            else
                return weldingTypes.IndexOf(type) < 0;
        }

        /// <summary>
        /// All five attribute types are members of weldingTypes, so they are available only on
        /// Type2.
        /// </summary>
        public static bool IsAttribute(this PPEClassifierType type)
        {
            return type.In(
                PPEClassifierType.SleevesNotRolledUp,
                PPEClassifierType.OverallsFastened,
                PPEClassifierType.BootsNotOverTrousers,
                PPEClassifierType.GlovesNotUnderOveralls,
                PPEClassifierType.GlovesAreNotCurved);
        }

        /// <summary>
        /// Throws if any of the three lists is null. An empty blobZones gives an empty result. The
        /// network type selects both the orientation filter and whether the Type2 rules below run.
        /// </summary>
        public static List<PPEClassifierType> GetMissingTypes(
            PPENetworkType networkType,
            List<PPEControlZone> blobZones,
            List<PPEClassifierType> detectedTypes,
            List<PPEDetectedAttribute> detectedAttributes,
            bool isPersonFront)
        {
            // Проверка входных данных
            if (blobZones == null || detectedTypes == null || detectedAttributes == null)
                throw new ArgumentNullException();

            // Находим недостающие PPE
            List<PPEClassifierType> missingTypes = new List<PPEClassifierType>();
            foreach (PPEControlZone blobZone in blobZones)
            {
                foreach (PPEClassifierType blobType in blobZone.ClassifierTypes)
                {
                    // The Contains check on missingTypes keeps each type once, in the order first
                    // seen, even when several zones require it. That uniqueness is what lets each
                    // single Remove call below clear a type completely.
                    if (!detectedTypes.Contains(blobType) &&
                        !missingTypes.Contains(blobType) &&
                        ShouldCheckMissingTypeByPersonFront(networkType, blobType, isPersonFront))
                        missingTypes.Add(blobType);
                }
            }

            // Игнорируем определенные типы PPE при работе с алгоритмом PPE
            if (networkType == PPENetworkType.Type2)
            {
                // Нет каски - оставляем только её
                if (missingTypes.Contains(PPEClassifierType.HardHat))
                {
                    // A missing HardHat suppresses every other missing item, so the result is
                    // exactly [HardHat] and the remaining rules are skipped.
                    missingTypes.RemoveAll(type => type != PPEClassifierType.HardHat);
                }
                else
                {
                    // Игнорируем спецтипы в исключительных случаях
                    if (!detectedAttributes.Contains(PPEDetectedAttribute.RedHat))
                    {
                        // Without the RedHat attribute, these three items are not demanded at all.
                        missingTypes.Remove(PPEClassifierType.DielectricGloves);
                        missingTypes.Remove(PPEClassifierType.HeatProofOveralls);
                        missingTypes.Remove(PPEClassifierType.HeatProofFaceShield);
                    }
                    // Detected HeatProofOveralls count in place of SimpleOveralls.
                    if (detectedTypes.Contains(PPEClassifierType.HeatProofOveralls))
                        missingTypes.Remove(PPEClassifierType.SimpleOveralls);
                    // The overall-related attributes are judged only when some overalls were
                    // detected, and the glove attributes below only when DielectricGloves were.
                    // For example, a zone needing SimpleOveralls and OverallsFastened, with only
                    // HardHat detected, first yields both as missing. OverallsFastened is then
                    // dropped, leaving [SimpleOveralls].
                    if (!detectedTypes.Contains(PPEClassifierType.SimpleOveralls) &&
                        !detectedTypes.Contains(PPEClassifierType.HeatProofOveralls))
                    {
                        missingTypes.Remove(PPEClassifierType.OverallsFastened);
                        missingTypes.Remove(PPEClassifierType.SleevesNotRolledUp);
                        missingTypes.Remove(PPEClassifierType.BootsNotOverTrousers);
                    }
                    if (!detectedTypes.Contains(PPEClassifierType.DielectricGloves))
                    {
                        missingTypes.Remove(PPEClassifierType.GlovesNotUnderOveralls);
                        missingTypes.Remove(PPEClassifierType.GlovesAreNotCurved);
                    }
                }
            }

            // Завершение
            return missingTypes;
        }

        /// <summary>
        /// When isPersonFront is true, every type is checked. Otherwise Type2 skips
        /// HeatProofFaceShield, and other networks skip SurgicalMask, ProtectiveEyewear,
        /// Respirator, HardHatChinStrap and FaceShield.
        /// </summary>
        private static bool ShouldCheckMissingTypeByPersonFront(PPENetworkType networkType, PPEClassifierType classifierType, bool isPersonFront)
        {
            if (networkType == PPENetworkType.Type2)
                return isPersonFront || classifierType.NotIn(PPEClassifierType.HeatProofFaceShield);
            else
                return isPersonFront || classifierType.NotIn(PPEClassifierType.SurgicalMask, PPEClassifierType.ProtectiveEyewear, PPEClassifierType.Respirator, PPEClassifierType.HardHatChinStrap, PPEClassifierType.FaceShield);
        }
    }
}
