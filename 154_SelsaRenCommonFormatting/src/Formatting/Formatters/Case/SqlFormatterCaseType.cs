/*
 * Selects the tokens of a type reference for the shared case pass, with the token type fixed to
 * Type so camel-case lookups try type names, then function names. Direct children of the node are
 * walked in order, skipping comments. Each part of an object name contributes its first terminal,
 * a SQL type name goes through ProcessSqlTypeName, and bare terminals are added as they are.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using static SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
using static SelsaRen.Common.GrammarParser.Tokens.TerminalToken;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    internal class SqlFormatterCaseType : SqlFormatterCase
    {
        private const int ObjectNameIndex = 2398;
        private const int NamePartIndex = 2399;
        private const int SqlTypeNameIndex = 2617;

        public SqlFormatterCaseType(
            CaseType caseAction,
            int properCaseOffset,
            FormattingOptions options,
            FormattingLogger logger)
            : base(caseAction, properCaseOffset, Type.Type, options, logger)
        {
        }

        protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            // A terminal node cannot be walked, so it raises InvalidArgumentException with a "1"
            // suffix to tell it from the base class check.
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                Token currToken = token.AsNonterminal.Tokens[i];
                if (currToken.IsComment)
                {
                    continue;
                }
                switch (currToken.Symbol.Index)
                {
                    case ObjectNameIndex:
                        ProcessObjectName(currToken, caseTokens);
                        break;
                    case SqlTypeNameIndex:
                        ProcessSqlTypeName(currToken, caseTokens);
                        break;
                    // Nonterminal children other than the two handled kinds add nothing.
                    default:
                    {
                        if (currToken.IsTerminal)
                            caseTokens.Add(currToken);
                        break;
                    }
                }
            }
        }

        private static void ProcessObjectName(Token token, ICollection<Token> caseTokens)
        {
            // Each direct name-part child contributes its leftmost terminal, so every part of a
            // multi-part name is recased, not only the last.
            var qualifiedNames = token.AsNonterminal.FindTokensNonRecursive(NamePartIndex);
            foreach (var qualifiedName in qualifiedNames)
            {
                caseTokens.Add(qualifiedName.AsNonterminal.LeftmostTerminal);
            }
        }

        private static void ProcessSqlTypeName(Token token, ICollection<Token> caseTokens)
        {
            // A SQL type name made of a single object name with several children is left unchanged
            // as a whole; other shapes go on to the loop.
            if (token.AsNonterminal.Tokens.Length == 1)
            {
                Token firstToken = token.AsNonterminal.Tokens[0];

                if (firstToken.Symbol.Index == ObjectNameIndex && firstToken.AsNonterminal.Tokens.Length > 1)
                {
                    return;
                }
            }

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                Token currToken = token.AsNonterminal.Tokens[i];
                if (currToken.IsComment)
                {
                    continue;
                }

                // Nested children add only their leftmost non-comment terminal, while plain
                // terminals are added directly.
                if (currToken.IsNonterminal)
                {
                    caseTokens.Add(currToken.AsNonterminal.LeftmostTerminalNonComment);
                }
                else if (currToken.IsTerminal)
                {
                    caseTokens.Add(currToken);
                }
            }
        }
    }
}
