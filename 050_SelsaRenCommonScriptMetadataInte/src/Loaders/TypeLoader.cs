/*
 * Turns a parsed user-defined type statement into a SqlType and adds it to the store. LoadObject
 * walks the root's direct children. The ID names the type, and a DATATYPE copies properties from
 * the matching native type through SetSqlType. A table type body goes to the TableTypeLoader with
 * a TableType that carries this name, and memory-optimised options set IsMemoryOptimized; both are
 * read only after the ID. An external name marks an assembly type and ends the walk. NULL or NOT
 * NULL keywords are applied last.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class TypeLoader : ILoader
    {
        private readonly MetadataSource source;

        public TypeLoader(MetadataSource source)
        {
            this.source = source;
        }

        #region ILoader members

        public void LoadObject(NonterminalToken root)
        {
            SqlType sqlType = new SqlType(source.DataObjectsStore);
            // Defaults for a plain alias type are set before any token is read; later branches
            // overwrite them.
            sqlType.Id = GeneratingHelper.GetNextId(SqlTypes.DataType);
            sqlType.IsUserType = true;
            sqlType.Precision = 0;
            sqlType.Scale = 0;
            sqlType.IsAssemblyType = false;
            sqlType.IsTableType = false;
            bool hasType = false;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.ID)
                {
                    ObjectName typeName = ObjectName.GetObjectName(root.Tokens[i]);
                    sqlType.Name = typeName.Name;
                    sqlType.SchemaName = typeName.SchemaName;
                    hasType = true;
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.DATATYPE)
                {
                    SqlDataType sqlDataType = SqlDataType.GetSqlDataType(root.Tokens[i], source);
                    sqlType.NativeTypeName = sqlDataType.Name;
                    // A base type written without a schema is looked up under dbo; if it is not
                    // found, nativeType is null and only the facets written in the script are
                    // applied.
                    string typeSchema = string.IsNullOrEmpty(sqlDataType.SchemaName) ? "dbo" : sqlDataType.SchemaName;
                    SqlType nativeType = source.DataObjectsStore.FindObject(SqlTypes.DataType, typeSchema, sqlDataType.Name) as SqlType;
                    SetSqlType(sqlType, nativeType, sqlDataType);
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.TABLE_TYPE_DEF && hasType)
                {
                    // The table type takes this type's name and schema, which is why this branch
                    // requires hasType.
                    TableType tableType = new TableType(source.DataObjectsStore, sqlType.Name, sqlType.SchemaName);
                    sqlType.InitialTableType();

                    ILoader loader2;
                    if (source.GetLoaderForToken(root.Tokens[i].AsNonterminal, out loader2))
                    {
                        TableTypeLoader tabletypeloader = loader2 as TableTypeLoader;
                        if (tabletypeloader != null)
                        {
                            tabletypeloader.TableType = tableType;
                            tabletypeloader.LoadObject(root.Tokens[i].AsNonterminal);
                        }
                    }

                    // This is read after the loader has run, because TableTypeLoader assigns the
                    // table type's id while loading.
                    sqlType.TypeTableObjectId = tableType.Id;
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.OPT_MEMORY_OPT_OVREF && hasType)
                {
                    // The whole statement root is searched, not just this child, and the last
                    // MEMORY_OPTIMIZED option found decides the value.
                    List<Token> matchTokens = ParsedTreeHelper.FindTokens(root, GrammarModifiedConstants.MEMORY_OPTIMIZED_OPTION, true);
                    foreach (Token token in matchTokens)
                    {
                        Token memoryOptionsName = (token as NonterminalToken).FirstTokenNonComment;
                        if (memoryOptionsName.Symbol.Index == GrammarConstants.MEMORY_OPTIMIZED)
                        {
                            NonterminalToken memoryOptictionValue = ParsedTreeHelper.FindToken(token as NonterminalToken, GrammarConstants.MEMORY_OPTIMIZED_TYPE, false).AsNonterminal;
                            if (memoryOptictionValue != null)
                            {
                                sqlType.IsMemoryOptimized = memoryOptictionValue.GetValueFromOnOff();
                            }
                        }
                    }
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.EXTERNAL_NAME)
                {
                    // An external name that is not preceded by a terminal token stops the walk
                    // without marking an assembly type.
                    if (!(ParsedTreeHelper.GetPreviousToken(root.Tokens[i]) is TerminalToken))
                        break;

                    // The name after EXTERNAL NAME is split into schema and name parts, which
                    // become the assembly and the class; for example A.B sets AssemblyName A and
                    // AssemblyClass B.
                    ObjectName name = ObjectName.GetObjectName(ParsedTreeHelper.GetNextToken(root.Tokens[i]) as NonterminalToken);
                    sqlType.IsAssemblyType = true;
                    sqlType.AssemblyName = name.SchemaName;
                    sqlType.AssemblyClass = name.Name;
                    break;
                }
            }

            // Only NULL and NOT keywords anywhere under the root are joined. A result of exactly
            // "NULL" or "NOTNULL" overrides the nullability copied from the native type; any other
            // result leaves it as it is.
            string tokenName = ParsedTreeHelper.GetTokenSymbolNames(
                root,
                new [] { GrammarConstants.NULL, GrammarConstants.NOT });

            if (tokenName == "NULL")
            {
                sqlType.IsNullable = true;
            }

            if (tokenName == "NOTNULL")
            {
                sqlType.IsNullable = false;
            }

            source.DataObjectsStore.AddDataObject(sqlType);
        }

        #endregion

        /// <summary>
        /// Copies the native type's properties onto the user type, then lets the written data type
        /// refine them. Scale is always refined, and precision and max length are refined unless
        /// the type is datetime2, which is handled by CalculatePropertiesForDateTime2 instead. Each
        /// Get method receives the current value, which is the native one when a native type was
        /// found. If both arguments are null, the user type is left unchanged.
        /// </summary>
        public static void SetSqlType(SqlType userType, SqlType nativeType, SqlDataType dataType)
        {
            if (nativeType != null)
            {
                userType.NativeTypeName = nativeType.NativeTypeName;
                userType.NativeTypeId = nativeType.NativeTypeId;
                userType.Precision = nativeType.Precision;
                userType.Scale = nativeType.Scale;
                userType.MaxLength = nativeType.MaxLength;
                userType.IsNullable = nativeType.IsNullable;
                userType.CollationName = nativeType.CollationName;
            }

            if (dataType != null)
            {
                userType.Scale = dataType.GetColumnScale(userType.Scale);

                // For datetime2 the method returns right after scale, so GetColumnPrecision and
                // GetColumnMaxLength are not called.
                if (dataType.Name.Equals("datetime2"))
                {
                    dataType.CalculatePropertiesForDateTime2(userType);
                    return;

                }

                userType.Precision = dataType.GetColumnPrecision(userType.Precision);
                userType.MaxLength = dataType.GetColumnMaxLength(userType.MaxLength);
            }
        }
    }
}
