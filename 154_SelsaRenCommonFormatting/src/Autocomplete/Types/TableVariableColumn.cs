/*
 * Holds one column of a declared table variable: a fixed name, a changeable type and an identity
 * flag. When no type is given, the type starts as an empty string, not null.
 */
using System;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    /// <summary>
    /// Represents variable column from declared table variable.
    /// </summary>
    internal class TableVariableColumn
    {
        private readonly string m_name;
        private string m_type;
        private bool m_isIdentity;

        #region Internal (properties)

        /// <summary>
        /// Gets the name.
        /// </summary>
        internal string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        internal string Type
        {
            get { return m_type; }
            set
            {
                m_type = value;
            }
        }

        internal bool IsIdentity
        {
            get
            {
                return m_isIdentity;
            }
            set
            {
                m_isIdentity = value;
            }
        }
        #endregion

        #region Internal (methods)

        /// <summary>
        /// The type starts empty and is filled in later through Type, as LoadColumnWithType does.
        /// </summary>
        internal TableVariableColumn(string name)
        {
            m_name = name;
            m_type = String.Empty;
        }

        /// <summary>
        /// The type is stored as given and may be null.
        /// </summary>
        internal TableVariableColumn(string name, string columnType)
        {
            m_name = name;
            m_type = columnType;
        }

        /// <summary>
        /// The type is set empty, so only the identity flag differs from the name-only constructor.
        /// </summary>
        internal TableVariableColumn(string name, bool identity)
        {
            m_name = name;
            m_isIdentity = identity;
            m_type = String.Empty;
        }

        #endregion
    }
}
