/*
 * Represents a person card for face recognition: name parts, job and contact details, card fields,
 * group memberships, extended field values and registration data. String setters turn null into an
 * empty string and list setters turn null into an empty list. Age is never stored below zero.
 * GetName and the group helpers format these values for display, resolving group IDs against a
 * list of groups the caller supplies. Copying goes through the setters, and a deserialization hook
 * restores non-null values for two fields a stream may lack.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;

namespace Mivolor.VMS
{
    [Serializable]
    public class FRPerson : BaseObject, INamedObject
    {
        #region Params

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value != null ? value : string.Empty; }
        }

        public string FamilyName
        {
            get { return _familyName; }
            set { _familyName = value != null ? value : string.Empty; }
        }

        public string MiddleName
        {
            get { return _middleName; }
            set { _middleName = value != null ? value : string.Empty; }
        }

        public string WorkPlace
        {
            get { return _workPlace; }
            set { _workPlace = value != null ? value : string.Empty; }
        }

        public string Position
        {
            get { return _position; }
            set { _position = value != null ? value : string.Empty; }
        }

        public string Phone
        {
            get { return _phone; }
            set { _phone = value != null ? value : string.Empty; }
        }

        public string CardNumber
        {
            get { return _cardNumber; }
            set { _cardNumber = value != null ? value : string.Empty; }
        }

        public string CardVersion
        {
            get { return _cardVersion; }
            set { _cardVersion = value != null ? value : string.Empty; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value != null ? value : string.Empty; }
        }

        public List<Guid> GroupIDs
        {
            get { return _groupIds; }
            set { _groupIds = value != null ? value : new List<Guid>(); }
        }

        public List<FRFieldValue> ExtendedValues
        {
            get { return _extendedValues; }
            set { _extendedValues = value != null ? value : new List<FRFieldValue>(); }
        }
        

        public DateTime RegTime
        {
            get { return _regTime; }
            set { _regTime = value; }
        }

        public FRGender Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }

        public float Age
        {
            get { return _age; }
            // Negative values are stored as 0. NaN also becomes 0, since it fails the >= test.
            set { _age = value >= 0 ? value : 0; }
        }

        public FRCardState State
        {
            get { return _state; }
            set { _state = value; }
        }

        #endregion

        #region Construction

        public FRPerson()
        {
        }

        public FRPerson(FRPerson person)
            : base(person)
        {
            // Assignments go through the setters, so the null and Age rules apply again. GroupIDs
            // and ExtendedValues are built through CreateItemsCopy and CloneAllItems instead of
            // sharing the source lists.
            FirstName = person.FirstName;
            FamilyName = person.FamilyName;
            MiddleName = person.MiddleName;
            WorkPlace = person.WorkPlace;
            Position = person.Position;
            Phone = person.Phone;
            CardNumber = person.CardNumber;
            CardVersion = person.CardVersion;
            Description = person.Description;
            GroupIDs = person.GroupIDs.CreateItemsCopy();
            ExtendedValues = person.ExtendedValues.CloneAllItems();
            RegTime = person.RegTime;
            Gender = person.Gender;
            Age = person.Age;
            State = person.State;
        }

        #endregion

        #region BaseObject

        public override bool Equals(object obj)
        {
            // Fields are compared only after base.Equals succeeds. Lists are compared with
            // AreItemsEqual, and Age uses exact float equality.
            if (!base.Equals(obj))
                return false;
            var person = (FRPerson)obj;
            return
                FirstName == person.FirstName &&
                FamilyName == person.FamilyName &&
                MiddleName == person.MiddleName &&
                WorkPlace == person.WorkPlace &&
                Position == person.Position &&
                Phone == person.Phone &&
                CardNumber == person.CardNumber &&
                CardVersion == person.CardVersion &&
                Description == person.Description &&
                GroupIDs.AreItemsEqual(person.GroupIDs) &&
                ExtendedValues.AreItemsEqual(person.ExtendedValues) &&
                RegTime == person.RegTime &&
                Gender == person.Gender &&
                Age == person.Age &&
                State == person.State;
        }

        public override int GetHashCode()
        {
            // The hash depends on ID alone, while Equals also compares every card field.
            return ID.GetHashCode();
        }

        public override object Clone()
        {
            return new FRPerson(this);
        }

        #endregion

        #region INamedObject

        public string Name
        {
            // Computed on each read from the name parts.
            get { return GetName(); }
        }

        #endregion

        #region Utility

        public string GetName()
        {
            // Joins family, first and middle names in that order with single spaces and skips
            // empty parts. Family 'X', an empty first name and middle 'Y' give 'X Y'; all parts
            // empty give an empty string.
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(FamilyName))
                sb.Append(FamilyName);
            if (!string.IsNullOrEmpty(FirstName))
            {
                if (sb.Length > 0)
                    sb.Append(" ");
                sb.Append(FirstName);
            }
            if (!string.IsNullOrEmpty(MiddleName))
            {
                if (sb.Length > 0)
                    sb.Append(" ");
                sb.Append(MiddleName);
            }
            return sb.ToString();
        }

        public string GetGroupsString(List<FRGroup> allGroups)
        {
            // Names follow the order of allGroups, not of GroupIDs, and are joined with ', '. IDs
            // that match no group in allGroups are skipped, and a null allGroups throws in the
            // foreach.
            var sb = new StringBuilder();
            foreach (FRGroup group in allGroups)
                if (GroupIDs.Contains(group.ID))
                {
                    if (sb.Length > 0)
                        sb.Append(", ");
                    sb.Append(group.Name);
                }
            return sb.ToString();
        }

        public List<Color> GetGroupColors(List<FRGroup> allGroups, int maxCount = -1)
        {
            // Collects distinct colors of the person's groups in allGroups order. A positive
            // maxCount stops once that many colors are gathered; the default of -1, or 0, means no
            // limit. Example: matching groups colored red, red, blue, green with maxCount 2 give
            // red and blue.
            var colors = new List<Color>();
            foreach (FRGroup group in allGroups)
                if (GroupIDs.Contains(group.ID))
                {
                    if (!colors.Contains(group.Color))
                        colors.Add(group.Color);
                    if (maxCount > 0 && colors.Count == maxCount)
                        break;
                }
            return colors;
        }

        #endregion

        #region Serialization

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Serialization bypasses initializers and setters, so these two fields are set to
            // non-null values when a stream lacks them.
            if (_cardVersion == null)
                _cardVersion = string.Empty;
            if (_extendedValues == null)
                _extendedValues = new List<FRFieldValue>();
        }

        #endregion

        private string _firstName = string.Empty;
        private string _familyName = string.Empty;
        private string _middleName = string.Empty;
        private string _workPlace = string.Empty;
        private string _position = string.Empty;
        private string _phone = string.Empty;
        private string _cardNumber = string.Empty;
        private string _cardVersion = string.Empty;
        private string _description = string.Empty;
        private List<Guid> _groupIds = new List<Guid>();
        private List<FRFieldValue> _extendedValues = new List<FRFieldValue>();
        private DateTime _regTime;
        private FRGender _gender;
        private float _age;
        private FRCardState _state;
    }
}
