using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Represents secondary table
    /// </summary>
    public class SecondaryTable
    {
        /// <summary>
        /// This is fixed at construction from the foreignKeyOnPrimary flag and cannot change
        /// afterwards. The other fields have public setters.
        /// </summary>
        private readonly ForeignKeyType m_foreignKeyType;
        /// <summary>
        /// The list keeps insertion order. Duplicate columns are not rejected, so the same column
        /// can be added twice.
        /// </summary>
        private readonly List<SplitColumnItem> m_columns = new List<SplitColumnItem>();
        private string m_tableName;
        private string m_schemaName;
        private JoinType m_joinType;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecondaryTable"/> class.
        /// </summary>
        /// <param name="schemaName">Secondary table schema name.</param>
        /// <param name="tableName">Secondary table name.</param>
        /// <param name="foreignKeyOnPrimary">If set to <c>true</c> foreign key on primary.</param>
        /// <param name="joinType">Join type.</param>
        [CLSCompliant(false)]
        public SecondaryTable(string schemaName, string tableName, bool foreignKeyOnPrimary, JoinType joinType)
        {
            m_schemaName = schemaName;
            m_tableName = tableName;
            m_foreignKeyType = (foreignKeyOnPrimary ?
                ForeignKeyType.OnPrimaryTable : ForeignKeyType.OnSecondaryTable);
            JoinType = joinType;
        }

        /// <summary>
        /// Gets or sets the table name
        /// </summary>
        /// <value>Table name.</value>
        public string TableName
        {
            get { return m_tableName; }

            set
            {
                m_tableName = value;
            }
        }

        /// <summary>
        /// Gets or sets the table schema name
        /// </summary>
        /// <value>Table schema name.</value>
        public string SchemaName
        {
            get { return m_schemaName; }

            set
            {
                m_schemaName = value;
            }
        }

        /// <summary>
        /// Gets or sets join type
        /// </summary>
        /// <value>Join type.</value>
        public JoinType JoinType
        {
            get { return m_joinType; }

            set
            {
                m_joinType = value;
            }
        }

        /// <summary>
        /// Gets table's columns.
        /// </summary>
        /// <value>Columns of table.</value>
        internal List<SplitColumnItem> Columns
        {
            get { return m_columns; }
        }

        /// <summary>
        /// Gets table's foreign keys type.
        /// </summary>
        /// <value>Table foreign key type.</value>
        internal ForeignKeyType ForeignKeyType
        {
            get { return m_foreignKeyType; }
        }

        /// <summary>
        /// Adds the column.
        /// </summary>
        /// <param name="column">Column.</param>
        /// <param name="isCopy">If set to <c>true</c> is copy.</param>
        [CLSCompliant(false)]
        public void AddColumn(SqlColumn column, bool isCopy)
        {
            // A second add of the same column is not merged. Each call appends a new entry, and
            // ColumnsIsPk would then count that column twice.
            m_columns.Add(new SplitColumnItem(column, isCopy));
        }

        /// <summary>
        /// Determines whether all of the secondary table columns is primary keys on parent table
        /// </summary>
        /// <param name="parentTable">Parent table.</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public bool ColumnsIsPk(SqlTable parentTable)
        {
            if (parentTable == null)
            {
                throw new ArgumentNullException("parentTable");
            }

            SqlPrimaryKey primaryKeyConstraint = parentTable.PrimaryKey;

            if (primaryKeyConstraint == null)
            {
                return false;
            }

            // This counts only the copied columns. Every copied column must be in the parent key,
            // and their count must equal the key size. Example: key (A,B) with copies A,B gives
            // true; copies A alone gives false.
            int count = 0;

            foreach (SplitColumnItem item in Columns)
            {
                if(item.IsCopy)
                {
                    count++;
                    bool exist = false;
                    foreach (IColumn key in primaryKeyConstraint.Columns)
                    {
                        // The names are compared with case-sensitive string equality, unlike
                        // FindColumnByName, which can ignore case.
                        if (key.Name.Equals(item.Column.Name))
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (!exist)
                    {
                        return false;
                    }
                }
            }

            // If no column is a copy, the count is zero. This returns true only when the key has
            // zero columns.
            if (count == primaryKeyConstraint.Columns.Count)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the column by name.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        /// <param name="ignoreCase">If set to <c>true</c> the name is compared ignoring case.</param>
        /// <returns>SplitColumnItem with specified column name.</returns>
        internal SplitColumnItem FindColumnByName(string columnName, bool ignoreCase)
        {
            foreach (SplitColumnItem item in m_columns)
            {
                // The first match in insertion order wins, so a duplicate name later in the list
                // is never returned.
                if (string.Equals(item.Column.Name, columnName, (ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)))
                {
                    return item;
                }
            }

            return null;
        }
    }
}
