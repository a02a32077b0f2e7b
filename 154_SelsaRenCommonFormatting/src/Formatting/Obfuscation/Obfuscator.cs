using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Formatting.Formatting.Obfuscation
{
    public class Obfuscator
    {
        /// <summary>
        /// Obfuscates input with specified options
        /// </summary>
        /// <param name="input">Text to obfuscate</param>
        /// <param name="options">Obfuscation options</param>
        /// <returns>Obfuscated input</returns>
        public static string Obfuscate(string input, ObfuscationOptions options)
        {
            Random rNums = new Random();
            List<TerminalToken> terminalTokens = new List<TerminalToken>();
            // Trimming prevents leading whitespace from shifting token positions in the later
            // passes.
            string obfuscated = string.Copy(input);
            obfuscated = obfuscated.Trim(); //Trim spaces, causes shifting
            FormattingOptions opts = new FormattingOptions();
            opts.Clear();

            if (options.RemoveComments)
            {
                opts.IsUseCommentsOptions = true;
                opts.CommentsRemoveBlockComments = true;
                opts.CommentsRemoveLineComments = true;
            }

            //Format, clear spaces, remove empty lines
            obfuscated = FormatEndRemoveEmptyCharacters(obfuscated, opts);

            //If wrapping is enabled, then format input so line wrapping can be modified
            if (options.Wrapping)
            {
                //If comments are removed, there is no need to enforce block comments
                if (!options.RemoveComments)
                {
                    // Line comments would swallow the rest of the line once newlines are removed,
                    // so they are turned into block comments.
                    opts.IsUseCommentsOptions = true;
                    opts.CommentsEnforceComments = true;
                    opts.CommentsEnforceCommentType = EnforceCommentType.Block;
                }
                //Format, clear spaces, remove empty lines
                obfuscated = FormatEndRemoveEmptyCharacters(obfuscated, opts);

                //Remove all new lines from formatted text, we want input to have one line
                obfuscated = RemoveNewLines(obfuscated);

                //If wrapping is not set to single it means that we want to wrap line
                if (options.WrappingType != LineLenghtType.Single)
                {
                    opts.GeneralWrapText = true;

                    // Tokens are taken from the single-line text, so wrapping is added to a layout
                    // with no newlines.
                    ApplyIndentsFormatter formatter = new ApplyIndentsFormatter(opts, new FormattingLogger());
                    terminalTokens = GetTerminalTokens(obfuscated);
                    if (terminalTokens == null)
                    {   //If there are no terminal tokens, user might be trying to format non sql text
                        // Returns the untrimmed original input when the text does not parse.
                        return input;
                    }

                    //If wrap type is set to fixed then get max allowed characters limit from obfuscation options
                    if (options.WrappingType == LineLenghtType.Fixed)
                    {
                        opts.GeneralCharactersToWrap = options.LineLenght;
                    }

                    //Insert new lines where needed
                    foreach (var nt in terminalTokens)
                    {
                        //If set random, generate random characters to wrap limit
                        if (options.WrappingType == LineLenghtType.Random)
                        {
                            //Min 20 is required otherwise formatting wont applied on line. Anyway 20 is the minimum preffered character limit before wrapping
                            opts.GeneralCharactersToWrap = rNums.Next(20, 220);
                        }
                        formatter.Format(nt, new FormattingContext(true));

                        //In case of batch delimiter, new lines are required before and after the token
                        if (nt.Text.ToUpper().Trim() == "GO")
                        {
                            ((Token)nt).ShiftToNewLine();
                            ((Token)nt.NextTerminal)?.ShiftToNewLine();
                        }
                    }
                }
            }

            //If case randomize is enabled
            if (options.RandomizeKeywordsCase)
            {
                // Only parses again when wrapping did not already produce tokens.
                if (terminalTokens.Count < 1)
                {   //Get terminal tokens if there are none. If wrapping is set, terminal tokens already exists
                    terminalTokens = GetTerminalTokens(obfuscated);
                }

                if (terminalTokens != null)
                {
                    //Randomize terminal tokens upper and lower case
                    foreach (var nt in terminalTokens)
                    {
                        if (SqlFormatterHelper.IsKeyword(nt))
                        {
                            StringBuilder formattedChar = new StringBuilder();
                            string keyword = nt.Text;

                            //Randomizes if char is upper or lower;
                            for (int i = 0; i < keyword.Length; i++)
                            {
                                char ch = keyword[i];
                                // Each character has an even chance of being upper or lower case.
                                if (rNums.Next(0, 2) == 0)
                                {
                                    formattedChar.Append(ch.ToString().ToLower());
                                }
                                else
                                {
                                    formattedChar.Append(ch.ToString().ToUpper());
                                }
                            }
                            nt.SetText(formattedChar.ToString());
                        }
                    }
                }
            }

            // With zero or one token the text from the formatting passes is kept, so single-token
            // edits made above are not returned.
            if (terminalTokens?.Count > 1)
            {
                //Convert back to string
                StringBuilder obfuscatedBuilder = new StringBuilder();
                foreach (var nt in terminalTokens)
                {
                    // TextWithGarbage includes the whitespace and comments attached to the token,
                    // so concatenating these values rebuilds the full text.
                    obfuscatedBuilder.Append(nt.TextWithGarbage);
                }
                obfuscated = obfuscatedBuilder.ToString();
            }

            //Return obfuscated
            return obfuscated;
        }

        /// <summary>
        /// Formats input to clear spaces, remove all empty lines
        /// </summary>
        /// <param name="input">Text to format</param>
        /// <returns>Formatted input</returns>

        private static string FormatEndRemoveEmptyCharacters(string input, FormattingOptions fo)
        {
            // Options are changed through the ref parameter, so the caller's opts also keep these
            // whitespace settings.
            string formatted = string.Copy(input);

            //Remove all empty lines, spaces from text, indentation
            SetRemoveEmptyChars(ref fo);
            //Format it with new options
            return RemoveEmptyChars(FormattingRules.FormatSql(formatted, fo));
        }

        /// <summary>
        /// Gets terminal tokens from input
        /// </summary>
        /// <param name="input">Text to parse</param>
        /// <returns>List of terminal tokens</returns>
        private static List<TerminalToken> GetTerminalTokens(string input)
        {
            //Parse input
            NonterminalToken terminalToken = FormattingRules.ParseSql(input);
            if (terminalToken == null)
            {   //Terminal token can be null, user might be trying to format non sql text, exit
                return null;
            }

            List<TerminalToken> terminalTokens = new List<TerminalToken>();
            //Get all terminal tokens
            var tt = terminalToken.LeftmostTerminal;
            // Follows NextTerminal until it returns the default value, which ends the chain.
            while (tt != default)
            {
                //Clearing leftmost can contain empty tokens, skip them
                if (string.IsNullOrEmpty(tt.TextWithGarbage))
                {
                    tt = tt.NextTerminal;
                    continue;
                }

                //This token possibly needs formatting
                terminalTokens.Add(tt);
                tt = tt.NextTerminal;
            }
            return terminalTokens;
        }

        private static void Log(string input)
        {
            SelsaRen.Common.Formatting.FormattingLogger.Instance.Info(input);
        }

        /// <summary>
        /// Manages empty and unnecessary tabs
        /// </summary>
        /// <param name="input">Text to format</param>
        /// <returns>Formatted input</returns>

        private static string RemoveEmptyChars(string input)
        {
            string buffer = string.Copy(input);

            //Clear and replace tabs and \t characters with spaces
            buffer = buffer.Replace('\t', GarbageConstants.SPACE.ToCharArray()[0]);
            // Repeated so that runs of any length collapse; for example four spaces become two and
            // then one.
            while (buffer.Contains("  "))
            {   //Collapse multiple spaces
                buffer = buffer.Replace("  ", GarbageConstants.SPACE);
            }
            //Remove empty new lines that contain space before \r\n
            buffer = buffer.Replace(GarbageConstants.GetNewLine() + " ", GarbageConstants.GetNewLine());
            return buffer;
        }

        /// <summary>
        /// Removes new lines
        /// </summary>
        /// <param name="input">Text to format</param>
        /// <returns>Formatted input</returns>

        private static string RemoveNewLines(string input)
        {
            return input.Replace(GarbageConstants.GetNewLine(), GarbageConstants.SPACE);
        }

        /// <summary>
        /// Sets manage white space and add spaces format options
        /// </summary>
        /// <param name="fo">Formatting options</param>

        private static void SetRemoveEmptyChars(ref FormattingOptions fo)
        {
            // Whitespace is reduced as much as possible: no spaces are added around commas,
            // operators or parentheses.
            fo.AlignSelectWithInsert = true;
            fo.GeneralManageWhiteSpace = true;
            fo.GeneralManageWhiteSpaceType = ManageWhiteSpaceType.RemoveEmptyLines;
            fo.GeneralAddSpacesAfterCommas = false;
            fo.GeneralAddSpacesBeforeCommas = false;
            fo.GeneralReplaceTabsWithSpaces = true;
            fo.ExpressionsAddSpacesAroundArithmeticOperators = false;
            fo.ExpressionsAddSpacesAroundComparisonOperators = false;
            fo.GeneralAddSpacesAroundAssignmentOperators = false;
            foreach (var allowedParethesisType in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                fo.ParenthesisOptions[allowedParethesisType].AddSpaceInsideParenthesis = false;
                fo.ParenthesisOptions[allowedParethesisType].AddSpaceOutsideParenthesis = false;
            }
        }
    }
}
