/*
 * Wraps column identifiers in square brackets. For a nonterminal, it finds every Identifier
 * terminal and skips collation names. It asks ObjectName for the text with square-bracket quoting
 * and writes that text back only when AddBracketsForIdentifier's checks allow it. In Columns mode,
 * a node whose symbol is in the exclusion table is skipped when its parent's symbol is listed for
 * it.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.TypesValidation;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
    /// <summary>
    /// SqlFormatter add brackets for column names
    /// </summary>
    class SqlFormatterEncloseColumnsInBrackets : Formatter
    {
        /// <summary>
        /// Built once for all instances. Keys are node symbol indexes, and values are sorted arrays
        /// of parent symbol indexes that cancel formatting for that node.
        /// </summary>
        private static readonly Dictionary<int, int[]> nonColumnsLists = CreateNonColumnsLists();
        /// <summary>
        /// Set at construction. The exclusion table is consulted only when this is
        /// ListType.Columns.
        /// </summary>
        private readonly ListType listType;

        public SqlFormatterEncloseColumnsInBrackets(FormattingOptions options, FormattingLogger logger, ListType listType)
            : base(options, logger)
        {
            this.listType = listType;
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (listType == ListType.Columns && nonColumnsLists.ContainsKey(token.Symbol.Index))
            {
                // List to exclude:
                //<computed_column_definition> :: = column_name AS computed_column_expression
                //view_element Nonterminal: create_view_statement_list_item
                if (token.Parent != null && System.Array.BinarySearch<int>(nonColumnsLists[token.Symbol.Index], token.Parent.Symbol.Index) >= 0)
                {
                    return;
                }
            }
            // This check runs after the exclusion check, so a terminal token that is excluded
            // returns without this exception.
            if (!token.IsNonterminal)
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, this.GetType().Name + 1);

            var columnToken = token.AsNonterminal.FindTokens((int)Terminal.Identifier);

            foreach (Token identifier in columnToken)
            {
            	if (SqlFormatterHelper.IsCollationIdentifier(identifier))
            		continue;
				var objectName = ObjectName.GetObjectName(identifier);
				if (objectName != null)
				{
					objectName.QuoteName = StringHelper.QuoteType.SquareBracket;// the metadata lib puts missing brackets
					AddBracketsForIdentifier(identifier.AsTerminal, objectName.GetText());
				}
            }
        }

        /// <summary>
        /// Leaves the identifier unchanged when it already needs quoting, is a keyword, a function
        /// name, a type name, a constraint name, or a table or schema name inside a constraint.
        /// Otherwise the token text is replaced with newText.
        /// </summary>
        private static void AddBracketsForIdentifier(TerminalToken token, string newText)
        {
            var identifierText = token.Text;
            
            if (StringHelper.NeedQuoteSqlName(identifierText) || RefactorHelper.IsKeyword(identifierText)
                || SysObjectNamesHelper.IsFunctionName(token) || TypesValidationHelper.IsTypeName(token)
                || RefactorHelper.IsConstraintName(token) || RefactorHelper.IsTableSchemaNameInConstraint(token))
            {
                return;
            }

            // The raw text is checked here, so an identifier already written as [Name] starts with
            // '[' and is left as it is. The name #tmp passes this check, and 1abc does not.
            if (!char.IsLetter(identifierText[0]) && identifierText[0] != '_' && identifierText[0] != '#')
            {
                return;
            }
            for (int i = 1; i < identifierText.Length; i++)
            {
                if (!char.IsLetterOrDigit(identifierText[0]) && identifierText[0] != '_' && identifierText[0] != '#' &&
                    identifierText[0] != '@' && identifierText[0] != '$')
                {
                    return;
                }
            }

            ParsedTreeHelper.ModifyTerminalText(token, newText);
        }

        private static Dictionary<int, int[]> CreateNonColumnsLists()
        {
            var tmp = new Dictionary<int, int[]>();

            // Order: Terminal - Nonterminal
            // <computed_column_definition> :: = column_name AS computed_column_expression
            int[] temp = new int[] { 2643, 2158, 2134, 2184, 2153, 2139, 2155, 2145, 1848 };
            // Sorted because Format finds parent indexes in this array with BinarySearch.
            System.Array.Sort(temp);
            tmp.Add(2402, temp);

            // view_element Nonterminal: create_view_statement_list_item
            temp = new int[] { 2495, 1972, 2457, 2423, 1848 };
            System.Array.Sort(temp);
            tmp.Add(1653, temp);

            return tmp;
        }
    }
}
