/*
 * Sets spacing around one parenthesis terminal, using the per-type options that ParenthesisOptions
 * holds for the type ParenthesisHelper reports. For an opening parenthesis, a space may go before
 * it (outside) and before the first code token after it (inside). For a closing parenthesis, a
 * space may go before it (inside) and before the next code token (outside). When the token to be
 * padded already starts a line, a space is put in front of its existing garbage rather than
 * replacing it. Any token that is not a parenthesis terminal raises an exception.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis
{
    internal class SqlFormatterAddSpaceParenthesis : Formatter
    {
        public SqlFormatterAddSpaceParenthesis(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {

        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!token.IsTerminal || (token.Symbol.Index != SelsaRenToken.Parenthesis_Open && token.Symbol.Index != SelsaRenToken.Parenthesis_Close))
            {
                // The tag passed with the exception is the class name with "1" appended.
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            var parenthesisType = ParenthesisTypes.Nothing;
            // With no parent, the helper is skipped and parenthesisType stays Nothing, so the
            // second test decides. When the helper returns false, formatting is skipped only if it
            // reported SqlType.
            if ((token.Parent != null && ParenthesisHelper.IsFormatParenthesis(token, options, out parenthesisType))
                || parenthesisType != ParenthesisTypes.SqlType)
            {
                // This local hides the options field, so every option read below is per
                // parenthesis type.
                var options = this.options.ParenthesisOptions.Get(parenthesisType);

                switch (token.Symbol.Index)
                {
                    case SelsaRenToken.Parenthesis_Open:
                        // The outside space is added only when the parenthesis does not start a
                        // line and has a non-comment terminal before it.
                        if (options.FormatParenthesisOnOff && options.AddSpaceOutsideParenthesis
                            && !SqlFormatterHelper.IsTokenOnNewLine(token.AsTerminal, true)
                            // should not apply formatting for functions in WITHIN GROUP
                            && token.AsTerminal.PreviousTerminalNonComment != null)
                        {
                            // Example: COUNT(x) becomes COUNT (x).
                            token.PrecedingGarbage.Initialize(" ");
                        }
                        if (options.FormatParenthesisOnOff && options.AddSpaceInsideParenthesis)
                        {
                            // Inside an AT TIME ZONE value, the space goes into the parenthesis's
                            // own following garbage and the rest of this case is skipped.
                            if (token.Parent != null && ((Token)token.Parent).Symbol.Index == SelsaRenNonterminal.ValForAtTimeZoneExpr)
                            {
                                //Exception for formatting code Meta_* values for AT TIME ZONE (INTERVAL ... YEAR TO MONTH) expression as
                                //the beginning square bracket need no space between parenthesis and next term in new line
                                //but rather on the same line
                                token.FollowingGarbage.Initialize(" ");
                                break;
                            }

                            var code = token.AsTerminal.NextTerminalNonComment;

                            // Nothing follows the parenthesis, so there is no code to pad.
                            if (code == null)
                                break;

                            // no space between first comment line and parenthesis when following garbage contains comment
                            var secondTerminalOnNewLineInFollowingGarbageStart = code.PreviousTerminal;
                            // Looks at the terminal just before the first code token, comments
                            // included; a single-line comment there ends its line, so the code's
                            // garbage is left as is.
                            if (secondTerminalOnNewLineInFollowingGarbageStart != null
                                && secondTerminalOnNewLineInFollowingGarbageStart.IsComment
                                && secondTerminalOnNewLineInFollowingGarbageStart.AsComment.IsSingleline)
                            {
                                break;
                            }

                            // Example: for (b the garbage before b becomes a single space, giving
                            // ( b; if b already starts a line, its garbage text is kept with a
                            // space in front, so the line break stays.
                            var precedingGarbageText = SqlFormatterHelper.IsTokenOnNewLine(code, true)
                                ? string.Format(CultureInfo.InvariantCulture, " {0}", code.PrecedingGarbage.Text)
                                : " ";
                            // a(b)	Formatting -> a( b)
                            // a(/*1*/ b) Formatting -> a(/*1*/ b)
                            code.PrecedingGarbage.Initialize(precedingGarbageText);
                        }
                        break;
                    case SelsaRenToken.Parenthesis_Close:
                        // A closing parenthesis that starts its own line gets no spacing changes.
                        if (!SqlFormatterHelper.IsTokenOnNewLine(token.AsTerminal, true))
                        {
                            if (options.FormatParenthesisOnOff && options.AddSpaceInsideParenthesis)
                            {
                                var previous = token.AsTerminal.PreviousTerminalNonComment;

                                // Skipped for an empty pair, so () does not become ( ).
                                if (previous != null && previous.Symbol.Index != SelsaRenToken.Parenthesis_Open)
                                {
                                    token.PrecedingGarbage.Initialize(" ");
                                }
                            }
                            if (options.FormatParenthesisOnOff && options.AddSpaceOutsideParenthesis)
                            {
                                var code = token.AsTerminal.NextTerminalNonComment;

                                // No space is forced before a following comma or semicolon, so
                                // f(a), g stays as it is; f(a)x becomes f(a) x.
                                if (code != null && code.Symbol.Index != SelsaRenToken.Comma && code.Symbol.Index != SelsaRenToken.Semicolon)
                                {
                                    var precedingGarbageText = SqlFormatterHelper.IsTokenOnNewLine(code, true)
                                        ? string.Format(CultureInfo.InvariantCulture, " {0}", code.PrecedingGarbage.Text)
                                        : " ";

                                    code.PrecedingGarbage.Initialize(precedingGarbageText);
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
}
