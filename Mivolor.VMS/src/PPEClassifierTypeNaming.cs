/*
 * Holds a classifier type together with its description text, and offers a copy constructor and
 * Clone to make separate copies.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEClassifierTypeNaming : ICloneable
    {
        private string _description = string.Empty;

        public PPEClassifierType Type { get; set; }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // Description is never null: a null value is stored as an empty string.
                _description = value ?? string.Empty;
            }
        }


        public PPEClassifierTypeNaming()
        {
        }

        /// <summary>
        /// Unlike the Description setter, this constructor rejects a null description with
        /// ArgumentNullException.
        /// </summary>
        public PPEClassifierTypeNaming(PPEClassifierType type, string description)
            : this()
        {
            if (description == null)
                throw new ArgumentNullException();

            Type = type;
            Description = description;
        }


        /// <summary>
        /// Copies both values; a null source throws ArgumentNullException.
        /// </summary>
        public PPEClassifierTypeNaming(PPEClassifierTypeNaming value)
            : this()
        {
            if (value == null)
                throw new ArgumentNullException();

            Type = value.Type;
            Description = value.Description;
        }

        public object Clone()
        {
            return new PPEClassifierTypeNaming(this);
        }
    }
}
