using System;
using System.Globalization;

using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// The hint that represents the static method in the internal .NET type.
    /// </summary>
    internal class StaticMethodHint : NamedHint
    {
        #region Private members

        /// <summary>
        /// The full name of the internal .NET type, that has this method.
        /// </summary>
        private readonly string m_dataType;

        /// <summary>
        /// If the data type is specified.
        /// </summary>
        private readonly bool m_dataTypeSpecified;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StaticMethodHint"/> class. 
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="dataType">
        /// The data type.
        /// </param>
        /// <param name="dataTypeSpecified">
        /// If the data type is specified.
        /// </param>
        /// <param name="dataSource">
        /// The data Source.
        /// </param>
        public StaticMethodHint(string name, string dataType,
            bool dataTypeSpecified, HintDataSource dataSource)
            : base(name, HintType.Method, dataSource)
        {
            m_dataType = dataType;
            m_dataTypeSpecified = dataTypeSpecified;
        }

        #endregion

        #region Public properties

        public override string DisplayName
        {
            get
            {
                // Shown as "Type::Method", for example "geography::Point" when the type is
                // geography and the method Point.
                return string.Format(CultureInfo.InvariantCulture,
                    "{0}::{1}", m_dataType, name);
            }
        }

        public override string Description
        {
            get
            {
                return null;
            }
        }

        public override bool HasChilds
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Internal properties
        internal override bool IsAllowedQuoteName
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// If this hint is .Net property. NULL is not a property.
        /// </summary>
        internal bool IsProperty
        {
            get
            {
                // True for the special NULL member, which is inserted in brackets rather than
                // bare.
                return DataTypesStaticMethodsHelper.IsNullProperty(name);
            }
        }

        /// <summary>
        /// Gets text for insert in script.
        /// </summary>
        internal string InsertText
        {
            get
            {
                // When the user already typed the type name only the member is inserted; otherwise
                // the whole "Type::Member" text is.
                if (m_dataTypeSpecified)
                {
                    if (!DataTypesStaticMethodsHelper.IsNullProperty(name))
                        return name;
                    // NULL is always bracketed, for example "[Null]", so it is not read as the
                    // NULL keyword.
                    return string.Format(CultureInfo.InvariantCulture, "[{0}]", name);
                }
                else
                {
                    if (!DataTypesStaticMethodsHelper.IsNullProperty(name))
                        return DisplayName;
                    // Only the member is bracketed here: "geography::[Null]".
                    return string.Format(CultureInfo.InvariantCulture, "{0}::[{1}]", m_dataType, name);
                }
            }
        }
        internal DbDescription DbDescription
        {
            // Set by the creator after construction; until then the comparisons below receive a
            // null description.
            private get;
            set;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Matching uses the bare member name, not "Type::Member", so typing "Po" finds
        /// "geography::Point".
        /// </summary>
        public override bool GetDisplayNameStartsWith(string value)
        {
            return name.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Gets text for insert in script.
        /// </summary>
        internal string GetInsertText(bool requiredQuoting)
        {
            if (m_dataTypeSpecified)
            {
                // Bracketing is forced by the caller's flag as well as by NULL; in the flag case
                // both parts are bracketed, as in "[geography]::[Point]".
                if (DataTypesStaticMethodsHelper.IsNullProperty(name) || requiredQuoting)
                    return string.Format(CultureInfo.InvariantCulture, "[{0}]", name);
                return name;
            }
            else
            {
                if (requiredQuoting)
                    return string.Format(CultureInfo.InvariantCulture,
                        "[{0}]::[{1}]", m_dataType, name);
                if (!DataTypesStaticMethodsHelper.IsNullProperty(name))
                    return DisplayName;
                return string.Format(CultureInfo.InvariantCulture, "{0}::[{1}]", m_dataType, name);
            }
        }

        internal override void LoadSubItems()
        {
        }

        /// <summary>
        /// Checks whether the input name matches this hint.
        /// </summary>
        /// <param name="inName">The input object.</param>
        /// <returns>
        /// True if the input name matches.
        /// </returns>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            // A static member is reached only through a plain type name, so any server, database
            // or column part rules it out.
            if (!string.IsNullOrEmpty(inName.ServerName) ||
                !string.IsNullOrEmpty(inName.DatabaseName) ||
                !string.IsNullOrEmpty(inName.ColumnName))
                return false;

            // The only schema accepted besides none is "sys", since built-in types live there.
            if (!string.IsNullOrEmpty(inName.SchemaName) &&
                !CommonHelper.AreEqualStrings(inName.SchemaName, "sys", DbDescription))
                return false;

            // The typed name must be this hint's type name, compared with the database's case
            // rules.
            if (!CommonHelper.AreEqualStrings(inName.Name, m_dataType, DbDescription))
                return false;

            return true;
        }

        #endregion
    }
}
