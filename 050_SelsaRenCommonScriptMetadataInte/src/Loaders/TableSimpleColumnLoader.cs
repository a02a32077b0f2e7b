/*
 * Builds one table column from a parsed column definition and adds it to the shared data-object
 * store. LoadObject walks the root's direct children. The ID child names the column and the
 * DATATYPE child sets its SQL data type. The column-definition child is searched for attribute
 * rows that set nullability, identity, collation, masking, generated-always and other flags, and a
 * direct ADD_MASK child marks masking. Column constraints go to the loader registered for
 * column_constraint, which is first given this column and the parent table's identity. ParentTable
 * must be set before LoadObject runs, because the column's table id and its own id both come from
 * it.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class TableSimpleColumnLoader : TableColumnLoader
    {
        public TableSimpleColumnLoader(MetadataSource source) : base(source) { }

        public override void LoadObject(NonterminalToken root)
        {
            // The column is initialised as a plain definition before any token is read, so the
            // attributes below are applied on top of what InitializeColumnDefinition sets.
            TableColumn column = new TableColumn(source.DataObjectsStore);
            column.InitializeColumnDefinition();

            // ParentTable is read here and in GetNextId before any token is examined, so it must
            // not be null when LoadObject is called.
            column.TableId = ParentTable.Id;
            var id = GetNextId(ParentTable);
            column.Id = id;

            // Records whether a DATATYPE child was seen; without one, the type is built from the
            // column name after the loop.
            bool typeExists = false;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.ID)
                {
                    column.Name = ObjectName.GetObjectName(root.Tokens[i].AsNonterminal).Name;
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.DATATYPE)
                {
                    typeExists = true;

                    SqlDataType sqlType = SqlDataType.GetSqlDataType(root.Tokens[i], source);

                    // An xml type bound to a schema collection written without a schema takes the
                    // store's default schema name instead of staying empty.
                    if (sqlType != null && sqlType.XmlCollectionSchemaName != null)
                        if (string.IsNullOrEmpty(sqlType.XmlCollectionSchemaName.SchemaName))
                            sqlType.XmlCollectionSchemaName.SchemaName = source.DataObjectsStore.DefaultSchemaName;

                    column.SqlDataType = sqlType;
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.COLUMN_DFN)
                {
                    // ROW is passed both as the token to find and as a token to skip; each ROW
                    // returned is handled below as one column attribute.
                    List<int> skipTokens = new List<int>();
                    skipTokens.Add(GrammarConstants.ROW);

                    List<Token> columnAttributes = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, GrammarConstants.ROW, null, skipTokens);

                    // Only these symbols are joined into the name tested by the switch below, so
                    // comments and other tokens in a row do not change the match; for example a
                    // row holding NOT and NULL yields "NOTNULL".
                    int[] tokensWhiteList =
                    {
                        GrammarConstants.NULL,
                        GrammarConstants.NOT,
                        GrammarConstants.IDENTITY,
                        GrammarConstants.FOR,
                        GrammarConstants.REPLICATION,
                        GrammarModifiedConstants.ROWGUIDCOL,
                        GrammarConstants.SPARSE,
                        GrammarModifiedConstants.FILESTREAM
                    };

                    foreach (Token token in columnAttributes)
                    {
                        // The first non-comment child decides the kind of row. Constraint,
                        // collation and generated-always rows end with continue, so they never
                        // reach the keyword switch.
                        Token firstToken = ParsedTreeHelper.GetFirstChildSkipComments(token.AsNonterminal);

                        if (firstToken != null && firstToken.Symbol.Index == GrammarModifiedConstants.column_constraint)
                        {
                            ILoader loader;
                            // The registered loader must be a ColumnConstraintLoader, or the cast
                            // below throws. It is given this column and the parent table's name,
                            // schema and id, so the constraint it loads is tied to them.
                            source.GetLoaderForToken(GrammarModifiedConstants.column_constraint, out loader);

                            if (loader != null)
                            {
                                ColumnConstraintLoader loader_ = (ColumnConstraintLoader)loader;
                                loader_.Column = column;
                                loader_.TableName = ParentTable.Name;
                                loader_.SchemaName = ParentTable.SchemaName;
                                loader_.TableId = ParentTable.Id;
                                loader.LoadObject(firstToken.AsNonterminal);
                            }
                            continue;
                        }

                        if (firstToken != null && firstToken.Symbol.Index == GrammarModifiedConstants.COLLATE)
                        {
                            // A collation with no readable name leaves any collation name already
                            // on the column in place.
                            string collateName = GetCollationName(firstToken.AsNonterminal);
                            if (collateName != null)
                                column.CollationName = collateName;
                            continue;
                        }

                        if (firstToken != null && firstToken.Symbol.Index == GrammarModifiedConstants.GENERATED_ALWAYS)
                        {
                            // If the first child of the GENERATED node is START, the type is 1; if
                            // it is END, the type is 2; any other child leaves GeneratedAlwaysType
                            // unchanged.
                            Token generatedAlwaysDef = ParsedTreeHelper.FindToken(firstToken.AsNonterminal, GrammarModifiedConstants.GENERATED);

                            if (generatedAlwaysDef != null)
                            {
                                Token alwaysType = generatedAlwaysDef.AsNonterminal.Tokens[0];

                                if (alwaysType.Symbol.Index == GrammarConstants.START)
                                    column.GeneratedAlwaysType = 1;

                                if (alwaysType.Symbol.Index == GrammarConstants.END)
                                    column.GeneratedAlwaysType = 2;
                            }

                            continue;
                        }

                        // Unlike the branches above, this one has no continue, so a mask row still
                        // goes on to the keyword switch.
                        if (firstToken != null && firstToken.Symbol.Index == GrammarModifiedConstants.ADD_MASK)
                        {
                            column.IsMasked = true;
                            NonterminalToken maskingFunction = firstToken.AsNonterminal;
                            if (maskingFunction != null)
                                if (maskingFunction.Tokens.Length >= 7)
                                    column.MaskingFunction = maskingFunction.Tokens[5].GetTextWithoutComment().ExtractQuoteString(); // Token with string e.g.: default,partial(1,"xxxxx",3).
                        }


                        // Get token name in order to skip any comments if exists
                        string tokenName = ParsedTreeHelper.GetTokenSymbolNames(token, tokensWhiteList);
                        switch (tokenName)
                        {
                            case "FILESTREAM":
                                column.IsFilestream = true;
                                break;
                            case "NOTNULL":
                                column.IsNullable = false;
                                break;
                            case "NULL":
                                column.IsNullable = true;
                                break;
                            case "IDENTITY":
                                column.IsIdentity = true;
                                // Two integer literals give the seed and increment; for example
                                // IDENTITY(100, 5) sets seed 100 and increment 5. No literals give
                                // 1 and 1. Any other count sets IsIdentity only, with no seed,
                                // increment or IsIdentityColumn.
                                List<Token> identityTokens = ParsedTreeHelper.FindTokens(token.AsNonterminal, GrammarConstants.INT_LITERAL);

                                if (identityTokens.Count == 2)
                                {
                                    decimal number;
                                    // A literal that TryParse rejects leaves number at 0, so it
                                    // becomes a seed or increment of 0.
                                    decimal.TryParse(identityTokens[0].Text, out number);
                                    column.IdentitySeed = number;
                                    decimal.TryParse(identityTokens[1].Text, out number);
                                    column.IdentityIncrement = number;

                                    column.IsIdentity = true;
                                    column.IsIdentityColumn = true;

                                    // Only a parent of type Table also records the seed and
                                    // increment; other parents, such as a table type, keep only
                                    // the column values.
                                    if (ParentTable is Table)
                                    {
                                        ((Table)ParentTable).IdentitySeed = column.IdentitySeed;
                                        ((Table)ParentTable).IdentityIncrement = column.IdentityIncrement;
                                    }

                                }
                                else if (identityTokens.Count == 0)
                                {
                                    column.IdentitySeed = 1;
                                    column.IdentityIncrement = 1;

                                    column.IsIdentity = true;
                                    column.IsIdentityColumn = true;

                                    if (ParentTable is Table)
                                    {
                                        ((Table)ParentTable).IdentitySeed = column.IdentitySeed;
                                        ((Table)ParentTable).IdentityIncrement = column.IdentityIncrement;
                                    }

                                }

                                // NOT FOR REPLICATION inside the identity clause is detected here
                                // as a non-empty opt_not_for_replication node; a row that stands
                                // alone is matched by the next case instead.
                                List<Token> notForReplicationTokens = ParsedTreeHelper.FindTokens(token.AsNonterminal, GrammarModifiedConstants.opt_not_for_replication);
                                if (notForReplicationTokens.Count == 1 && !notForReplicationTokens[0].AsNonterminal.Empty)
                                    column.IsIdentityNotForReplication = true;
                                break;
                            case "NOTFORREPLICATION":
                                column.IsIdentityNotForReplication = true;
                                break;
                            case "ROWGUIDCOL":
                                column.IsRowGuidCol = true;
                                break;
                            case "SPARSE":
                                column.IsSparse = true;
                                break;
                        }
                    }
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.ADD_MASK)
                {
                    // A mask clause that is a direct child of the definition, not inside an
                    // attribute row, is read in the same way.
                    column.IsMasked = true;
                    NonterminalToken maskingFunction = root.Tokens[i].AsNonterminal;
                    if (maskingFunction != null)
                        if (maskingFunction.Tokens.Length >= 7)
                            column.MaskingFunction = maskingFunction.Tokens[5].GetTextWithoutComment().ExtractQuoteString(); // Token with string e.g.: default,partial(1,"xxxxx",3).
                }
            }

            // With no DATATYPE child, the data type is constructed from the column's name.
            if (!typeExists)
                column.SqlDataType = new SqlDataType(column.Name, source);

            // The column is added even when no ID child gave it a name.
            source.DataObjectsStore.AddDataObject(column);
        }

        /// <summary>
        /// Returns the text of the first string_idstring found under the COLLATE node, or null when
        /// there is none.
        /// </summary>
        internal static string GetCollationName(NonterminalToken collate)
        {
            Token collateName = ParsedTreeHelper.FindToken(collate, GrammarModifiedConstants.string_idstring, false);
            if (collateName != null) return collateName.Text;
            return null;
        }
    }
}
