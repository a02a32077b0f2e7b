/*
 * Applies one case style to selected terminal tokens of a parsed SQL tree. Each subclass decides
 * in PrepareCaseTokens which tokens of the given node qualify. Format collects them into a fresh
 * list, and ProcessCaseTokens then rewrites each one according to caseAction. It passes tokenType
 * along so the terminal helpers and the camel-case lookups know what kind of name they are
 * changing. Nothing is kept between calls apart from the three read-only settings given to the
 * constructor.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using static SelsaRen.Common.GrammarParser.Tokens.TerminalToken;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    internal abstract class SqlFormatterCase : Formatter
    {
        /// <summary>
        /// Tokens whose grammar symbol carries this index are passed over without any change.
        /// </summary>
        private const int SkippedSymbolIndex = 40;
        /// <summary>
        /// Tokens with this symbol index get their own text recased first, but only when they are
        /// table hints written without square brackets.
        /// </summary>
        private const int HintSymbolIndex = 829;

        /// <summary>
        /// Selects which branch of the case switches runs. properCaseOffset is read only by
        /// ProperOffset, while tokenType is handed to every terminal case call and picks the name
        /// lookup in FormatCamelCase.
        /// </summary>
        private readonly CaseType caseAction;
        private readonly int properCaseOffset;
        private readonly Type tokenType;

        protected abstract void PrepareCaseTokens(Token token, ICollection<Token> caseTokens);

        protected SqlFormatterCase(
            CaseType caseAction,
            int properCaseOffset,
            Type tokenType,
            FormattingOptions options,
            FormattingLogger logger)
            : base(options, logger)
        {
            this.caseAction = caseAction;
            this.tokenType = tokenType;
            this.properCaseOffset = properCaseOffset;
        }

        /// <summary>
        /// The list is built new on each call, so tokens chosen for one node never carry into the
        /// next; when the subclass adds nothing, ProcessCaseTokens returns at once.
        /// </summary>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            List<Token> caseTokens = new List<Token>();
            PrepareCaseTokens(token, caseTokens);
            ProcessCaseTokens(token, caseTokens);
        }

        public override string ToString()
        {
            return $"{base.ToString()} with params: caseAction = [{caseAction}], tokenType = [{tokenType}]";
        }

        /// <summary>
        /// Builds the camel-case form of one token. Square brackets are stripped and the bare name
        /// is looked up by token type: keyword, global variable, or type with a function-name
        /// fallback. The bare text is used when no lookup matches, and the first letter is then
        /// adjusted. Brackets go back on only if the trimmed original both started and ended with
        /// one.
        /// </summary>
        private void FormatCamelCase(Token token, Type tokenType, CaseType caseType)
        {
            try
            {
                string newCamelCaseName = string.Empty;
                bool withSquareBrackets = token.Text.Trim().StartsWith("[") && token.Text.Trim().EndsWith("]");
                string tokenText = token.Text.Replace("[", "").Replace("]", "");


                switch (tokenType)
                {
                    case Type.Keyword:
                        newCamelCaseName = SysObjectNamesHelper.GetKeywordCamelCaseName(tokenText);
                        break;
                    case Type.Variable:
                        newCamelCaseName = SysObjectNamesHelper.GetGlobalVariableCamelCaseName(tokenText);
                        break;
                    case Type.Type:
                    {
                        newCamelCaseName = SysObjectNamesHelper.GetTypeCamelCaseName(tokenText);

                        // A type token with no type entry may still be a function name, so that
                        // table is tried second.
                        if (string.IsNullOrEmpty(newCamelCaseName))
                        {
                            newCamelCaseName = SysObjectNamesHelper.GetFunctionCamelCaseName(tokenText);
                        }

                        break;
                    }
                }

                // Unknown names keep their own casing; only the first-letter rule below touches
                // them.
                if (string.IsNullOrEmpty(newCamelCaseName))
                {
                    newCamelCaseName = tokenText;
                }

                // Check if first char is not equal to case desired and then replace it
                if (caseType == CaseType.LowerCamelCase)
                {
                    // For a found name @@RowCount, the first two characters stay, index 2 becomes
                    // lowercase and the rest follows, giving @@rowCount; a single @ prefix is
                    // handled the same way one position earlier.
                    if (tokenType == Type.Variable && newCamelCaseName.StartsWith("@@"))
                    {
                        newCamelCaseName = newCamelCaseName.Substring(0, 2) + newCamelCaseName[2].ToString().ToLower() + (newCamelCaseName.Length >= 4 ? newCamelCaseName.Substring(3) : "");
                    }
                    else if (tokenType == Type.Variable && newCamelCaseName.StartsWith("@"))
                    {
                        newCamelCaseName = newCamelCaseName[0].ToString() + newCamelCaseName[1].ToString().ToLower() + (newCamelCaseName.Length >= 3 ? newCamelCaseName.Substring(2) : "");
                    }
                    else
                    {
                        newCamelCaseName = newCamelCaseName[0].ToString().ToLower() + newCamelCaseName.Substring(1);
                    }
                }
                else if (caseType == CaseType.UpperCamelCase)
                {
                    // Upper camel case changes only local variables: for @myVar the letter after @
                    // becomes uppercase, giving @MyVar. @@ names and all other token types keep
                    // the casing returned by the lookup.
                    if (tokenType == Type.Variable && newCamelCaseName.Length >= 2 && newCamelCaseName.StartsWith("@"))
                    {
                        // this is to ignore @@
                        if (!newCamelCaseName[1].Equals('@'))
                        {
                            newCamelCaseName = newCamelCaseName[0].ToString() + newCamelCaseName[1].ToString().ToUpper() + (newCamelCaseName.Length >= 3 ? newCamelCaseName.Substring(2) : "");
                        }
                    }
                }

                if (withSquareBrackets)
                {
                    newCamelCaseName = "[" + newCamelCaseName + "]";
                }

                token.AsTerminal.SetText(newCamelCaseName);
            }
            catch (System.Exception ex)
            {
                // Any exception here, for instance indexing the first character of an empty name,
                // is logged and the token keeps its previous text.
                SelsaRen.Common.Formatting.FormattingLogger.Instance.Exception(ex);
            }
        }

        private void ProcessCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            if (caseTokens.Count == 0)
            {
                return;
            }

            foreach (Token currToken in caseTokens)
            {
                // InvalidArgumentException is thrown as soon as a nonterminal is met; the "2"
                // suffix sets this check apart from the one in SqlFormatterCaseType.
                if(!currToken.IsTerminal)
                    throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "2");

                if (currToken.Symbol.Index == SkippedSymbolIndex)
                {
                    continue;
                }

                // For a table hint whose text including surrounding garbage has no opening
                // bracket, the raw text is recased with SetText. The caseAction switch below is
                // then also applied to the same token.
                if (currToken.Symbol.Index == HintSymbolIndex && Refactoring.Helpers.RefactorHelper.IsTableHint(currToken.Text) && !currToken.TextWithGarbage.Contains("["))
                {
                    switch (caseAction)
                    {
                        case CaseType.Upper:
                            currToken.AsTerminal.SetText(currToken.Text.ToUpper());
                            break;
                        case CaseType.Lower:
                            currToken.AsTerminal.SetText(currToken.Text.ToLower());
                            break;
                        case CaseType.Proper:
                            currToken.AsTerminal.TextToCamel(tokenType);
                            break;
                        case CaseType.ProperOffset:
                            currToken.AsTerminal.TextToCamel(tokenType, properCaseOffset);
                            break;
                        case CaseType.LowerCamelCase:
                        case CaseType.UpperCamelCase:
                            FormatCamelCase(currToken, tokenType, caseAction);
                            break;
                    }
                }

                // Every token apart from the skipped index gets the case rule through the terminal
                // helpers, which receive tokenType.
                switch (caseAction)
                {
                    case CaseType.Upper:
                        currToken.AsTerminal.TextToUpper(tokenType);
                        break;
                    case CaseType.Lower:
                        currToken.AsTerminal.TextToLower(tokenType);
                        break;
                    case CaseType.Proper:
                        currToken.AsTerminal.TextToCamel(tokenType);
                        break;
                    case CaseType.ProperOffset:
                        currToken.AsTerminal.TextToCamel(tokenType, properCaseOffset);
                        break;
                    case CaseType.LowerCamelCase:
                    case CaseType.UpperCamelCase:
                        FormatCamelCase(currToken, tokenType, caseAction);
                        break;
                }
            }
        }
    }
}
