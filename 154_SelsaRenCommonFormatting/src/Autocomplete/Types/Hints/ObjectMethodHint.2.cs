using System;

using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// The object method hint.
    /// </summary>
    internal class ObjectMethodHint : NamedHint
    {
        #region Private members

        /// <summary>
        /// The parent.
        /// </summary>
        private readonly ObjectName m_parentName;

        /// <summary>
        /// Description
        /// </summary>
        private readonly DbDescription m_dbDescription;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectMethodHint"/> class. 
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="parentName">
        /// The parent name.
        /// </param>
        /// <param name="dbDescription">Db description</param>
        /// <param name="dataSource">
        /// The data Source.
        /// </param>
        public ObjectMethodHint(string name, ObjectName parentName, DbDescription dbDescription, HintDataSource dataSource)
            : base(name, HintType.Method, dataSource)
        {
            m_parentName = parentName;
            m_dbDescription = dbDescription;
        }
        #endregion

        #region Public properties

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

        #region Internal methods

        /// <summary>
        /// Checks whether the input name matches this hint.
        /// </summary>
        /// <param name="inName">The input object.</param>
        /// <returns>
        /// True if the input name matches.
        /// </returns>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            // Without a parent object name the method cannot be attached to anything, so no typed
            // name ever matches.
            if (m_parentName == null)
                return false;

            // Object methods are only offered on names typed without a server or database part,
            // such as "obj.Method" or "schema.obj.Method".
            if (!string.IsNullOrEmpty(inName.ServerName) || !string.IsNullOrEmpty(inName.DatabaseName))
                return false;

            // The schema is checked before the name; both must pass, and the order only decides
            // which check fails first.
            if (!CheckSchemaName(m_dbDescription, m_parentName, inName))
                return false;

            if (!CheckName(m_dbDescription, m_parentName, inName))
                return false;

            return true;
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Check for schema name.
        /// </summary>
        /// <param name="dbDescription">Database description</param>
        /// <param name="obj">An <see cref="ObjectName"/>.</param>
        /// <param name="name">An <see cref="ObjectName"/></param>
        /// <returns>
        /// True if object <i>name</i> matching this 
        /// <see cref="ScriptObject"/>.
        /// </returns>
        private static bool CheckSchemaName(DbDescription dbDescription, ObjectName obj, ObjectName name)
        {
            // Case sensitivity follows the database: ordinal ignoring case when the database is
            // case-insensitive, plain ordinal otherwise.
            StringComparison stringComparison = CommonHelper.IsCaseInsensitiveDb(dbDescription) ?
            StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // A variable has no schema, so any typed schema part rules the hint out; only an empty
            // schema matches.
            if (obj.IsVariable)
                return string.IsNullOrEmpty(name.SchemaName);
            // For other objects an omitted schema matches any schema, while a typed one must equal
            // the parent's schema.
            return string.IsNullOrEmpty(name.SchemaName) ||
                string.Equals(name.SchemaName, obj.SchemaName, stringComparison);
        }

        /// <summary>
        /// Check for object name.
        /// </summary>
        /// <param name="dbDescription">Database description</param>
        /// <param name="obj">The object.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        /// True if object <i>name</i> matching this 
        /// <see cref="ScriptObject"/>
        /// </returns>
        private static bool CheckName(DbDescription dbDescription, ObjectName obj, ObjectName name)
        {
            StringComparison stringComparison = CommonHelper.IsCaseInsensitiveDb(dbDescription) ?
                StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // An empty typed name never matches, even if the parent name is also empty.
            return !string.IsNullOrEmpty(name.Name) &&
                string.Equals(name.Name, obj.Name, stringComparison);
        }

        #endregion

        #region Not supported inherited members

        /// <summary>
        /// Method names are inserted as they stand and never wrapped in brackets.
        /// </summary>
        internal override bool IsAllowedQuoteName
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Internal methods

        internal override void LoadSubItems()
        {
        }
        #endregion
    }
}
