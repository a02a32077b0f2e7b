using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    /// <summary>
    /// Implementation of the case formatting by the data type.
    /// </summary>
    internal class SqlFormatterCaseType : SqlFormatterCase
    {
        /// <summary>
        /// Constructing the object.
        /// </summary>
        /// <param name="caseAction">Specify the type of case need to apply.</param>
        /// <param name="properCaseOffset">Proper case offset.</param>
        /// <param name="options">Instance of the sql formatter.</param>
        /// <param name="logger">Instance of the formatting logger</param>
        public SqlFormatterCaseType(
            CaseType caseAction, int properCaseOffset, FormattingOptions options, FormattingLogger logger)
            : base(caseAction, properCaseOffset, TerminalToken.Type.Type, options, logger)
        {
        }

        /// <summary>
        /// Prepare case tokens, if current token is nonterminal type token.
        /// </summary>
        /// <param name="token">Determinate <see cref="NonterminalToken"/>.</param>
        /// <param name="caseTokens">[out] collection of the tokens to be case changed.</param>
        protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            // This formatter only works on the type nonterminal; a terminal here means it was
            // registered for the wrong token.
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; ++i)
            {
                Token curr = token.AsNonterminal.Tokens[i];
                if (curr.IsComment)
                {
                    continue;
                }
                // Comments are skipped, object names and type names are handled by their own
                // rules, and any other terminal child, such as a bracket or keyword, is case
                // changed.
                switch (curr.Symbol.Index)
                {
                    case (int)Symbols.ObjectIdentifier:
                        ProcessObjectName(curr, caseTokens);
                        break;
                    case (int)Symbols.SqlTypeName:
                        ProcessSqlTypeName(curr, caseTokens);
                        break;
                    default:
                        if (curr.IsTerminal)
                        {
                            caseTokens.Add(curr);
                        }
                        break;
                }
            }
        }

        #region Private methods.

        /// <summary>
        /// Process the sql type name (int, varchar, nchar...).
        /// </summary>
        /// <param name="token">Sql type name token.</param>
        /// <param name="caseTokens">[out] Tokens to be case changed.</param>
        private static void ProcessSqlTypeName(Token token, ICollection<Token> caseTokens)
        {
            // A type name that is only a multi-part object identifier, for example a
            // schema-qualified user type, keeps its written case.
            if (token.AsNonterminal.Tokens.Length == 1)
            {
                Token childToken = token.AsNonterminal.Tokens[0];
                if (childToken.Symbol.Index == (int) Symbols.ObjectIdentifier &&
                    childToken.AsNonterminal.Tokens.Length > 1)
                {
                    return;
                }
            }
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; ++i)
            {
                Token curr = token.AsNonterminal.Tokens[i];
                if (curr.IsComment)
                {
                    continue;
                }
                // A nonterminal child has only its leftmost real terminal changed.
                if (curr.IsNonterminal)
                {
                    caseTokens.Add(curr.AsNonterminal.LeftmostTerminalNonComment);
                }
                else if (curr.IsTerminal)
                {
                    caseTokens.Add(curr);
                }
            }
        }

        /// <summary>
        /// Processing the object name.
        /// </summary>
        /// <param name="token">Object name token.</param>
        /// <param name="caseTokens">[out] collection of the tokens to be case changed.</param>
        private static void ProcessObjectName(Token token, ICollection<Token> caseTokens)
        {
            // Only the FunctionName parts of the object name are taken, and in each of them only
            // the first terminal is changed.
            int[] approvedParents = new int[] {(int)Symbols.FunctionName};
            List<Token> tokenList = token.AsNonterminal.FindTokensNonRecursive(approvedParents);
            foreach (Token subToken in tokenList)
            {
                caseTokens.Add(subToken.AsNonterminal.LeftmostTerminal);
            }
        }

        #endregion Private methods.
    }
}
