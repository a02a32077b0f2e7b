/*
 * A column hint built from a name, or from a ColumnItem, rather than directly from a catalog
 * column. It keeps a display name, a type description, the parent object's name and, optionally, a
 * SqlColumn with its Scripting source. It has no children and always reports that it comes from
 * the script. CheckOnObjectName matches the typed qualifier against the parent name. When a
 * SqlColumn is present, FullDescription loads the extended-property description on demand and
 * caches it.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class ColumnAliasHint : BaseHint, IColumnHint, IColumnAliasHint
    {
        private readonly string m_name;
        private readonly string m_description;
        private readonly ObjectName m_parentName;
        private readonly DbDescription m_dbDescription;
        private readonly Scripting.SqlColumn m_sqlColumn;
        private readonly Scripting.Scripting m_scripting;
        private string m_extendedPropertyDescription;

        /// <summary>
        /// Name-only form. The name is unquoted, and the description is the unknown-type resource
        /// text. With no SqlColumn, FullDescription returns an empty string.
        /// </summary>
        internal ColumnAliasHint(HintType hintType, HintDataSource dataSource, IHint parent, string name, ObjectName parentName, DbDescription dbDescription)
            : base(hintType, dataSource, parent)
        {
            m_name = Unquote(name);
            m_parentName = parentName;
            m_dbDescription = dbDescription;
            m_description = Properties.AutocompleteResource.COLUMN_UNKNOWN_TYPE;
        }
        /// <summary>
        /// Copies the name, type text, SqlColumn and Scripting from the ColumnItem. The name is
        /// taken as is, without unquoting.
        /// </summary>
        internal ColumnAliasHint(HintType hintType, HintDataSource dataSource, IHint parent, Refactoring.Types.ColumnItem column, ObjectName parentName, DbDescription dbDescription)
            : base(hintType, dataSource, parent)
        {
            m_name = column.Name;
            m_description = column.ColumnType;
            m_sqlColumn = column.SqlColumn;
            m_scripting = column.Scripting;
            m_parentName = parentName;
            m_dbDescription = dbDescription;
        }
        internal ColumnAliasHint(HintType hintType, HintDataSource dataSource, IHint parent, string name, string description, ObjectName parentName, DbDescription dbDescription, Scripting.SqlColumn sqlColumn = null, Scripting.Scripting scripting = null)
            : base(hintType, dataSource, parent)
        {
            m_name = Unquote(name);
            m_description = description;
            m_parentName = parentName;
            m_dbDescription = dbDescription;
            m_sqlColumn = sqlColumn;
            m_scripting = scripting;
        }

        public ObjectName ParentName
        {
            get { return m_parentName; }
        }

        internal DbDescription DbDescription
        {
            get { return m_dbDescription; }
        }

        public override string DisplayName
        {
            get { return m_name; }
        }
        public override string Description
        {
            get { return m_description; }
        }

        public override bool HasChilds
        {
            get { return false; }
        }

        public override bool ShowScript
        {
            get { return false; }
        }

        /// <summary>
        /// Without a SqlColumn the result is always empty. With one, the description is loaded once
        /// and cached. If loading yields null, the base empty string is returned and the load is
        /// tried again on the next call.
        /// </summary>
        public override string FullDescription
        {
            get
            {
                if (this.SqlColumn != null)
                {
                    if (m_extendedPropertyDescription == null)
                    {
                        ReloadOnDemandHelper.LoadDescriptions(m_scripting);
                        if ((m_extendedPropertyDescription = SqlObjectHelper.GetDescription(this.SqlColumn)) == null)
                            return base.FullDescription;
                    }

                    return m_extendedPropertyDescription;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Starts from the parent's full name and its parts list, appends the Column part and sets
        /// the column name. The result then goes through RemoveEnteredParts with the typed name.
        /// Without a parent, falls back to the name-only GetFullName.
        /// </summary>
        public ObjectName GetFullColumnName(ObjectName inputName, bool ignoreCase)
        {
            if (Parent != null)
            {
                ObjectName fullName = ((BaseHint)Parent).GetFullName(out ObjectNamePart[] parts);

                List<ObjectNamePart> objectNameParts = new List<ObjectNamePart>(parts);
                objectNameParts.Add(ObjectNamePart.Column);

                fullName.ColumnName = m_name;

                ObjectNameHelper.RemoveEnteredParts(fullName, objectNameParts.ToArray(), inputName, ignoreCase);

                return fullName;
            }
            else
            {
                return GetFullName(inputName, ignoreCase);
            }
        }
        public ObjectName TableName
        {
            get { return m_parentName; }
        }
        public bool FromScript
        {
            get { return true; }
        }

        internal override bool IsAllowedQuoteName
        {
            get { return true; }
        }
        internal Scripting.SqlColumn SqlColumn
        {
            get
            {
                return m_sqlColumn;
            }
        }

        public Scripting.Scripting Scripting
        {
            get
            {
                return m_scripting;
            }
        }

        internal override void LoadSubItems()
        {
            // do nothing
        }

        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            return CheckOnPartialName(m_name, partialName, true, isQuotedName);
        }
        /// <summary>
        /// Compares the typed qualifier with the parent's name, not with the column. Server and
        /// database are checked against the stored description, schema and name against
        /// m_parentName. With no parent name, nothing matches.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName inName)
        {
            if (m_parentName == null)
                return false;

            return CheckServerName(this.DbDescription, inName) &&
                CheckDatabaseName(this.DbDescription, inName) &&
                CheckSchemaName(this.DbDescription, m_parentName, inName) &&
                 CheckName(this.DbDescription, m_parentName, inName);
        }

        /// <summary>
        /// Names starting with a bracket or a double quote go through UnquoteObjectName,
        /// single-quoted names through ExtractQuoteString. Any other name is returned unchanged.
        /// Both tests look at the original text, so at most one of them applies.
        /// </summary>
        private static string Unquote(string alias)
        {
            string result = alias;

            if (alias.StartsWith("[", StringComparison.OrdinalIgnoreCase)
                || alias.StartsWith("\"", StringComparison.OrdinalIgnoreCase))
            {
                result = StringHelper.UnquoteObjectName(alias);
            }

            if (alias.StartsWith("'", StringComparison.OrdinalIgnoreCase))
            {
                result = StringHelper.ExtractQuoteString(alias);
            }

            return result;
        }
    }
}
