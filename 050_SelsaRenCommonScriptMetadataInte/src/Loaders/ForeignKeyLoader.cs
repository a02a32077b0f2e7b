/*
 * Builds ForeignKey objects from parsed foreign key constraint definitions. The owning table comes
 * from properties the caller sets first: TableId or Column, TableName and ConstraintName.
 * GetDataObject then returns the new key without adding it to the store, and LoadObject does
 * nothing. A column-level constraint with no column list falls back to Column, both for naming and
 * as its only referencing column. ParseActionReference turns each ON DELETE/UPDATE clause into a
 * numeric code.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class ForeignKeyLoader : ObjectLoader, ILoaderEx
    {
        /// <summary>
        /// Left null or empty, this makes GetDataObject generate a system name.
        /// </summary>
        private string constraintName;
        private string tableName = string.Empty;
        private int table_id;
        /// <summary>
        /// The column a column-level constraint is declared on. It may be null for table-level
        /// constraints.
        /// </summary>
        private TableColumn column;

        // Properties
        public int TableId
        {
            get { return table_id; }
            set { table_id = value; }
        }
        public TableColumn Column
        {
            get { return column; }
            // A non-null Column overwrites TableId with column.TableId, so setting TableId after
            // Column wins. Setting Column to null keeps the current TableId.
            set 
            { 
                column = value;
                if (column != null)
                    table_id = column.TableId;
            }
        }
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        public string ConstraintName
        {
            get { return constraintName; }
            set { constraintName = value; }
        }

        // Constructors
        public ForeignKeyLoader(MetadataSource source)
            : base(source)
        {
        }

        // Methods
        public override void LoadObject(NonterminalToken root)
        {

        }
        public DataObject GetDataObject(NonterminalToken root)
        {
            ForeignKey foreignKey = new ForeignKey(Source.DataObjectsStore);
            foreignKey.Id = GetNextId();
            // TableId is copied now, so changing it later does not affect this key.
            foreignKey.ReferencingTableId = TableId;

            List<string> referencingColumns = new List<string>();
            List<string> referencedColumns = new List<string>();
            // Only direct children are examined. Column lists, referenced table, NOT marker and
            // actions may appear in any order.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == SScriptConstants.ReferencingColumns)
                {
                    foreach (KeyValuePair<ObjectName, bool> nameValuePair in ParsedTreeHelper.GetColumns(root.Tokens[i].AsNonterminal, false))
                        referencingColumns.Add(nameValuePair.Key.Name);
                }
                else if (root.Tokens[i].Symbol.Index == SScriptConstants.ReferencedColumns)
                {
                    foreach (KeyValuePair<ObjectName, bool> nameValuePair in ParsedTreeHelper.GetColumns(root.Tokens[i].AsNonterminal, false))
                        referencedColumns.Add(nameValuePair.Key.Name);
                }
                else if (root.Tokens[i].Symbol.Index == SScriptConstants.TableName)
                {
                    // Table holds the full parsed ObjectName of the TableName child, not just its
                    // Name.
                    foreignKey.Table = ObjectName.GetObjectName(root.Tokens[i]);                       
                }
                else if (root.Tokens[i].Symbol.Index == SScriptConstants.Enabled)
                {
                    Token token = ParsedTreeHelper.GetFirstChildSkipComments(root.Tokens[i].AsNonterminal);
                    if (token != null)
                    {
                        // NOT as the first child of the Enabled node sets IsNotForReplication. Any
                        // other first child leaves it unchanged.
                        if (token.Symbol.Index == SScriptConstants.Not)
                            foreignKey.IsNotForReplication = true;
                    }
                }
                else if (root.Tokens[i].Symbol.Index == SScriptConstants.ReferentialActions)
                {
                    List<int> searchedSymbols = new List<int>();
                    searchedSymbols.Add(SScriptConstants.OneReferentialAction);

                    foreach (NonterminalToken action in ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, searchedSymbols, null, searchedSymbols))
                        ParseActionReference(action, foreignKey);
                }
            }

            if (string.IsNullOrEmpty(ConstraintName))
            {
                if (referencingColumns.Count == 0)
                {
                    // A column-level constraint with no column list gets a system name that
                    // includes the column, and that column becomes the only referencing column.
                    foreignKey.Name = GeneratingHelper.GenerateSystemName("FK", tableName, column, foreignKey.Id);
                    referencingColumns.Add(column.Name);
                }
                else
                    foreignKey.Name = GeneratingHelper.GenerateSystemName("FK", tableName, foreignKey.Id);
            }
            else
            {
                // An explicit name marks the key as not system-named.
                foreignKey.Name = constraintName;
                foreignKey.IsSystemNamed = false;
            }

            // Covers a named column-level constraint, which skips the fallback above.
            if (referencingColumns.Count == 0 && column != null)
                referencingColumns.Add(column.Name);

            // The lists are paired by position: (a, b) REFERENCES t(x, y) maps a to x and b to y.
            // If the counts differ, no columns are added and the key is returned with empty column
            // lists.
            if (referencingColumns.Count == referencedColumns.Count)
            {
                for (int i = 0; i < referencingColumns.Count; i++)
                {
                    // Referencing names are resolved to column ids within TableId. Referenced
                    // columns are kept as plain names.
                    TableColumn tableColumn = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, TableId, referencingColumns[i]) as TableColumn;
                
                    // One unresolved referencing column discards the whole key by returning null,
                    // even though its id was already taken.
                    if (tableColumn != null)
                        foreignKey.ReferencingColumns.Add(tableColumn.Id);
                    else
                        return null;

                    foreignKey.ReferencedColumns.Add(referencedColumns[i]);
                }
            }
            return foreignKey;
        }
        private void ParseActionReference(NonterminalToken action, ForeignKey key)
        {
            // Stays 0 when none of the action symbols appear in the clause.
            byte type = 0;
            bool delete = false;
            bool update = false;
            // The loop stops at the first action symbol, so DELETE or UPDATE must come before it.
            // For example, ON DELETE CASCADE sets delete to true and type to 1, giving
            // DeleteReferentialAction = 1. The codes are Cascade 1, No 0, NoAction 2, Default 3.
            for (int i = 0; i < action.Tokens.Length; i++)
            {
                if (action.Tokens[i].Symbol.Index == SScriptConstants.Delete)
                    delete = true;
                else if (action.Tokens[i].Symbol.Index == SScriptConstants.Update)
                    update = true;
                else
                {
                    if (action.Tokens[i].Symbol.Index == SScriptConstants.Cascade)
                    {
                        type = 1;
                        break;
                    }
                    else if (action.Tokens[i].Symbol.Index == SScriptConstants.No)
                    {
                        type = 0;
                        break;
                    }
                    else if (action.Tokens[i].Symbol.Index == SScriptConstants.NoAction)
                    {
                        type = 2;
                        break;
                    }
                    else if (action.Tokens[i].Symbol.Index == SScriptConstants.Default)
                    {
                        type = 3;
                        break;
                    }
                }
            }
            // If both flags are set, both actions get the same code.
            if (update)
                key.UpdateReferentialAction = type;
            if (delete)
                key.DeleteReferentialAction = type;
        }
    }
}
