/*
 * Applies an ALTER COLUMN clause to a column that already exists in ParentTable. The direct
 * children are walked in order. An ObjectIdentifier selects the column by name within
 * ParentTable.Id, and each later token changes that column: its data type, collation, nullability,
 * or one of the ADD/DROP flags. Nothing new is added to the store; the found object is modified in
 * place. ParentTable must be set before LoadObject is called.
 */
using System;
using System.Linq;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class TableAlterColumnLoader : TableColumnLoader
    {
        public TableAlterColumnLoader(MetadataSource source)
            : base(source)
        { }

        public override void LoadObject(NonterminalToken root)
        {
            TableColumn column = null;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];

                if (token.Symbol.Index == (short)SqlGrammarMap.ObjectIdentifier)
                {
                    ObjectName name = ObjectName.GetObjectName(token);
                    // The column is looked up as a sub-object of the parent table's id, so a
                    // column of the same name in another table is never matched.
                    column = this.source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, this.ParentTable.Id, name.Name) as TableColumn;

                    if (column == null)
                    {
                        // After a failed lookup, an error is saved and the following tokens are
                        // skipped until another identifier is found.
                        this.source.DataObjectsStore.SaveError(String.Format("Alter operation ignored for column ‘{0}’ in the ‘{1}.{2}’ table", SqlTypes.TableColumn, this.ParentTable.SchemaName, this.ParentTable.Name));
                    }
                }

                // Tokens before the identifier are ignored because column is still null.
                if (column != null)
                {
                    switch (token.Symbol.Index)
                    {
                        case (short)SqlGrammarMap.DataType:
                            SqlDataType sqlDataType = SqlDataType.GetSqlDataType(token, this.source);
                            column.SqlDataType = sqlDataType;
                            break;

                        case (short)SqlGrammarMap.CollationDefinitionName:
                            string collationName = TableSimpleColumnLoader.GetCollationName(token.AsNonterminal);
                            // Here continue moves on to the next token, so a collation node
                            // without a name leaves the column's collation unchanged.
                            if (collationName == null)
                                continue;

                            column.CollationName = collationName;
                            break;

                        case (short)SqlGrammarMap.NULL:
                            {
                                Token previousToken = token.GetPreviousToken();
                                // Nullability is read from the preceding token: "NOT NULL" gives
                                // false and a bare "NULL" gives true.
                                column.IsNullable = (previousToken.Symbol.Index != (short)SqlGrammarMap.NOT);
                            }
                            break;

                        case (short)SqlGrammarMap.ADD:
                        case (short)SqlGrammarMap.DROP:
                            {
                                // ADD sets the chosen flag to true and DROP sets it to false; for
                                // example, "DROP PERSISTED" makes IsPersisted false.
                                bool isAdd = (token.Symbol.Index == (short)SqlGrammarMap.ADD);
                                Token nextToken = token.GetNextToken();

                                // The keyword after ADD or DROP picks the flag; any other keyword
                                // leaves the column unchanged.
                                if (nextToken != null)
                                {
                                    if (nextToken.Symbol.Index == (short)SqlGrammarMap.RowGuidCC)
                                        column.IsRowGuidCol = isAdd;
                                    else if (nextToken.Symbol.Index == (short)SqlGrammarMap.Persisted)
                                        column.IsPersisted = isAdd;
                                    else if (nextToken.Symbol.Index == (short)SqlGrammarMap.NOT)
                                        column.IsIdentityNotForReplication = isAdd;
                                    //The SPARSE attribute is available for sql 2008 and above
                                    else if (nextToken.Symbol.Index == (short)SqlGrammarMap.SparsecolumnP)
                                        column.IsSparse = isAdd;
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
}
