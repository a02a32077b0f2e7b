/*
 * Qualifies names in a table-creating statement in two steps. First the table name, taken from the
 * first direct identifier, is turned into an ObjectName, qualified as a table and written back.
 * Then each column definition is handed to ParseSqlType. ParseSqlType scans the definition's
 * direct children and qualifies the first identifier that follows an XML or DOCUMENT keyword as an
 * XML schema collection.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class QualifyNameTable : Refactor
    {
        public QualifyNameTable(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Terminal tokens have no children to search, so they are skipped along with null.
            if (token == null || token.IsTerminal)
                return;

            Token tableName = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_ID);
            if (tableName == null)
                return;

            #region qualify name of the table being created
            ObjectName name = refactorContextSettings.CreateObjectName(tableName);
            // The table name is replaced only if both CreateObjectName and QualifyName return a
            // name. A null at either step leaves the original text in place.
            if (name != null)
            {
                name = refactorContextSettings.MetadataHelper.QualifyName(name, SqlTypes.Table);
                if (name != null)
                    ParsedTreeHelper.ReplaceName(tableName.AsNonterminal, name);
            }
            #endregion

            #region qualify name of data types
            Token columnDefinitions = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_COLUMN_DEFINITIONS);
            if (columnDefinitions != null)
            {
                // Column definitions are processed one by one. A statement without a
                // column-definitions node skips this step.
                foreach (NonterminalToken columnDefinition in columnDefinitions.AsNonterminal.FindTokens(new int[] { ScriptGrammar.IDX_COLUMN_DEFINITION }, null, new int[] { ScriptGrammar.IDX_COLUMN_DEFINITION }))
                    ParseSqlType(columnDefinition, refactorContextSettings.MetadataHelper);
            }
            #endregion
        }

        /// <summary>
        /// Only direct children are scanned, and a flag is set once an XML or DOCUMENT keyword is
        /// seen. An identifier that comes before such a keyword is ignored. The first identifier
        /// after it is qualified as an XmlSchemaCollection.
        /// </summary>
        private void ParseSqlType(NonterminalToken typeToken, Helpers.MetadataHelper metadataHelper)
        {
            bool isXml = false;
            for (int i = 0; i < typeToken.Tokens.Length; i ++)
            {
                switch (typeToken.Tokens[i].Symbol.Index)
                {
                    case ScriptGrammar.IDX_KW_XML:
                    case ScriptGrammar.IDX_KW_DOCUMENT:
                        isXml = true;
                        break;
                    case ScriptGrammar.IDX_ID:
                        if (isXml)
                        {
                            ParsedTreeHelper.QualifyObjectName(typeToken.Tokens[i].AsNonterminal, SqlTypes.XmlSchemaCollection, metadataHelper);
                            // Returning here means at most one schema collection name is qualified
                            // per column definition.
                            return;
                        }
                        break;
                }

            }
        }
    }
}
