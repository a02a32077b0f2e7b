/*
 * Loads a computed column definition inside a table. The direct children are walked in order. A
 * SQLProcedure child is handed to the FunctionComputedColumnLoader, which builds the column. An
 * ObjectIdentifier records a constraint name. An AsComputedColumnName child is passed to the table
 * constraint loader along with the column, table context and that name. Order matters, because the
 * column and name must already be read when the constraint child is reached. At the end, the
 * column is added to the store.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class TableComputedColumnLoader : TableColumnLoader
    {
        /// <summary>
        /// Holds the child currently being examined; it is overwritten on each pass of the loop.
        /// </summary>
        private GrammarParser.Tokens.Token token;

        public TableComputedColumnLoader(MetadataSource source)
            : base(source)
        { }

        public override void LoadObject(NonterminalToken root)
        {
            TableColumn column = null;
            string constraintName = null;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                this.token = root.Tokens[i];

                // Computed field
                if (this.token.Symbol.Index == (short)SqlGrammarMap.SQLProcedure)
                {
                    ILoader loader;
                    // The loader is chosen by the token itself; if it is not a
                    // FunctionComputedColumnLoader, column stays null.
                    if (this.source.GetLoaderForToken(this.token.AsNonterminal, out loader))
                    {
                        FunctionComputedColumnLoader functionLoader = loader as FunctionComputedColumnLoader;
                        if (functionLoader != null)
                        {
                            // ParentTable is passed on so the function loader builds the column
                            // for the same table.
                            functionLoader.ParentTable = this.ParentTable;
                            column = functionLoader.GetDataObject(this.token.AsNonterminal) as TableColumn;
                        }
                    }
                }

                else if (this.token.Symbol.Index == (short)SqlGrammarMap.ObjectIdentifier)
                {
                    constraintName = ObjectName.GetObjectName(this.token).Name;
                }

                else if (this.token.Symbol.Index == (short)SqlGrammarMap.AsComputedColumnName)
                {
                    ILoader constraintLoader;
                    // The loader is fetched by the TableConstraint symbol rather than by this
                    // token and then cast directly, so the loader registered there must be a
                    // TableConstraintLoader or the cast throws InvalidCastException.
                    source.GetLoaderForToken((short)SqlGrammarMap.TableConstraint, out constraintLoader);
                    if (constraintLoader != null)
                    {
                        TableConstraintLoader tableConstraintLoader = (TableConstraintLoader)constraintLoader;
                        tableConstraintLoader.Column = column;
                        tableConstraintLoader.TableName = this.ParentTable.Name;
                        tableConstraintLoader.SchemaName = this.ParentTable.SchemaName;
                        tableConstraintLoader.TableId = this.ParentTable.Id;
                        tableConstraintLoader.ConstraintName = constraintName;
                        // If that loader is Suspended, this call only queues the token together
                        // with the context set above.
                        constraintLoader.LoadObject(this.token.AsNonterminal);
                    }
                }
            }

            this.source.DataObjectsStore.AddDataObject(column);
        }
    }
}
