using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    /// <summary>
    /// Implementation of the case formatting by the identifier.
    /// </summary>
    internal class SqlFormatterCaseIdentifier : SqlFormatterCase
    {
        /// <summary>
        /// Constructing the object.
        /// </summary>
        /// <param name="caseAction">Specify the type of case need to apply.</param>
        /// <param name="properCaseOffset">Proper identifier offset.</param>
        /// <param name="tokenType">Token type.</param>
        /// <param name="options">Instance of the sql formatter.</param>
        /// <param name="logger">Instance of the formatting logger</param>
        public SqlFormatterCaseIdentifier(
            CaseType caseAction, int properCaseOffset, TerminalToken.Type tokenType, FormattingOptions options,
            FormattingLogger logger)
            : base(caseAction, properCaseOffset, tokenType, options, logger)
        {
        }

        /// <summary>
        /// Prepare case tokens, if current token is nonterminal identifier token.
        /// </summary>
        /// <param name="token">Determinate <see cref="NonterminalToken"/>.</param>
        /// <param name="caseTokens">[out] collection of the tokens to be case changed.</param>
        protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            // Type names, system function names and table hints have their own case settings, so
            // the identifier case is applied only when the token is none of them.
            if (!IsTypeName(token) && !IsSystemFunctionName(token) && !IsTableHint(token))
            {
                caseTokens.Add(token);
            }
        }

        #region Private methods.

        /// <summary>
        /// Returns true if the token is table hint with no parameters. If table hint has parameters true is returned
        /// only if the table hint has no starting bracket.
        /// </summary>
        /// <param name="token">Token to check.</param>
        /// <returns>Returns true if the specified token is table hint with one parameter.</returns>
        private static bool IsTableHint(Token token)
        {
            // A hint name is matched against the text of its whole object identifier, not the
            // single terminal.
            Token identifier = token.FindParent((int) Symbols.ObjectIdentifier);
            if (identifier == null || !SysObjectNamesHelper.IsTableHint(identifier.Text))
            {
                return false;
            }
            Token functionCallParameter = identifier.FindParent((int) Symbols.CallArgumentList);
            // The argument list must have a parent, since that parent is the call the hint belongs
            // to.
            if (functionCallParameter == null || functionCallParameter.Parent == null)
            {
                return false;
            }
            Token functionCall = functionCallParameter.Parent;
            // The name is a table hint only when the enclosing qualified function turns out to be
            // a hint list, for example WITH (NOLOCK) after a table.
            return functionCall.Symbol.Index == (int) Symbols.QualifiedFunction && 
                !SqlFormatterCaseSystemFunction.IsFunction(functionCall.AsNonterminal);
        }

        /// <summary>
        /// Check is identifier is type name.
        /// </summary>
        /// <param name="token">Token to check.</param>
        /// <returns>True if identifier is type name.</returns>
        private static bool IsTypeName(Token token)
        {
            return token.FindParent((int) Symbols.SqlType) != null;
        }

        /// <summary>
        /// Check is identifier system function name.
        /// </summary>
        /// <param name="token">Token to check.</param>
        /// <returns>True if identifier is system function name.</returns>
        private static bool IsSystemFunctionName(Token token)
        {
            // A qualified function that is really a table hint list makes its inner name a
            // non-function, even if the name matches a system function.
            Token id = token.FindParent((int)Symbols.ObjectIdentifier);
            if (id != null)
            {
                Token qualifiedFunctionOrObjectIdentifier = id.Parent;
                if (qualifiedFunctionOrObjectIdentifier != null &&
                    qualifiedFunctionOrObjectIdentifier.Symbol.Index == (int) Symbols.QualifiedFunction &&
                    !SqlFormatterCaseSystemFunction.IsFunction(qualifiedFunctionOrObjectIdentifier.AsNonterminal))
                {
                    return false;
                }
            }
            // With no enclosing object identifier the token itself is checked by name.
            return SysObjectNamesHelper.IsFunctionName(id ?? token);
        }
        #endregion Private methods.
    }
}
