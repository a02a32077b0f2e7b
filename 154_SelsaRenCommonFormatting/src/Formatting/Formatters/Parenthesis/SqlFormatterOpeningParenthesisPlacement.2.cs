namespace SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis
{
    using SelsaRen.Common.Formatting.Formatting.Enums;
    using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
    using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
    using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
    using SelsaRen.Common.Formatting.Properties;
    using SelsaRen.Common.GrammarParser.Exceptions;
    using SelsaRen.Common.GrammarParser.Tokens;

    /// <summary>Class for formatting the opening parenthesis placement.</summary>
    internal class SqlFormatterOpeningParenthesisPlacement : Formatter
    {
        /// <summary>
        /// The SqlFormatterOpeningParenthesisPlacement constructor.
        /// </summary>
        /// <param name="options">The Formatting options.</param>
        /// <param name="logger">Logger for recording formatting operations.</param>
        public SqlFormatterOpeningParenthesisPlacement(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// This method check and format the opening parenthesis.
        /// </summary>
        /// <param name="token">The opeing parenthesis token.</param>
        /// <param name="formattingContext">The Formatting context.</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Only a terminal whose symbol is the opening parenthesis is accepted; any other token
            // is rejected with an exception instead of being tagged.
            if (!token.IsTerminal || token.Symbol.Index != (int)SqlTerminalSymbols.OpeningParenthesis)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            // get the current and parent statement
            ParenthesisTypes type = ParenthesisTypes.Nothing;
            // A root token or an unclassified parenthesis is skipped, so options are never looked
            // up for type Nothing.
            if (token.Parent == null || !ParenthesisHelper.IsFormatParenthesis(token, options, out type))
            {
                return;
            }

            // check to see if it needs to be placed on a new line and for each type of indent
            ParenthesisTypeOptions parenthesisOptions = options.ParenthesisOptions.Get(type);
            // Unlike the closing case, the move-to-new-line switch is not checked here, because
            // the code between the parentheses is formatted even when the parenthesis itself stays
            // in place.
            if (!parenthesisOptions.FormatParenthesisOnOff)
            {
                // only if we format it
                return;
            }

            // Returns early when the helper finds no enclosing parenthesis from the root, so
            // neither the parenthesis nor its inner code gets tags.
            if (parenthesisOptions.DontFormatIfNested)
            {
                var topMostParent = token;
                while (topMostParent.Parent != null)
                {
                    topMostParent = topMostParent.Parent;
                }

                if (ParenthesisHelper.ParentParenthesis(topMostParent, token) == null)
                {
                    return;
                }
            }

            // first we see if the parenthesis needs to be placed on a new line
            Token parentStatement = SqlFormatterHelper.GetParentStatement(token.Parent);
            // This is computed before the code-between step and may be looked up again below when
            // the code between the parentheses is also moved.
            Token parentStatementForParenthesis = ParenthesisHelper.ParentTokenForParenthesis(
                token, parentStatement, type, parenthesisOptions.OpeningParenthesisMoveToNewLineOnOff);

            // check if we have code between option on
            Token tokenBetweenCode;
            // The helper also returns the first token inside the parentheses; both its result and
            // a non-null token are required.
            bool codeBetweenParenthesis = ParenthesisHelper.IsFormatCodeBetween(token, options, out tokenBetweenCode);
            if (tokenBetweenCode != null && codeBetweenParenthesis &&
                parenthesisOptions.CodeBetweenParenthesisMoveToNewLineOnOff)
            {
                // If the inner code itself begins with an opening parenthesis, whether a terminal
                // or a nonterminal whose leftmost terminal is one, it is skipped here, so directly
                // nested parentheses are moved to a new line once and formatted as one
                // parenthesis.
                bool skip = false;
                TerminalToken terminal = tokenBetweenCode.AsTerminal;
                NonterminalToken nonterminal = tokenBetweenCode.AsNonterminal;
                if (terminal != null)
                {
                    if (((Token)terminal).Symbol.Index == (int)SqlTerminalSymbols.OpeningParenthesis)
                    {
                        // we have nested parenthesis, it calls the move to a new line only once and formats it as one
                        // parenthesis see bug 11652
                        skip = true;
                    }
                }
                else if (nonterminal != null &&
                         nonterminal.LeftmostTerminal.Symbol.Index == (int)SqlTerminalSymbols.OpeningParenthesis)
                {
                    // we have nested parenthesis, it calls the move to a new line only once and formats
                    // it as one parenthesis see bug 11652
                    skip = true;
                }

                // When skipped, the inner parenthesis gets its own tags when this formatter runs
                // for it.
                if (!skip)
                {
                    // format the code between parenthesis
                    FormatCodeBetweenParenthesis(parenthesisOptions, token, tokenBetweenCode);
                }
            }

            // check to see if it needs to be placed on a new line
            if (!parenthesisOptions.OpeningParenthesisMoveToNewLineOnOff)
            {
                // The parenthesis stays on its line, but any tags for the code between it were
                // already added above.
                return;
            }

            // When the lookup returned an opening parenthesis and the inner code is also moved,
            // the lookup runs again starting from that parenthesis, so the indent follows the line
            // where the inner code begins. A null result from the first lookup skips this step.
            if (parenthesisOptions.CodeBetweenParenthesisMoveToNewLineOnOff &&
                parentStatementForParenthesis != null &&
                parentStatementForParenthesis.Symbol.Index == (int)SqlTerminalSymbols.OpeningParenthesis)
            {
                // if code between is on look up the parent it starts from -> the code between and not the parenthesis
                parentStatementForParenthesis = ParenthesisHelper.ParentTokenForParenthesis(
                    token, parentStatementForParenthesis, type, parenthesisOptions.OpeningParenthesisMoveToNewLineOnOff);
            }

            // For Fixed, the indent is still measured from parentStatement;
            // parentStatementForParenthesis only decides whether a tag is made at all.
            IndentTagBase tag = null;
            switch (parenthesisOptions.OpeningParenthesisNewLineIndentType)
            {
                case OpeningParenthesisIndentType.PlaceAtSamePosition:
                    // indent
                    tag = new NewLineAtSamePositionParenthesisIndentTag(
                        token,
                        options,
                        parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
                        IndentApplyType.Before,
                        false);

                    break;
                case OpeningParenthesisIndentType.AlignWithKeyword:
                    // indent
                    tag = new NewLineKeywordParenthesisIndentTag(
                        token,
                        1,
                        parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
                        IndentApplyType.Before,
                        false);

                    break;
                case OpeningParenthesisIndentType.Fixed:
                    // check if it needs to be placed on a new line
                    if (parentStatementForParenthesis != null)
                    {
                        // indent
                        tag = new NewLineRelativeParenthesisIndentTag(
                            token,
                            parentStatement,
                            parenthesisOptions.OpeningParenthesisMoveToNewLineIndentSize,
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
                // The order matters: the new-line indent applies before the token, and the
                // decrement after it closes that indent.
                SqlFormatterHelper.SetIndentTag(token, tag);
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }

        /// <summary>
        /// Checks and formats the code between the parenthesis.
        /// </summary>
        /// <param name="parenthesisOptions">The formatting options.</param>
        /// <param name="openingParenthesis">The opening parenthesis.</param>
        /// <param name="betweenCodeToken">Tke code between token.</param>
        private void FormatCodeBetweenParenthesis(
            ParenthesisTypeOptions parenthesisOptions, Token openingParenthesis, Token betweenCodeToken)
        {
            // The inner code is indented relative to the opening parenthesis in the Fixed case,
            // not relative to the statement as the parenthesis itself is.
            IndentTagBase tag = null;
            switch (parenthesisOptions.CodeBetweenParenthesisNewLineIndentType)
            {
                case CodeWithinParenthesisIndentType.PlaceAtSamePosition:
                    // indent
                    tag = new NewLineAtSamePositionParenthesisIndentTag(
                        betweenCodeToken,
                        options,
                        parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
                        IndentApplyType.Before,
                        false);

                    break;
                case CodeWithinParenthesisIndentType.AlignWithKeyword:
                    // indent
                    tag = new NewLineKeywordParenthesisIndentTag(
                        betweenCodeToken,
                        1,
                        parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
                        IndentApplyType.Before,
                        false);

                    break;
                case CodeWithinParenthesisIndentType.Fixed:
                    // indent
                    tag = new NewLineRelativeParenthesisIndentTag(
                        betweenCodeToken,
                        openingParenthesis,
                        parenthesisOptions.CodeBetweenParenthesisMoveToNewLineIndentSize,
                        parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
                        options,
                        IndentApplyType.Before,
                        false);

                    break;
                default:
                    break;
            }

            // add to the formatting context
            if (tag != null)
            {
                // Both tags go on the first inner token, so the indent covers only that token's
                // placement, and the decrement that follows it balances the indent.
                SqlFormatterHelper.SetIndentTag(betweenCodeToken, tag);
                SqlFormatterHelper.SetIndentTag(betweenCodeToken, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
