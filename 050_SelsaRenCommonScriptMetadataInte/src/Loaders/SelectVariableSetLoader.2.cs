/*
 * Records values assigned to variables by SELECT @var = expression statements into the store's
 * Variables dictionary. LoadObject walks from the selected-expression clause to its search term
 * list, then to each term. A term is used only if it contains '=' and exactly two expressions.
 * GetVariableName extracts the variable from the left expression, and VariableHelper evaluates the
 * right one. A non-null result overwrites any earlier value for that variable, so later
 * assignments win.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using Constants = SelsaRen.Common.ScriptMetadata.Internal.Constants;
using GrammarSymbol = SelsaRen.Common.ScriptMetadata.Internal.Constants.GrammarSymbol;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loads select statement which assigns variable using select into internal representation
    /// </summary>
    internal class SelectVariableSetLoader : ILoader
    {
        private readonly MetadataSource source;
        public SelectVariableSetLoader(MetadataSource source)
        {
            this.source = source;
        }
        /// <summary>
        /// Parse variable assignments in SELECT statement
        /// </summary>
        /// <param name="root"></param>
        public void LoadObject(NonterminalToken root)
        {
            // A SELECT without a selected-expression clause assigns nothing and is skipped.
            var selectVariable = root.FindTokenNonRecursive(Internal.Constants.GrammarSymbol.selected_expression_clause) as NonterminalToken;
            if (selectVariable == null)
            {
                return;
            }

            var selectClause = selectVariable.FindTokenNonRecursive(Constants.GrammarSymbol.search_term_list) as NonterminalToken;
            if (selectClause == null)
            {
                return;
            }
            
            // Gathers every search term, including those nested in inner term lists and elements,
            // so each comma-separated assignment is visited.
            var terms = selectClause.FindTokens(new[] { GrammarSymbol.search_term }, new[] { GrammarSymbol.search_term_list, Constants.GrammarSymbol.element }, null);
            foreach (NonterminalToken term in terms)
            {
                // Terms without '=' are plain selected values, not assignments.
                if(term.FindTokenNonRecursive(GrammarSymbol.T_ASSIGN)==null)
                    continue;

                var expressions = term.FindTokensNonRecursive(Constants.GrammarSymbol.expression);
                // An assignment is read only when the term holds exactly a left and a right
                // expression; other shapes are skipped.
                if (expressions.Count != 2)
                {
                    continue;
                }

                string variableName = GetVariableName(expressions[0] as NonterminalToken);
                    
                if ((!string.IsNullOrEmpty(variableName)))
                {
                    var xmlHelper = new VariableHelper(source.DataObjectsStore);
                    string result = xmlHelper.GetExpressionValue(expressions[1] as NonterminalToken);
                    // A null result means the value could not be evaluated, so any value already
                    // stored for the variable is left as it was.
                    if(result!=null)
                        source.DataObjectsStore.Variables[variableName] = result;
                }
            }
        }
        /// <summary>
        /// Scans every non-comment terminal of the expression from left to right and returns the
        /// variable token's text only if exactly one is found.
        /// </summary>
        private static string GetVariableName(NonterminalToken expression)
        {
            TerminalToken tokenBegin = expression.LeftmostTerminalNonComment;
            TerminalToken tokenEnd = expression.RightmostTerminalNonComment;
            // An expression with no terminals yields an empty string, so the caller skips it.
            if (tokenBegin == null || tokenEnd == null)
            {
                return string.Empty;
            }

            TerminalToken varToken = tokenBegin;
            string retValue = null;
            while (true)
            {
                if (varToken.Symbol.Index == GrammarSymbol.C_VAR_NAME)
                {
                    if (retValue == null)
                    {
                        retValue = varToken.Text;
                    }
                    else
                    {
                        // A second variable token means the left side is not a single variable, so
                        // an empty string tells the caller to skip the assignment.
                        return string.Empty;
                    }
                }
                if (varToken == tokenEnd)
                {
                    break;
                }
                varToken = varToken.NextTerminalNonComment;
            }
            // Null when no variable token was found; the caller's IsNullOrEmpty check treats this
            // like an empty string.
            return retValue;
        }
    }
}
