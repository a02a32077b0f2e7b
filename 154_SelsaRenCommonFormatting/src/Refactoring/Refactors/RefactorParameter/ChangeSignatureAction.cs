/*
 * Applies a changed Signature to parsed SQL: it rewrites the parameter declarations of a procedure
 * or function, rewrites argument lists at call sites, and renames or records uses of parameters in
 * the body. Both Process*Parameters methods ask the Signature for new parameter tokens. An
 * existing list is swapped for a fresh node with the same symbol. Otherwise a new list node is
 * built, spliced into the statement and given surrounding whitespace. ProcessUsageParameter fills
 * the three dictionaries with declared, deleted-but-used and retyped-and-used parameters for code
 * outside this class to read.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    internal class ChangeSignatureAction : ParameterAction
    {
        /// <summary>
        /// Parameters met in an As_clause, keyed by their new Signature name.
        /// </summary>
        internal Dictionary<string, Parameter> DeclaredParameters { get; } = new Dictionary<string, Parameter>();
        /// <summary>
        /// Retyped parameters that the body references, keyed by their original name.
        /// </summary>
        internal Dictionary<string, Parameter> UsedChangeTypeParameters { get; } = new Dictionary<string, Parameter>();
        /// <summary>
        /// Deleted parameters that the body still references, keyed by their original name.
        /// </summary>
        internal Dictionary<string, Parameter> UsedParameters { get; } = new Dictionary<string, Parameter>();

        private readonly Signature m_signature;

        public ChangeSignatureAction(MetadataHelper metadataHelper, Signature signature) : base(metadataHelper)
        {
            m_signature = signature;
        }

        internal override bool ProcessDeclareParameters(ExecutedParameters parameters, NonterminalToken statement, NonterminalToken parameterListToken, bool isQualifiedFunction)
        {
            // True when the statement had no list, so a new one must be spliced in rather than
            // replaced.
            var isNeedAddParameterList = false;
            if (parameterListToken == null)
            {
                // The placeholder takes the grammar's list symbol: function_parameter_list for
                // functions, procedure_parameter_list for procedures.
                parameterListToken = new NonterminalToken(isQualifiedFunction
                    ? new Symbol(SqlSymbols.Function_parameter_list, "function_parameter_list")
                    : new Symbol(SqlSymbols.Procedure_parameter_list, "procedure_parameter_list"));

                isNeedAddParameterList = true;
            }

            SimpleArray<Token> newParameters;
            // The tree is left alone when CreateDeclareParameters returns false and none of the
            // Signature's deleted parameters appear in the given parameters; a deletion alone
            // still forces the rewrite.
            if (!m_signature.CreateDeclareParameters(parameters, isQualifiedFunction, out newParameters) && !ExistsDeletedParameters(parameters))
                return false;

            if (!isNeedAddParameterList)
            {
                NonterminalToken targetToken = parameterListToken;
                // When no parameters remain, a parenthesised Procedure_parameters node becomes the
                // target, so the parentheses are replaced along with the list.
                if (newParameters.Length == 0)
                    targetToken = GetProcedureDeclareParameters(parameterListToken);

                // A new node of the same symbol takes the old one's place, keeping the surrounding
                // tree as it was.
                NonterminalToken replacementToken = new NonterminalToken(targetToken.Symbol, newParameters);
                ParsedTreeHelper.ReplaceToken(targetToken, replacementToken);
                CorrectGarbagesForInsertedToken(replacementToken);
            }
            else
            {
                // The placeholder is filled before it is spliced, so CreateDeclareParameterList
                // inserts a complete list.
                parameterListToken.Tokens.Clear();
                parameterListToken.Tokens.Initialize(newParameters);
                CreateDeclareParameterList(statement, parameterListToken, isQualifiedFunction);
                CorrectGarbagesForInsertedToken(parameterListToken);
            }

            return true;
        }

        internal override bool ProcessExecParameters(ExecutedParameters parameters, NonterminalToken statement, NonterminalToken parameterListToken,
            bool isQualifiedFunction)
        {
            var isNeedAddParameterList = false;
            if (parameterListToken == null)
            {
                // A function call's arguments use expression_parameter_list; an EXECUTE statement
                // uses execute_parameter_list.
                parameterListToken = new NonterminalToken(isQualifiedFunction
                    ? new Symbol(SqlSymbols.Expression_parameter_list, "expression_parameter_list")
                    : new Symbol(SqlSymbols.Execute_parameter_list, "execute_parameter_list"));

                isNeedAddParameterList = true;
            }

            SimpleArray<Token> newParameters;
            // Unlike the declaration path, the statement itself is passed so the Signature can
            // build call arguments in context.
            if (!m_signature.CreateExecuteParameters(parameters, isQualifiedFunction, statement, out newParameters) && !ExistsDeletedParameters(parameters))
                return false;

            if (!isNeedAddParameterList)
            {
                NonterminalToken replacementToken = new NonterminalToken(parameterListToken.Symbol, newParameters);
                ParsedTreeHelper.ReplaceToken(parameterListToken, replacementToken);
                CorrectGarbagesForInsertedToken(replacementToken);
            }
            else
            {
                parameterListToken.Tokens.Clear();
                parameterListToken.Tokens.Initialize(newParameters);
                CreateExecParameterList(statement, parameterListToken, isQualifiedFunction);
                // Whitespace is fixed after splicing, since the new list has no neighbours until
                // it is inserted.
                CorrectGarbagesForInsertedToken(parameterListToken);
            }

            return true;
        }

        /// <summary>
        /// Returns false for variables inside a declaration list or an As_clause, and true
        /// otherwise; a body reference to an old parameter name is renamed to the new one.
        /// </summary>
        internal override bool ProcessUsageParameter(TerminalToken variable)
        {
            // Occurrences inside declaration lists belong to ProcessDeclareParameters, so they are
            // skipped here.
            var createToken = ParsedTreeHelper.FindParent(variable, SqlSymbols.Function_parameter_list, SqlSymbols.Procedure_parameter_list);
            if (createToken != null)
                return false;

            // Deleted and retyped uses are recorded before the As_clause branch, so As_clause
            // variables are counted too.
            ProcessUsedParameters(variable);

            // As_clause variables are matched against the new names and recorded as declared,
            // never renamed.
            if (variable.Parent.Symbol.Index == SqlSymbols.As_clause)
            {
                foreach (var parameter in m_signature.Parameters)
                {
                    if (MetadataHelper.EqualsString(variable.Text, parameter.Name))
                    {
                        // The ContainsKey check keeps Dictionary.Add from throwing when the same
                        // name appears again.
                        if (DeclaredParameters.ContainsKey(parameter.Name))
                            break;

                        DeclaredParameters.Add(parameter.Name, parameter);
                        break;
                    }
                }

                return false;
            }

            Parameter parameterRenamed = null;
            // Only renamed parameters that have an OriginalParameter qualify; the variable must
            // match the old name, and the first match wins.
            foreach (var parameter in m_signature.Parameters)
            {
                if (parameter.OriginalParameter == null)
                    continue;

                if (!parameter.IsRenamed)
                    continue;

                if (!MetadataHelper.EqualsString(variable.Text, parameter.OriginalName))
                    continue;

                parameterRenamed = parameter;
                break;
            }

            if (parameterRenamed != null)
                ParsedTreeHelper.ReplaceToken(variable, new TerminalToken(variable.Symbol, parameterRenamed.Name, variable.Location, variable.PrecedingGarbage));
            return true;
        }

        #region Private static methods

        /// <summary>
        /// Puts one space before the node's first terminal and before the terminal that follows the
        /// node, when the formatter requires a separator and there is none; comments are left
        /// alone. An empty node has no terminals, so it is skipped.
        /// </summary>
        private static void CorrectGarbagesForInsertedToken(NonterminalToken newToken)
        {
            if (!newToken.Empty)
            {
                if (SqlFormatterHelper.IsRequiredGarbageBeforeTerminal(newToken.LeftmostTerminal, false) && newToken.LeftmostTerminal.PrecedingGarbage.Empty
                    && !(newToken.LeftmostTerminal is CommentToken))
                    newToken.LeftmostTerminal.PrecedingGarbage.Initialize(" ");

                var rightTerminal = newToken.RightmostTerminal.NextTerminal;
                if (rightTerminal != null && SqlFormatterHelper.IsRequiredGarbageBeforeTerminal(rightTerminal, false)
                    && rightTerminal.PrecedingGarbage.Empty && !(rightTerminal is CommentToken))
                {
                    // A comma after the inserted node gets a line break instead of a space, so a
                    // following ", @b INT" starts on its own line.
                    var garbageText = rightTerminal.Symbol.Index == SqlSymbols.Comma ? "\r\n" : " ";
                    rightTerminal.PrecedingGarbage.Initialize(garbageText);
                }
            }
        }

        /// <summary>
        /// Rebuilds the statement's child list and replaces the statement in the tree. For
        /// functions the list goes right after each OpenParen that is a direct child. For
        /// procedures it is wrapped in a Procedure_parameters node and goes after each
        /// Function_body_return_select_block child.
        /// </summary>
        private static void CreateDeclareParameterList(NonterminalToken statement, NonterminalToken parameterListToken, bool isFunction)
        {
            if (isFunction)
            {
                var tokenList = new List<Token>();
                for (var i = 0; i < statement.Tokens.Length; i++)
                {
                    tokenList.Add(statement.Tokens[i]);

                    if (statement.Tokens[i].Symbol.Index != SqlSymbols.OpenParen)
                        continue;

                    tokenList.Add(parameterListToken);
                }

                var resultTokens = new SimpleArray<Token>();
                resultTokens.Add(tokenList.ToArray());
                ParsedTreeHelper.ReplaceToken(statement, new NonterminalToken(statement.Symbol, resultTokens));
            }
            else
            {
                var procedureParameters = new NonterminalToken(new Symbol(SqlSymbols.Procedure_parameters, "procedure_parameters"));
                procedureParameters.Tokens.Add(parameterListToken);

                var tokenList = new List<Token>();
                for (var i = 0; i < statement.Tokens.Length; i++)
                {
                    tokenList.Add(statement.Tokens[i]);

                    if (statement.Tokens[i].Symbol.Index != SqlSymbols.Function_body_return_select_block)
                        continue;

                    tokenList.Add(procedureParameters);
                }

                var resultTokens = new SimpleArray<Token>();
                resultTokens.Add(tokenList.ToArray());
                ParsedTreeHelper.ReplaceToken(statement, new NonterminalToken(statement.Symbol, resultTokens));
            }
        }

        /// <summary>
        /// For function calls the list goes right after the opening paren inside
        /// Argument_list_or_asterisk, and nothing is inserted when that node is absent. For EXECUTE
        /// the children are scanned from the end, skipping comments, line terminators, Lexeme and
        /// one further listed symbol, and the list goes after the last remaining child. For
        /// example, children [EXEC, name, comment] put the list between the name and the comment.
        /// </summary>
        private static void CreateExecParameterList(NonterminalToken statement, NonterminalToken parameterListToken, bool isQualifiedFunction)
        {
            if (isQualifiedFunction)
            {
                var argumentsToken = statement.FindToken(new[] { SqlSymbols.Argument_list_or_asterisk }) as NonterminalToken;
                var resultTokens = new SimpleArray<Token>();
                if (argumentsToken != null)
                {
                    for (var i = 0; i < argumentsToken.Tokens.Length; i++)
                    {
                        resultTokens.Add(argumentsToken.Tokens[i]);

                        if (argumentsToken.Tokens[i].Symbol.Index != SqlSymbols.OpenParen)
                            continue;

                        resultTokens.Add(parameterListToken);
                    }

                    ParsedTreeHelper.ReplaceToken(argumentsToken, new NonterminalToken(argumentsToken.Symbol, resultTokens));
                }
            }
            else
            {
                var tokenList = new List<Token>();
                for (var i = 0; i < statement.Tokens.Length; i++)
                {
                    tokenList.Add(statement.Tokens[i]);
                }

                for (var i = tokenList.Count - 1; i >= 0; i--)
                {
                    if (tokenList[i] is CommentToken || tokenList[i].Symbol.Index == SqlSymbols.LineTerminator ||
                        tokenList[i].Symbol.Index == 1232 || tokenList[i].Symbol.Index == SqlSymbols.Lexeme)
                        continue;

                    tokenList.Insert(i + 1, parameterListToken);
                    break;
                }

                var resultTokens = new SimpleArray<Token>();
                resultTokens.Add(tokenList.ToArray());
                ParsedTreeHelper.ReplaceToken(statement, new NonterminalToken(statement.Symbol, resultTokens));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Named calls match deleted parameters by original name; positional calls match them by
        /// original index. The search stops at the first hit, so a positional call with two
        /// arguments and a deletion at OriginalIndex 3 returns false when GetParameterByIndex finds
        /// nothing there.
        /// </summary>
        private bool ExistsDeletedParameters(ExecutedParameters parameters)
        {
            var result = false;
            if (parameters.IsNamedParameters)
            {
                foreach (var nextParameters in m_signature.DeletedParametersByColumnId)
                {
                    if (parameters.GetParameterByName(nextParameters.Value.OriginalName) == null)
                        continue;

                    result = true;
                    break;
                }
            }
            else
            {
                foreach (var nextParameters in m_signature.DeletedParametersByColumnId)
                {
                    if (parameters.GetParameterByIndex(nextParameters.Value.OriginalIndex) == null)
                        continue;

                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Only a procedure list inside a Procedure_parameters node that starts with '(' widens the
        /// target; every other case keeps the list itself.
        /// </summary>
        private static NonterminalToken GetProcedureDeclareParameters(NonterminalToken parameterListToken)
        {
            if (parameterListToken.Symbol.Index != SqlSymbols.Procedure_parameter_list)
                return parameterListToken;

            var parameters = parameterListToken.FindParent(SqlSymbols.Procedure_parameters) as NonterminalToken;
            if (parameters == null)
                return parameterListToken;

            if (parameters.FirstTokenNonComment.Symbol.Index == SqlSymbols.OpenParen)
                return parameters;
            return parameterListToken;
        }

        /// <summary>
        /// Uses inside a Default_value or a Data_type are ignored, so only real references are
        /// recorded.
        /// </summary>
        private void ProcessUsedParameters(TerminalToken variable)
        {
            if (variable.Parent == null)
                return;

            if (variable.Parent.Symbol.Index == SqlSymbols.Default_value || variable.Parent.Symbol.Index == SqlSymbols.Data_type)
                return;

            //deleted parameters
            foreach (var parameter in m_signature.DeletedParametersByColumnId)
            {
                if (!MetadataHelper.EqualsString(variable.Text, parameter.Value.OriginalName))
                    continue;

                // The guard keeps a single entry per original name, however often the parameter is
                // referenced.
                if (!UsedParameters.ContainsKey(parameter.Value.OriginalName))
                    UsedParameters.Add(parameter.Value.OriginalName, parameter.Value);
            }

            //parameters which just changed type
            foreach (var parameter in m_signature.Parameters)
            {
                // Retyped parameters are recorded under their original name, since the body still
                // uses the old text.
                if (!parameter.IsTypeChanged)
                    continue;

                if (!MetadataHelper.EqualsString(variable.Text, parameter.OriginalName))
                    continue;

                if (!UsedChangeTypeParameters.ContainsKey(parameter.OriginalName))
                    UsedChangeTypeParameters.Add(parameter.OriginalName, parameter);
            }
        }

        #endregion
    }
}
