/*
 * Moves the AS keyword of an alias onto its own line and, depending on
 * QueriesAliasesPlaceAsIndentType, indents it either with a keyword-aligned tag or by a fixed size
 * relative to the enclosing statement. The indent opened before AS is closed by a
 * DecrementIndentTag after the alias's rightmost non-comment terminal, so both tags are set
 * together or not at all.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Enums;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    /// <summary>
    /// Determines how and when the AS should be indented
    /// </summary>
    internal class SqlFormatterAsIndent : Formatter
    {
        public SqlFormatterAsIndent(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }
        public override void Format(Token token, FormattingContext formattingContext)
        {
            Token as_ = token.AsNonterminal.FindTokenNonRecursive((int)SymbolType.TERM_AS);
            if (null == as_)
                return;

            // Aliases without an AliasAS, SELECT_STMT or UpdateFromClause ancestor are left
            // untouched, including where their AS sits.
            if (false == NeedFormatAlias(token))
                return;

            SqlFormatterHelper.ShiftTokenOnNewLine(as_);

            IndentTagBase indent = null;
            // For any option value other than the two handled cases, indent stays null: AS is
            // still shifted, but no tags are added.
            switch (options.QueriesAliasesPlaceAsIndentType)
            {
                case AsIndentType.AlignWithKeyword:
                    indent = new KeywordIndentTag(1, IndentApplyType.Before);
                    break;
                case AsIndentType.Fixed:
                    Token statement = SqlFormatterHelper.GetParentStatement(token);
                    if (null != statement)
                        indent = new RelativeIndentTag(statement, options.QueriesAliasesPlaceAsFixedIndentSize, options, IndentApplyType.Before);
                    break;
            }
            // Despite its name, this is the last non-comment terminal of the alias token, which is
            // where the indent ends.
            Token firstTerminalInAliasName = token.AsNonterminal.RightmostTerminalNonComment;
            if (null != indent && null != firstTerminalInAliasName)
            {
                SqlFormatterHelper.SetIndentTag(as_, indent);
                SqlFormatterHelper.SetIndentTag(firstTerminalInAliasName, new DecrementIndentTag(IndentApplyType.After));
            }
        }
        
        /// <summary>
        /// Determines whether an alias need format, by checking the parent token.
        /// </summary>
        /// <param name="token">alias (simpleAlias, aliasAs) token</param>
        private static bool NeedFormatAlias(Token token)
        {
            int[] parentsConditions = new int[] 
            {
                (int)SymbolType.AliasAS,
                (int)SymbolType.SELECT_STMT,
                (int)SymbolType.UpdateFromClause
            };

            return null != SqlFormatterHelper.FindParent(token, parentsConditions);
        }
    }
}
