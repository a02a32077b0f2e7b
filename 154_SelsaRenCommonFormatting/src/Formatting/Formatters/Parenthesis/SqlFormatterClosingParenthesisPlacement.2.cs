/*
 * Places a closing parenthesis on a new line by attaching indent tags to its token, following the
 * options for that kind of parenthesis. Format first checks the token, then asks ParenthesisHelper
 * whether to format this parenthesis and which type it is. It then reads the options for that type
 * and stops early when formatting or the new-line move is switched off. The closing indent type
 * decides which tag is built and which token its indent is measured from. When a tag is built, it
 * is stored on the token together with a decrement tag.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis
{
    using SelsaRen.Common.Formatting.Formatting.Enums;
    using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
    using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
    using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
    using SelsaRen.Common.Formatting.Properties;
    using SelsaRen.Common.GrammarParser.Exceptions;
    using SelsaRen.Common.GrammarParser.Tokens;

    /// <summary>Class for formatting the closing parenthesis placement.</summary>
    internal class SqlFormatterClosingParenthesisPlacement : Formatter
    {
        /// <summary>
        /// The SqlFormatterClosingParenthesisPlacement constructor.
        /// </summary>
        /// <param name="options">The Formatting options.</param>
        /// <param name="logger">Logger for recording formatting operations.</param>
        public SqlFormatterClosingParenthesisPlacement(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// This method check and format the closing parenthesis.
        /// </summary>
        /// <param name="token">The closing parenthesis token.</param>
        /// <param name="formattingContext">The Formatting context.</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Only a terminal whose symbol index is the closing parenthesis is accepted; any other
            // token is treated as a caller error and throws instead of being skipped.
            if (!token.IsTerminal || token.Symbol.Index != (int)SqlTerminalSymbols.ClosingParenthesis)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            // get the current and parent statement
            ParenthesisTypes type = ParenthesisTypes.Nothing;
            // A token without a parent, or one the helper does not mark for formatting, is left as
            // is; otherwise type holds the kind used to pick the option set.
            if (token.Parent == null || !ParenthesisHelper.IsFormatParenthesis(token, options, out type))
            {
                return;
            }

            // check to see if it needs to be placed on a new line and for each type of indent
            ParenthesisTypeOptions parenthesisOptions = options.ParenthesisOptions.Get(type);
            // Both switches must be on: the general format switch for this type and the
            // move-to-new-line switch for closing parentheses.
            if (!parenthesisOptions.FormatParenthesisOnOff || !parenthesisOptions.ClosingParenthesisMoveToNewLineOnOff)
            {
                return;
            }

            if (parenthesisOptions.DontFormatIfNested)
            {
                // Follows parent links up to the root, so the nested check below searches the
                // whole tree and not only the local statement.
                var topMostParent = token;
                while (topMostParent.Parent != null)
                {
                    topMostParent = topMostParent.Parent;
                }

                // When the nested option is set, formatting goes on only if the helper, searching
                // from the root, returns a parenthesis for this token; a null result ends here.
                if (ParenthesisHelper.ParentParenthesis(topMostParent, token) == null)
                {
                    return;
                }
            }

            Token parentStatement = SqlFormatterHelper.GetParentStatement(token.Parent);
            // This result is used only as a gate in the Fixed case, while the tag built there
            // measures its indent from parentStatement.
            Token parentStatementForParenthesis = ParenthesisHelper.ParentTokenForParenthesis(
                token, parentStatement, type, parenthesisOptions.OpeningParenthesisMoveToNewLineOnOff);

            IndentTagBase tag = null;
            switch (parenthesisOptions.ClosingParenthesisNewLineIndentType)
            {
                case ClosingParenthesisIndentType.AlignWithOpeningParenthesis:
                    // No tag is built when no matching opening parenthesis is found, so the token
                    // keeps its current position.
                    Token openingParenthesis = ParenthesisHelper.GetOpeningParenthesis(token);
                    if (openingParenthesis != null)
                    {
                        // indent
                        tag = new NewLineRelativeParenthesisIndentTag(
                            token,
                            openingParenthesis,
                            0,
                            parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
                            options,
                            IndentApplyType.Before,
                            false);
                    }

                    break;
                case ClosingParenthesisIndentType.AlignToEndOfPreviousLine:
                    TerminalToken previousTerminal = token.AsTerminal.PreviousTerminal;
                    // The indent offset is the length of the previous terminal's text, so after a
                    // terminal "name" the offset is 4, relative to that terminal.
                    int indentSize = previousTerminal.Text.Length;

                    // indent
                    tag = new NewLineRelativeParenthesisIndentTag(
                        token,
                        previousTerminal,
                        indentSize,
                        parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
                        options,
                        IndentApplyType.Before,
                        false);

                    break;
                // The keyword-relative tag always gets a fixed argument of 1, whatever indent size
                // is configured.
                case ClosingParenthesisIndentType.IndentWithKeyword:
                    tag = new NewLineKeywordParenthesisIndentTag(
                        token,
                        1,
                        parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
                        IndentApplyType.Before,
                        false);

                    break;
                // A tag is built only when the earlier lookup returned a token; its size comes
                // from ClosingParenthesisMoveToNewLineIndentSize.
                case ClosingParenthesisIndentType.Fixed:
                    // check if it needs to be placed on a new line
                    if (parentStatementForParenthesis != null)
                    {
                        // indent
                        tag = new NewLineRelativeParenthesisIndentTag(
                            token,
                            parentStatement,
                            parenthesisOptions.ClosingParenthesisMoveToNewLineIndentSize,
                            parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
                            options,
                            IndentApplyType.Before,
                            false);
                    }

                    break;
                default:
                    break;
            }

            // add to the formatting context
            if (tag != null)
            {
                // Both tags go on the same token: the new-line indent tag applies before it and
                // the decrement tag after it.
                SqlFormatterHelper.SetIndentTag(token, tag);
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
