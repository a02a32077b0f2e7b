/*
 * A leaf hint of type Method, identified by a name and tied to the name of a parent object. It
 * matches only input that names that parent, with no server or database part. It never has
 * children and is never quoted.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using System;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    class ObjectMethodHint : NamedHint
    {
        public ObjectMethodHint(string name, ObjectName parentName, DbDescription dbDescription, HintDataSource dataSource) : base(name, HintType.Method, dataSource)
        {
            m_parentName = parentName;
            m_dbDescription = dbDescription;
        }

        public override string Description => null;
        public override bool HasChilds => false;
        internal override bool IsAllowedQuoteName => false;

        /// <summary>
        /// There is no match without a parent name. For example, with a parent of dbo.t, the input
        /// "t" passes because an empty schema is accepted and the name is equal. The input "x.t"
        /// fails on the schema.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            if (m_parentName == null)
                return false;
            if (!string.IsNullOrEmpty(inName.ServerName) || !string.IsNullOrEmpty(inName.DatabaseName))
                return false;

            return CheckSchemaName(m_dbDescription, m_parentName, inName) && CheckName(m_dbDescription, m_parentName, inName);
        }

        internal override void LoadSubItems()
        { }

        /// <summary>
        /// An empty typed name never matches. Otherwise the comparison is ordinal and ignores case
        /// only for case-insensitive databases.
        /// </summary>
        private static bool CheckName(DbDescription dbDescription, ObjectName obj, ObjectName name)
        {
            if (!string.IsNullOrEmpty(name.Name))
                return string.Equals(name.Name, obj.Name, CommonHelper.IsCaseInsensitiveDb(dbDescription) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

            return false;
        }

        /// <summary>
        /// A variable parent requires that no schema is typed. Otherwise an empty typed schema
        /// accepts any parent schema.
        /// </summary>
        private static bool CheckSchemaName(DbDescription dbDescription, ObjectName obj, ObjectName name)
        {
            if (obj.IsVariable)
                return string.IsNullOrEmpty(name.SchemaName);

            if (!string.IsNullOrEmpty(name.SchemaName))
                return string.Equals(name.SchemaName, obj.SchemaName, CommonHelper.IsCaseInsensitiveDb(dbDescription) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            else
                return true;
        }

        readonly DbDescription m_dbDescription;
        readonly ObjectName m_parentName;
    }
}
