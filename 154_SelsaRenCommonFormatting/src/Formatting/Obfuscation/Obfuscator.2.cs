/*
 * Rewrites SQL text according to the given options: it can strip comments or turn them into block
 * comments, squeeze whitespace, rewrap lines at a fixed or random width, and randomize keyword
 * case. Each whitespace pass runs the text through FormattingRules.FormatSql with settings that
 * remove added spaces and empty lines. Wrapping and case changes work on the terminal tokens of a
 * fresh parse, and their text with garbage is joined back at the end.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Formatting.Formatting.Obfuscation
{
    public class Obfuscator
    {
        public static string Obfuscate(string input, ObfuscationOptions options)
        {
            // One generator serves both the random wrap widths and the per-character case choices.
            Random r = new Random();

            List<TerminalToken> terminalTokens = new List<TerminalToken>();
            string inputClone = string.Copy(input);

            inputClone = inputClone.Trim();



            // The settings start cleared, so only what is switched on below and in
            // SetRemoveEmptyChars applies.
            FormattingOptions fo = new FormattingOptions();
            fo.Clear();


            if (options.RemoveComments)
            {
                fo.IsUseCommentsOptions = true;
                fo.CommentsRemoveBlockComments = true;
                fo.CommentsRemoveLineComments = true;
            }            
            // This pass runs even when no option is set, so whitespace is always squeezed.
            inputClone = FormatEndRemoveEmptyCharacters(inputClone,fo);

            if (options.Wrapping)
            {
                // Comments that are kept are forced into block form before new lines are replaced
                // with spaces, because a line comment would otherwise swallow the code joined
                // after it.
                if (!options.RemoveComments)
                {
                    fo.IsUseCommentsOptions = true;
                    fo.CommentsEnforceComments = true;
                    fo.CommentsEnforceCommentType = EnforceCommentType.Block;
                }
                inputClone = FormatEndRemoveEmptyCharacters(inputClone, fo);

                inputClone = RemoveNewLines(inputClone);

                // Single leaves the text on one line; Fixed wraps at LineLenght, and Random picks
                // a width from 20 to 219 for each token.
                if (options.WrappingType != LineLenghtType.Single)
                {
                    fo.GeneralWrapText = true;

                    var indentsFormatter = new SelsaRen.Common.Formatting.Formatting.Formatters.Indents.ApplyIndentsFormatter(fo, new FormattingLogger());

                    terminalTokens = GetTerminalTokens(inputClone);
                    // If the text cannot be parsed, the original input is returned unchanged.
                    if (terminalTokens == null)
                    {
                        return input;
                    }

                    if (options.WrappingType == LineLenghtType.Fixed)
                    {
                        fo.GeneralCharactersToWrap = options.LineLenght;
                    }

                    foreach (TerminalToken tt in terminalTokens)
                    {
                        //wrapping
                        if (options.WrappingType == LineLenghtType.Random)
                        {
                            fo.GeneralCharactersToWrap = r.Next(20, 220);
                        }
                        indentsFormatter.Format(tt, new SelsaRen.Common.Formatting.Formatting.Formatters.Base.FormattingContext(true));

                        // A GO token and the token after it are each moved to a new line, so GO
                        // stands on its own line.
                        if (tt.Text.ToUpper().Trim() == "GO")
                        {
                            tt.ShiftToNewLine();
                            if (tt.NextTerminal != null)
                            {
                                tt.NextTerminal.ShiftToNewLine();
                            }
                        }
                    }
                }//LineLenghtType

            }

            if (options.RandomizeKeywordsCase)
            {
                // Parses only when the wrap step has not already done so.
                if (terminalTokens.Count < 1)
                {
                    terminalTokens = GetTerminalTokens(inputClone);
                }
                if (terminalTokens != null)
                {
                    foreach (TerminalToken tt in terminalTokens)
                    {
                        if (SqlFormatterHelper.IsKeyword(tt))
                        {
                            StringBuilder sb = new StringBuilder();
                            string s = tt.Text;
                            for (int i = 0; i < s.Length; i++)
                            {
                                char ch = s[i];
                                // Each character becomes lower or upper case independently with
                                // equal chance, e.g. SELECT may become sElEcT.
                                if (r.Next(0,2) == 0)
                                {
                                    sb.Append(ch.ToString().ToLower());
                                }
                                else
                                {
                                    sb.Append(ch.ToString().ToUpper());
                                }
                            }
                            tt.SetText(sb.ToString());
                        }
                    }                   
                }
            }

            // Token text is joined back only when there is more than one token; otherwise the
            // string from the formatting passes is returned.
            if (terminalTokens != null && terminalTokens.Count > 1)
            {
                StringBuilder sb = new StringBuilder();
                foreach (TerminalToken tt in terminalTokens)
                {
                    sb.Append(tt.TextWithGarbage);
                }
                inputClone = sb.ToString();
            }

            return inputClone;

           


        }

        private static void Log(string input)
        {
            FormattingLogger.Instance.Info(input);
        }

        /// <summary>
        /// Returns null when parsing fails; terminals whose text with garbage is empty are left
        /// out.
        /// </summary>
        private static List<TerminalToken> GetTerminalTokens(string input)
        {
            NonterminalToken node = FormattingRules.ParseSql(input);
            if (node == null)
            {
                return null;
            }

            List<TerminalToken> terminalTokens = new List<TerminalToken>();
            TerminalToken tt = node.LeftmostTerminal;
            while (tt != null)
            {
                if (string.IsNullOrEmpty(tt.TextWithGarbage))
                {
                    tt = tt.NextTerminal;
                    continue;
                }
                terminalTokens.Add(tt);                
                tt = tt.NextTerminal;
            }
            return terminalTokens;
        }

        /// <summary>
        /// Only Environment.NewLine sequences are replaced; other line-end forms stay as they are.
        /// </summary>
        private static string RemoveNewLines(string input)
        {
            return input.Replace(Environment.NewLine, " ");
        }

        private static string FormatEndRemoveEmptyCharacters(string input, FormattingOptions fo)
        {
            string inputClone = string.Copy(input);
            // Applies the whitespace-removal settings to fo, formats with them, then collapses the
            // blanks that are left.
            SetRemoveEmptyChars(ref fo);
            return RemoveEmptyChars(FormattingRules.FormatSql(inputClone, fo));
        }

        private static string RemoveEmptyChars(string input)
        {
            string inputClone = string.Copy(input);
            inputClone = inputClone.Replace('\t', ' ');

            // Repeats until no double space remains, e.g. four spaces become two and then one; the
            // single space left after each new line is then dropped.
            while (inputClone.Contains("  "))
            {
                inputClone = inputClone.Replace("  ", " ");
            }
            
            inputClone = inputClone.Replace(Environment.NewLine + " ", Environment.NewLine);

            return inputClone;
        }

        private static void SetRemoveEmptyChars(ref FormattingOptions fo)
        {

            fo.AlignSelectWithInsert = true;

            // Removes empty lines and turns off the spaces the formatter would add around commas,
            // operators, and inside and outside every allowed parenthesis type.
            fo.GeneralManageWhiteSpace = true;
            fo.GeneralManageWhiteSpaceType = ManageWhiteSpaceType.RemoveEmptyLines;
            fo.GeneralAddSpacesAfterCommas = false;
            fo.GeneralAddSpacesBeforeCommas = false;
            fo.GeneralReplaceTabsWithSpaces = true;            
            fo.ExpressionsAddSpacesAroundArithmeticOperators = false;
            fo.ExpressionsAddSpacesAroundComparisonOperators = false;
            fo.GeneralAddSpacesAroundAssignmentOperators = false;
            
            foreach (ParenthesisTypes pt in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                fo.ParenthesisOptions[pt].AddSpaceInsideParenthesis = false;
                fo.ParenthesisOptions[pt].AddSpaceOutsideParenthesis = false;
            }
        }
    }
}
