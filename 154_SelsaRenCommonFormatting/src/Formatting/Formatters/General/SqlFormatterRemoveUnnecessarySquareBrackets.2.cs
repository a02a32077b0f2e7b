using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
    /// <summary>
    /// MSSQL formatter: rule that provide removing unnecessary square brackets
    /// </summary>
    internal class SqlFormatterRemoveUnnecessarySquareBrackets : Base.Formatter
    { 
        private const int ID_SYMBOL_INDEX = 829;
        private const int QUALIFIED_NAME_LIST_SYMBOL_INDEX = 2616;

        /// <summary>
        /// Constructor that call base class constructor and set some local variables
        /// </summary>
        /// <param name="options">Formatting options to use</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterRemoveUnnecessarySquareBrackets(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Main format method of current formatter class. Applied tag is differ from token symbol.
        /// </summary>
        /// <param name="token">Token to be formatted</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, Base.FormattingContext formattingContext)
        {
            List<Token> dotTokens;
            // A single terminal is processed on its own; for a nonterminal, every identifier below
            // it is processed.
            if (token.IsTerminal)
            {
                dotTokens = new List<Token> { token };
            }
            else
            {
                dotTokens = token.AsNonterminal.FindTokens(ID_SYMBOL_INDEX);
            }
            foreach (var idToken in dotTokens)
            {
                RemoveBracketsForTerminal(idToken.AsTerminal);
            }
        }

        private static void RemoveBracketsForTerminal(TerminalToken token)
        {
            var id = token.Text;
            // Only identifiers wrapped in brackets at both ends are changed; "[a" or "a]" stays as
            // it is.
            if (!id.StartsWith("[", StringComparison.OrdinalIgnoreCase) || !id.EndsWith("]", StringComparison.OrdinalIgnoreCase))
                return;
            
            // Removes the first and last character, for example "[Name]" becomes "Name".
            id = id.Substring(1, id.Length - 2);

            bool isKeywords = RefactorHelper.IsKeyword(id) && token.Parent?.AsNonterminal.Symbol.Index == QUALIFIED_NAME_LIST_SYMBOL_INDEX;
            // Keywords keep their brackets, because unbracketed they would parse as keywords, for
            // example "[Order]".
            if (StringHelper.NeedQuoteSqlName(id) || (isKeywords || RefactorHelper.IsKeyword(id))) 
                return;

            // The first character must be a letter, "_" or "#". A digit is not accepted, so
            // "[1abc]" keeps its brackets.
            if (!char.IsLetter(id[0]) && id[0] != '_' && id[0] != '#')
                return;

            for (int i = 1; i < id.Length; i++)
            {
                // Later characters may also be digits, "@" or "$". Any other character, such as a
                // space or "-", keeps the brackets.
                if (!char.IsLetterOrDigit(id[i]) && id[i] != '_' && id[i] != '#' && id[i] != '@' && id[i] != '$')
                    return;
            }

            ParsedTreeHelper.ModifyTerminalText(token, id);
        }
    }
}
