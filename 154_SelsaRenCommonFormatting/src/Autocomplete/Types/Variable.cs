using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    /// <summary>
    /// Class represent local Variable
    /// </summary>
    internal class Variable : Declaration
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Variable"/> class.
        /// </summary>
        public Variable()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Variable"/> class.
        /// </summary>
        internal Variable(String name, Location location) : base(name, location)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Variable"/> class.
        /// </summary>
        internal Variable(String name, String type, Location location) : base(name, location)
        {
            Type = type;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Declared type text. It is set only by the three-argument constructor and is null
        /// otherwise.
        /// </summary>
        internal String Type
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param><filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            Variable variable = obj as Variable;
            if (variable == null)
            {
                return false;
            }
            // A variable without a name never equals anything, not even itself, so unnamed
            // variables are never merged as duplicates.
            if (string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(variable.Name))
            {
                return false;
            }
            // Names are compared with ordinal, case-sensitive string equality.
            return Name.Equals(variable.Name);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // A null name hashes to int.MinValue. Such variables never compare equal, so any
            // shared hash value is acceptable.
            if ((Name != null))
            {
                return Name.GetHashCode();
            }
            return int.MinValue;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            // Returns null when the variable has no name.
            return Name;
        }

        #endregion
    }
}
