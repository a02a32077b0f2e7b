/*
 * Describes a table that columns are split into: its schema and name, how it is joined, which side
 * holds the foreign key, and the columns added through AddColumn as SplitColumnItem entries.
 * ColumnsIsPk checks those columns against the primary key of the parent table, and
 * FindColumnByName looks one of them up by name.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    public class SecondaryTable
    {
        internal List<SplitColumnItem> Columns { get; } = new List<SplitColumnItem>();

        [CLSCompliant(false)]
        public SecondaryTable(string schemaName, string tableName, bool foreignKeyOnPrimary,
                              JoinType joinType)
        {
            SchemaName = schemaName;
            TableName = tableName;
            // The bool from the caller becomes ForeignKeyType.Primary when true and
            // ForeignKeyType.Secondary otherwise; the property has no setter, so it is fixed from
            // here on.
            ForeignKeyType = foreignKeyOnPrimary ? ForeignKeyType.Primary : ForeignKeyType.Secondary;
            JoinType = joinType;
        }

        internal ForeignKeyType ForeignKeyType { get; }

        public JoinType JoinType { get; set; }

        public string SchemaName { get; set; }

        public string TableName { get; set; }

        [CLSCompliant(false)]
        public void AddColumn(SqlColumn column, bool isCopy)
        {
            Columns.Add(new SplitColumnItem(column, isCopy));
        }

        [CLSCompliant(false)]
        public bool ColumnsIsPk(SqlTable parentTable)
        {
            if (parentTable == null)
                throw new ArgumentNullException(nameof(parentTable));

            var parentTablePk = parentTable.PrimaryKey;
            if (parentTablePk == null)
                return false;

            // Counts only the columns flagged IsCopy, and requires each of them to have a name
            // found in the parent primary key.
            int pkNameCount = 0;
            foreach (var splitColumn in Columns)
            {
                if (splitColumn.IsCopy)
                {
                    pkNameCount++;
                    bool found = false;
                    foreach (IColumn element in parentTablePk.Columns)
                    {
                        // Names are compared with string.Equals, so the match is ordinal and
                        // case-sensitive.
                        if (element.Name.Equals(splitColumn.Column.Name))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                        return false;
                }
            }

            // The count must equal the number of key columns, so a key (A, B) with only A copied
            // gives false, and so does copying Id twice for a key (Id).
            if (pkNameCount != parentTablePk.Columns.Count)
                return false;

            return true;
        }

        internal SplitColumnItem FindColumnByName(string columnName, bool ignoreCase)
        {
            foreach (SplitColumnItem column in Columns)
            {
                // Returns the first column whose name matches, or null; ignoreCase picks an
                // ordinal case-insensitive comparison instead of an exact ordinal one.
                if (string.Equals(column.Column.Name, columnName,
                        ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                {
                    return column;
                }
            }

            return null;
        }
    }
}
