/*
 * Tracks variable assignments made in statements of the form SELECT @var = expression. LoadObject
 * walks from the statement down to its alias expressions. It keeps those that have an equals sign,
 * exactly two expression operands and a single variable on the left. It evaluates the right
 * operand with VariableHelper and writes the result into the store's Variables map.
 * GetVariableName supplies the name by scanning the left operand's terminals.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class SelectVariableSetLoader : ILoader
    {
        private readonly MetadataSource source;

        public SelectVariableSetLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            // A statement without a select, or a select without a select expression, is ignored
            // without an error.
            var selectToken = root.FindTokenNonRecursive(TokenTypes.SelectStatement) as NonterminalToken;
            if (selectToken == null) return;

            var selectExpressionToken = selectToken.FindTokenNonRecursive(TokenTypes.SelectExpression) as NonterminalToken;
            if (selectExpressionToken == null) return;

            // Alias expressions are gathered from the select expression, with SelectExpression and
            // FromClause passed as the second filter list.
            var selectExpressionList = selectExpressionToken.FindTokens(new[] { TokenTypes.AliasExpression }, new[] { TokenTypes.SelectExpression, TokenTypes.FromClause }, null);
            foreach (NonterminalToken selectExpression in selectExpressionList)
            {
                if (selectExpression.FindTokenNonRecursive(TokenTypes.Equal) == null)
                    continue;

                var tokens = selectExpression.FindTokensNonRecursive(TokenTypes.DqmlExpression);
                // Exactly two operands are required, the variable side and the value side. Any
                // other shape is skipped.
                if (tokens.Count != 2)
                    continue;

                var variableName = GetVariableName(tokens[0] as NonterminalToken);
                if (string.IsNullOrEmpty(variableName))
                    continue;

                var variableHelper = new VariableHelper(this.source.DataObjectsStore);
                // A null result leaves any earlier value of this variable in place.
                var variableValue = variableHelper.GetExpressionValue(tokens[1] as NonterminalToken);
                if (variableValue == null)
                    continue;

                // Assigning through the indexer overwrites an existing entry, so when one variable
                // is assigned twice the later assignment wins.
                this.source.DataObjectsStore.Variables[variableName] = variableValue;
            }
        }

        /// <summary>
        /// Walks the non-comment terminals from leftmost to rightmost and returns the text of the
        /// one Variable token found. It returns null when there is none and an empty string when an
        /// end terminal is missing. The caller treats both as no name.
        /// </summary>
        private static string GetVariableName(NonterminalToken expression)
        {
            TerminalToken left = expression.LeftmostTerminalNonComment;
            TerminalToken right = expression.RightmostTerminalNonComment;

            if (left == null || right == null)
                return string.Empty;

            TerminalToken currentToken = left;
            string variableName = null;
            while (true)
            {
                if (currentToken.Symbol.Index == TokenTypes.Variable)
                {
                    if (variableName == null)
                    {
                        variableName = currentToken.Text;
                    }
                    else
                    {
                        // If two or more variables are detected return empty string
                        return string.Empty;
                    }
                }

                // The scan stops after the rightmost terminal, so it never reads past the operand.
                if (currentToken == right)
                    break;

                currentToken = currentToken.NextTerminalNonComment;
            }

            return variableName;
        }
    }
}
