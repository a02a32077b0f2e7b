using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    /// <summary>
    /// Parsing of the autocomplete's SQL fragments with the shared grammar: whole texts, parser
    /// stacks at the end of a text, tokens of a tree and keywords the grammar allows next
    /// </summary>
    internal static class GrammarParserHelper
    {
        /// <summary>
        /// Compatibility level the fragments are parsed with
        /// </summary>
        internal static ParserCompatibilityLevel ComLevel { get; set; } = ParserCompatibilityLevel.Sql2014;

        private static Parser CreateParser(bool withGarbage)
        {
            return new Parser(new Tokenizer(GrammarLoader.Grammar))
            {
                CompatibilityLevel = ComLevel,
                Mode = withGarbage ? Parser.TokenMode.TokensAndCommentsAndGarbages : Parser.TokenMode.TokensOnly
            };
        }

        /// <summary>
        /// Parse tree of the text; null when the text does not parse
        /// </summary>
        internal static NonterminalToken ParseWholeText(string text)
        {
            return ParseWholeText(text, false);
        }

        /// <summary>
        /// Parse tree of the text, with its comments and blanks when withGarbage is set; null when
        /// the text does not parse
        /// </summary>
        internal static NonterminalToken ParseWholeText(string text, bool withGarbage)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            using (Parser parser = CreateParser(withGarbage))
            {
                parser.Run(text, Tokenizer.DataSource.String);
                return parser.RootToken;
            }
        }

        /// <summary>
        /// Parser stack after the text (or the given terminals, when there are any); null when the
        /// parser gives none
        /// </summary>
        internal static ParserStack GetStack(string sql, IEnumerable<TerminalToken> terminals)
        {
            using (Parser parser = CreateParser(false))
            {
                if (terminals != null)
                {
                    parser.Run(terminals);
                }
                else
                {
                    parser.Run(sql ?? string.Empty, Tokenizer.DataSource.String);
                }

                Stack<ParserStackItem> stack = parser.ParserStack;
                return stack == null ? null : new ParserStack(stack);
            }
        }

        /// <summary>
        /// Text of the token without comments and blanks
        /// </summary>
        internal static string GetText(Token token)
        {
            return token == null ? string.Empty : token.TextNonGarbageNonComment.Trim();
        }

        /// <summary>
        /// Tokens of the first count items of the stack, from its bottom, in text order
        /// </summary>
        internal static List<Token> GetTokensFromStack(ParserStack stack, int count)
        {
            List<Token> result = new List<Token>();
            if (stack == null)
            {
                return result;
            }

            ParserStackItem[] states = stack.GetStates();
            for (int i = 0; i < states.Length && i < count; i++)
            {
                if (states[i].Token != null)
                {
                    result.Add(states[i].Token);
                }
            }

            return result;
        }

        /// <summary>
        /// Tokens of the first count items of the stack (the statement's start), in text order
        /// </summary>
        internal static List<Token> GetTokensFromStackAtStart(ParserStack stack, int count)
        {
            return GetTokensFromStack(stack, count);
        }

        /// <summary>
        /// Any token of the symbol under the token; null when there is none
        /// </summary>
        internal static Token GetAnyToken(Token token, int symbolIndex)
        {
            NonterminalToken root = token?.AsNonterminal;
            return root == null ? null : ParsedTreeHelper.FindToken(root, symbolIndex, true);
        }

        /// <summary>
        /// First token of the symbol under the token, in text order; null when there is none
        /// </summary>
        internal static Token GetFirstToken(Token token, int symbolIndex)
        {
            List<Token> tokens = FindAll(token, symbolIndex);
            return tokens.Count > 0 ? tokens[0] : null;
        }

        /// <summary>
        /// Last token of the symbol under the token, in text order; null when there is none
        /// </summary>
        internal static Token GetLastToken(Token token, int symbolIndex)
        {
            List<Token> tokens = FindAll(token, symbolIndex);
            return tokens.Count > 0 ? tokens[tokens.Count - 1] : null;
        }

        /// <summary>
        /// The one token of the symbol under the token; null when there is none or more than one
        /// </summary>
        internal static Token GetSingleToken(Token token, int symbolIndex)
        {
            List<Token> tokens = FindAll(token, symbolIndex);
            return tokens.Count == 1 ? tokens[0] : null;
        }

        private static List<Token> FindAll(Token token, int symbolIndex)
        {
            NonterminalToken root = token?.AsNonterminal;
            return root == null ? new List<Token>() : ParsedTreeHelper.FindTokens(root, symbolIndex, true);
        }

        /// <summary>
        /// Whether the grammar allows the terminal next on the stack
        /// </summary>
        internal static bool AllowedKeyword(ParserStack stack, int symbolIndex)
        {
            if (stack?.OriginallyStack == null)
            {
                return false;
            }

            using (Parser parser = CreateParser(false))
            {
                return parser.IsAllowTerminals(stack.OriginallyStack, new[] { symbolIndex });
            }
        }

        /// <summary>
        /// The keyword of the terminal in the given case
        /// </summary>
        internal static string GetCasedKeyword(int symbolIndex, CaseType caseType)
        {
            return ApplyCase(GrammarLoader.Grammar.GetSymbolTable()[symbolIndex].Name, caseType);
        }

        /// <summary>
        /// Keywords the grammar allows next on the stack, in the given case: those expected when
        /// a list is given, else every keyword terminal
        /// </summary>
        internal static List<string> GetAllowedKeywords(ParserStack stack, bool withFunctionKeywords, CaseType caseType, List<int> expectedKeywords, ServerVersion serverVersion)
        {
            List<string> result = new List<string>();
            if (stack?.OriginallyStack == null)
            {
                return result;
            }

            Symbol[] symbols = GrammarLoader.Grammar.GetSymbolTable();
            IEnumerable<int> candidates = expectedKeywords ?? symbols
                .Where(symbol => symbol.SymbolType == SymbolType.Terminal && IsKeyword(symbol.Name))
                .Select(symbol => symbol.Index);

            using (Parser parser = CreateParser(false))
            {
                foreach (int index in parser.GetAllowedTokens(stack.OriginallyStack, candidates))
                {
                    result.Add(ApplyCase(symbols[index].Name, caseType));
                }
            }

            result.Sort(StringComparer.OrdinalIgnoreCase);
            return result;
        }

        private static bool IsKeyword(string name)
        {
            return name.Length > 0 && name.All(c => char.IsLetter(c) || c == '_');
        }

        private static string ApplyCase(string keyword, CaseType caseType)
        {
            switch (caseType)
            {
                case CaseType.Lower:
                    return keyword.ToLowerInvariant();
                case CaseType.Upper:
                    return keyword.ToUpperInvariant();
                default:
                    return keyword.Length == 0 ? keyword : keyword.Substring(0, 1).ToUpperInvariant() + keyword.Substring(1).ToLowerInvariant();
            }
        }
    }
}
