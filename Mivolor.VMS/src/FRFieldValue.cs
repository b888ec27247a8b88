/*
 * Pairs a field ID with a string value, compares both for equality, and clones through the copy
 * constructor.
 */
using System;
using System.Xml.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class FRFieldValue : ICloneable
    {
        public Guid FieldID { get; set; }

        string _value = string.Empty;
        public string Value
        {
            get { return _value; }
            // Null becomes an empty string before Kernel.CutString is applied with a limit of
            // 1024.
            set { _value = Kernel.CutString(value ?? string.Empty, 1024); }
        }

        public FRFieldValue()
        {
        }

        public FRFieldValue(FRFieldValue value)
        {
            if (value == null) throw new ArgumentNullException();
            this.FieldID = value.FieldID;
            this.Value = value.Value;
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj))
                return true;
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            FRFieldValue value = (FRFieldValue)obj;
            return this.FieldID == value.FieldID && this.Value == value.Value;
        }

        /// <summary>
        /// Hashing only FieldID stays consistent with Equals, since equal values always share a
        /// FieldID.
        /// </summary>
        public override int GetHashCode()
        {
            return FieldID.GetHashCode();
        }

        public object Clone()
        {
            return new FRFieldValue(this);
        }
    }
}
