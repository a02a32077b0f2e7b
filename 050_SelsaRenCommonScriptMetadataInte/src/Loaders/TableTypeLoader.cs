/*
 * Loads the body of a table type. It collects column definition lists and table constraint nodes
 * under the root, sends each one to its registered loader and adds the resulting table type to the
 * store. A caller such as TypeLoader may set TableType first, so that its name and schema reach
 * the columns and constraints; otherwise an unnamed type in the sys schema is created. While these
 * nodes load, the loader registered for tab_constraint_for_function is marked Suspended; the flag
 * is cleared afterwards.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class TableTypeLoader : ObjectLoader
    {
        /// <summary>
        /// Set by the caller before LoadObject and never reset, so a later call made without a new
        /// value reuses the same object.
        /// </summary>
        private TableType tableType;

        internal TableType TableType
        {
            set { tableType = value; }
            get { return tableType; }
        }

        public TableTypeLoader(MetadataSource source) : base(source) { }

        public override void LoadObject(NonterminalToken root)
        {
            List<int> typeDefTokens = new List<int>();
            typeDefTokens.Add(GrammarModifiedConstants.COLUMN_DFN_LIST);
            typeDefTokens.Add(GrammarModifiedConstants.TABLE_CONSTRAINT_FOR_FUNC_LIST);
            typeDefTokens.Add(GrammarModifiedConstants.tab_constraint_for_function);

            // When no such node exists, no id is taken and nothing is added to the store.
            List<Token> structuresForParse = ParsedTreeHelper.FindTokens(root, typeDefTokens, null, typeDefTokens);

            if (structuresForParse.Count > 0)
            {
                if (tableType == null)
                    tableType = new TableType(Source.DataObjectsStore, string.Empty, "sys");

                // The id is assigned before the loop, because constraint loaders receive it as
                // TableId and column loaders read it through ParentTable.
                tableType.Id = GetNextId();

                ILoader loader;
                Source.GetLoaderForToken(GrammarModifiedConstants.tab_constraint_for_function, out loader);

                var constraintLoafer = loader as TableConstrainForFunctionLoader;
                // The cast result is used without a null check, so the loader registered for
                // tab_constraint_for_function must be a TableConstrainForFunctionLoader.
                constraintLoafer.Suspended = true;

                foreach (NonterminalToken token in structuresForParse)
                {
                    if (Source.GetLoaderForToken(token, out loader))
                    {
                        // Constraint loaders are reset for each node: Column and ConstraintName
                        // are cleared so values from an earlier use do not carry over into this
                        // table-level constraint.
                        if (loader is TableConstraintLoader)
                        {
                            ((TableConstraintLoader)loader).Column = null;
                            ((TableConstraintLoader)loader).TableName = tableType.Name;
                            ((TableConstraintLoader)loader).SchemaName = tableType.SchemaName;
                            ((TableConstraintLoader)loader).TableId = tableType.Id;
                            ((TableConstraintLoader)loader).ConstraintName = null;
                            loader.LoadObject(token);
                        }
                        else
                        {
                            TableColumnLoader colLoader = loader as TableColumnLoader;
                            if (colLoader != null)
                            {
                                colLoader.ParentTable = tableType;
                                colLoader.LoadObject(token);
                            }
                        }
                    }
                }

                constraintLoafer.Suspended = false;

                Source.DataObjectsStore.AddDataObject(tableType);
            }
        }
    }
}
