/*
 * Rewrites parameter lists in the parse tree so that call sites and declarations match the changed
 * signature held in m_signature. It also records which signature parameters the routine body
 * references. For EXEC and function calls, and for procedure and function declarations, the
 * signature builds the new parameter tokens. The code then either swaps out the existing list node
 * or, when none existed, builds a new list node and splices it into the statement. It finishes by
 * repairing whitespace around the inserted tokens. ProcessUsageParameter handles each variable
 * reference: it fills the three dictionaries, which accumulate over every call on one instance,
 * and renames references to renamed parameters.
 */
using System;
using System.Collections.Generic;

using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    /// <summary>
    /// Process parameters for one stored procedure signature
    /// </summary>
    internal class ChangeSignatureAction : ParameterAction
    {
        /// <summary>
        /// Grammar symbol indexes compared against Token.Symbol.Index to recognise nodes; they must
        /// agree with the parser's symbol numbering.
        /// </summary>
        private const int LeftParenSymbol = 16;
        private const int CommaSymbol = 25;
        private const int FromSymbol = 156;
        private const int SkippedExecuteSymbol = 1232;
        private const int IdSymbol = 1594;
        private const int DeclareVariableSymbol = 2125;
        private const int ExecuteParameterListSymbol = 2202;
        private const int ExpressionParameterListSymbol = 2211;
        private const int QualifiedFunctionSymbol = 2212;
        private const int ExpressionTableValuedFunctionSymbol = 2268;
        private const int FunctionParameterListSymbol = 2269;
        private const int LhsUnaryAssignFunctionSymbol = 2462;
        private const int ProcedureParameterListSymbol = 2464;
        private const int ProcedureParametersSymbol = 2466;
        private const int ProcedureNameSymbol = 2573;

        /// <summary>
        ///  Stored procedure signature 
        /// </summary>
        private readonly Signature m_signature;
        /// <summary>
        /// Keyed by parameter name; filled when a DECLARE in the body declares a variable whose
        /// name matches a signature parameter.
        /// </summary>
        private readonly Dictionary<string, Parameter> m_declaredParameters = new Dictionary<string, Parameter>();
        /// <summary>
        /// Keyed by original name; holds deleted parameters that the body still references, one
        /// entry per name however often it appears.
        /// </summary>
        private readonly Dictionary<string, Parameter> m_usedParameters = new Dictionary<string, Parameter>();
        /// <summary>
        /// Keyed by original name; holds type-changed parameters that the body references.
        /// </summary>
        private readonly Dictionary<string, Parameter> m_usedChangeTypeParameters = new Dictionary<string, Parameter>();

        public ChangeSignatureAction(MetadataHelper metadataHelper, Signature signature)
            : base(metadataHelper)
        {
            m_signature = signature;
        }

        internal Dictionary<string, Parameter> DeclaredParameters => m_declaredParameters;

        internal Dictionary<string, Parameter> UsedParameters => m_usedParameters;

        internal Dictionary<string, Parameter> UsedChangeTypeParameters => m_usedChangeTypeParameters;

        /// <summary>
        /// Returns true only when the tree was changed. It acts when the signature reports changed
        /// argument tokens or when the call still passes an argument belonging to a deleted
        /// parameter.
        /// </summary>
        internal override bool ProcessExecParameters(ExecutedParameters parameters, NonterminalToken statement,
            NonterminalToken parameterListToken, bool isQualifiedFunction)
        {
            var wasEmpty = false;
            // The call has no argument list yet, so an empty node of the right kind is made: an
            // expression list for qualified function calls, otherwise an execute list. It is
            // filled and inserted below.
            if (parameterListToken == null)
            {
                parameterListToken = new NonterminalToken(isQualifiedFunction
                    ? new Symbol(ExpressionParameterListSymbol, "expression_parameter_list", SymbolType.Nonterminal)
                    : new Symbol(ExecuteParameterListSymbol, "execute_parameter_list", SymbolType.Nonterminal));
                wasEmpty = true;
            }

            SimpleArray<Token> parameterTokens;
            // The deleted-parameter check is only evaluated when CreateExecuteParameters returns
            // false; the out tokens are used in either case.
            if (!(m_signature.CreateExecuteParameters(parameters, isQualifiedFunction, statement, out parameterTokens) ||
                  ExistsDeletedParameters(parameters)))
            {
                return false;
            }

            // An existing list is replaced in place by a new node with the same symbol holding the
            // rebuilt tokens.
            if (!wasEmpty)
            {
                var newParameterListToken = new NonterminalToken(parameterListToken.Symbol, parameterTokens, false);
                ParsedTreeHelper.ReplaceToken(parameterListToken, newParameterListToken);
                CorrectGarbagesForInsertedToken(newParameterListToken);
                return true;
            }

            // add parameter list into tree
            parameterListToken.Tokens.Clear();
            parameterListToken.Tokens.Initialize(parameterTokens);
            CreateExecParameterList(statement, parameterListToken, isQualifiedFunction);
            // Runs after the splice so that the token following the new list can be reached
            // through NextTerminal.
            CorrectGarbagesForInsertedToken(parameterListToken);

            return true;
        }

        /// <summary>
        /// Mirrors ProcessExecParameters for declarations. The negated &amp;&amp; test proceeds
        /// when either the signature changed the declared tokens or a deleted parameter is passed.
        /// </summary>
        internal override bool ProcessDeclareParameters(ExecutedParameters parameters, NonterminalToken statement,
            NonterminalToken parameterListToken, bool isQualifiedFunction)
        {
            var wasEmpty = false;
            if (parameterListToken == null)
            {
                parameterListToken = new NonterminalToken(isQualifiedFunction
                    ? new Symbol(FunctionParameterListSymbol, "function_parameter_list", SymbolType.Nonterminal)
                    : new Symbol(ProcedureParameterListSymbol, "procedure_parameter_list", SymbolType.Nonterminal));
                wasEmpty = true;
            }

            SimpleArray<Token> parameterTokens;
            if (!m_signature.CreateDeclareParameters(parameters, isQualifiedFunction, out parameterTokens) &&
                !ExistsDeletedParameters(parameters))
            {
                return false;
            }
            if (!wasEmpty)
            {
                var declareParameterListToken = parameterListToken;
                // When no parameters remain, the whole parenthesised procedure_parameters node is
                // replaced if there is one, so the parentheses disappear along with the list.
                if (parameterTokens.Length == 0)
                {
                    declareParameterListToken = GetProcedureDeclareParameters(parameterListToken);
                }

                var newParameterListToken = new NonterminalToken(declareParameterListToken.Symbol, parameterTokens, false);
                ParsedTreeHelper.ReplaceToken(declareParameterListToken, newParameterListToken);
                CorrectGarbagesForInsertedToken(newParameterListToken);
                return true;
            }

            // add parameter list into tree
            parameterListToken.Tokens.Clear();
            parameterListToken.Tokens.Initialize(parameterTokens);
            CreateDeclareParameterList(statement, parameterListToken, isQualifiedFunction);
            CorrectGarbagesForInsertedToken(parameterListToken);

            return true;
        }

        /// <summary>
        /// After an insertion, adds a separator before the new token's first terminal and before
        /// the terminal that follows it. This happens only where the formatter says one is
        /// required, none is present, and the terminal is not a comment. A FROM keyword after the
        /// list gets a line break; any other terminal gets a single space. Empty tokens are left
        /// untouched.
        /// </summary>
        private static void CorrectGarbagesForInsertedToken(NonterminalToken newToken)
        {
            if (newToken.Empty)
            {
                return;
            }

            if (SqlFormatterHelper.IsRequiredGarbageBeforeTerminal(newToken.LeftmostTerminal, false))
            {
                if (newToken.LeftmostTerminal.PrecedingGarbage.Empty && !(newToken.LeftmostTerminal is CommentToken))
                {
                    newToken.LeftmostTerminal.PrecedingGarbage.Initialize(" ");
                }
            }

            var nextToken = newToken.RightmostTerminal.NextTerminal;
            if (nextToken == null)
            {
                return;
            }

            if (SqlFormatterHelper.IsRequiredGarbageBeforeTerminal(nextToken, false))
            {
                if (nextToken.PrecedingGarbage.Empty && !(nextToken is CommentToken))
                {
                    var precedingGarbage = nextToken.Symbol.Index == FromSymbol ? "\r\n" : " ";
                    nextToken.PrecedingGarbage.Initialize(precedingGarbage);
                }
            }
        }

        /// <summary>
        /// Returns the enclosing procedure_parameters node only when the list is a procedure
        /// parameter list and that node's first non-comment token is a left parenthesis. In every
        /// other case it returns the list itself.
        /// </summary>
        private static NonterminalToken GetProcedureDeclareParameters(NonterminalToken parameterListToken)
        {
            if (parameterListToken.Symbol.Index != ProcedureParameterListSymbol)
            {
                return parameterListToken;
            }

            var procedureParameters = (parameterListToken.FindParent(ProcedureParametersSymbol) as NonterminalToken);
            if (procedureParameters == null)
            {
                return parameterListToken;
            }

            if (procedureParameters.FirstTokenNonComment.Symbol.Index == LeftParenSymbol)
            {
                return procedureParameters;
            }

            // procedure definition syntax error
            return parameterListToken;
        }

        /// <summary>
        /// True when the call supplies an argument for any deleted parameter. Named calls are
        /// matched by the parameter's original name, positional calls by its original index. For
        /// example, a positional call that supplies an argument at the deleted parameter's original
        /// index returns true.
        /// </summary>
        private bool ExistsDeletedParameters(ExecutedParameters parameters)
        {
            var exists = false;
            if (parameters.IsNamedParameters)
            {
                foreach (var pair in m_signature.DeletedParametersByColumnId)
                {
                    if (parameters.GetParameterByName(pair.Value.OriginalName) != null)
                    {
                        exists = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (var pair in m_signature.DeletedParametersByColumnId)
                {
                    if (parameters.GetParameterByIndex(pair.Value.OriginalIndex) != null)
                    {
                        exists = true;
                        break;
                    }
                }
            }

            return exists;
        }

        /// <summary>
        /// Returns false for names inside declaration parameter lists and for DECLARE variables. It
        /// returns true for other references, whether or not they were renamed.
        /// </summary>
        internal override bool ProcessUsageParameter(TerminalToken variable)
        {
            if (ParsedTreeHelper.FindParent(variable, FunctionParameterListSymbol, ProcedureParameterListSymbol) != null)
            {
                // declaration parameter, skip
                return false;
            }

            // Usage is recorded before the DECLARE test, so a variable named in a DECLARE is also
            // checked against deleted and type-changed parameters.
            ProcessUsedParameters(variable);

            if (variable.Parent.Symbol.Index == DeclareVariableSymbol)
            {
                // declare variable for statements body parameter, execute parameter must be changed
                foreach (var parameter in m_signature.Parameters)
                {
                    // Names are compared with MetadataHelper.EqualsString, not with ==.
                    if (MetadataHelper.EqualsString(variable.Text, parameter.Name))
                    {
                        // A name that was already recorded stops processing without adding a
                        // duplicate key.
                        if (DeclaredParameters.ContainsKey(parameter.Name))
                        {
                            // declared parameter had been in modified list, ignore it
                            return false;
                        }

                        DeclaredParameters.Add(parameter.Name, parameter);
                        break;
                    }
                }

                return false;
            }

            Parameter parameterChanged = null;
            // Only parameters that have an original counterpart and were renamed qualify; the
            // first one whose original name matches the reference wins.
            foreach (var parameter in m_signature.Parameters)
            {
                if (parameter.OriginalParameter != null)
                {
                    if (parameter.IsRenamed && MetadataHelper.EqualsString(variable.Text, parameter.OriginalName))
                    {
                        // replaced parameter was renamed
                        parameterChanged = parameter;
                        break;
                    }
                }
            }

            if (parameterChanged != null)
            {
                // The replacement keeps the symbol, location and preceding whitespace; only the
                // text becomes the new name.
                ParsedTreeHelper.ReplaceToken(variable,
                    new TerminalToken(variable.Symbol, parameterChanged.Name, variable.Location, variable.PrecedingGarbage));
            }

            return true;
        }

        /// <summary>
        /// Process the parameter list used
        /// </summary>
        /// <param name="variable"></param>
        private void ProcessUsedParameters(TerminalToken variable)
        {
            // A token with no parent is not attached to a tree and is not counted.
            if (variable.Parent == null)
            {
                return;
            }

            // References whose parent is an LhsUnaryAssignFunction or
            // ExpressionTableValuedFunction node are not counted as usage.
            if (variable.Parent.Symbol.Index == LhsUnaryAssignFunctionSymbol || variable.Parent.Symbol.Index == ExpressionTableValuedFunctionSymbol)
            {
                return;
            }

            foreach (var pair in m_signature.DeletedParametersByColumnId)
            {
                // The ContainsKey check avoids a duplicate-key exception when the same deleted
                // parameter is referenced several times.
                if (MetadataHelper.EqualsString(variable.Text, pair.Value.OriginalName) && !UsedParameters.ContainsKey(pair.Value.OriginalName))
                {
                    UsedParameters.Add(pair.Value.OriginalName, pair.Value);
                }
            }

            foreach (var parameter in m_signature.Parameters)
            {
                if (parameter.IsTypeChanged && MetadataHelper.EqualsString(variable.Text, parameter.OriginalName) && !UsedChangeTypeParameters.ContainsKey(parameter.OriginalName))
                {
                    UsedChangeTypeParameters.Add(parameter.OriginalName, parameter);
                }
            }
        }

        /// <summary>
        /// For a qualified function call, copies the direct tokens of the first QualifiedFunction
        /// node, inserts the list after each left parenthesis, and swaps that node out. If no such
        /// node exists, nothing changes. For EXEC, the list goes after the last direct token of the
        /// statement that is not a comment, id, skipped-execute or comma token.
        /// </summary>
        private static void CreateExecParameterList(NonterminalToken statement, NonterminalToken parameterListToken, bool isQualifiedFunction)
        {
            SimpleArray<Token> tokens;
            if (isQualifiedFunction)
            {
                var qualifiedName = statement.FindToken(QualifiedFunctionSymbol) as NonterminalToken;
                tokens = new SimpleArray<Token>();
                if (qualifiedName != null)
                {
                    for (var i = 0; i < qualifiedName.Tokens.Length; i++)
                    {
                        tokens.Add(qualifiedName.Tokens[i]);
                        if (qualifiedName.Tokens[i].Symbol.Index == LeftParenSymbol)
                        {
                            tokens.Add(parameterListToken);
                        }
                    }
                    ParsedTreeHelper.ReplaceToken(qualifiedName, new NonterminalToken(qualifiedName.Symbol, tokens, false));
                    return;
                }
            }
            else
            {
                var tempTokens = new List<Token>();
                for (var i = 0; i < statement.Tokens.Length; i++)
                {
                    tempTokens.Add(statement.Tokens[i]);
                }

                // Example: for tokens A, B, C where C is a comment, index 2 is skipped and B at
                // index 1 matches, so the list is inserted at index 2, giving A, B, list, C. If
                // every token is skipped, nothing is inserted.
                for (var index = tempTokens.Count - 1; index >= 0; index--)
                {
                    if (tempTokens[index] is CommentToken || tempTokens[index].Symbol.Index == IdSymbol || tempTokens[index].Symbol.Index == SkippedExecuteSymbol || tempTokens[index].Symbol.Index == CommaSymbol)
                    {
                        // skip comments or exec next procedure parameter list 
                        continue;
                    }

                    tempTokens.Insert(index + 1, parameterListToken);
                    break;
                }

                tokens = new SimpleArray<Token>();
                tokens.Add(tempTokens.ToArray());
                ParsedTreeHelper.ReplaceToken(statement, new NonterminalToken(statement.Symbol, tokens, false));
            }
        }

        /// <summary>
        /// For a function, the list is added after every left parenthesis among the statement's
        /// direct tokens. For a procedure, the list is wrapped in a new procedure_parameters node
        /// without parentheses and placed right after the procedure name token.
        /// </summary>
        private static void CreateDeclareParameterList(NonterminalToken statement, NonterminalToken parameterListToken, bool isFunction)
        {
            if (isFunction)
            {
                var tempTokens = new List<Token>();
                for (var i = 0; i < statement.Tokens.Length; i++)
                {
                    tempTokens.Add(statement.Tokens[i]);
                    if (statement.Tokens[i].Symbol.Index == LeftParenSymbol)
                    {
                        tempTokens.Add(parameterListToken);
                    }
                }

                var tokens = new SimpleArray<Token>();
                tokens.Add(tempTokens.ToArray());
                ParsedTreeHelper.ReplaceToken(statement, new NonterminalToken(statement.Symbol, tokens, false));
                return;
            }

            // in procedure
            var procedureParameters = new NonterminalToken(new Symbol(ProcedureParametersSymbol, "procedure_parameters", SymbolType.Nonterminal));
            procedureParameters.Tokens.Add(parameterListToken);
            var procedureTokens = new List<Token>();
            for (var i = 0; i < statement.Tokens.Length; i++)
            {
                procedureTokens.Add(statement.Tokens[i]);
                if (statement.Tokens[i].Symbol.Index == ProcedureNameSymbol)
                {
                    // after name of procedure
                    procedureTokens.Add(procedureParameters);
                }
            }

            var newTokens = new SimpleArray<Token>();
            newTokens.Add(procedureTokens.ToArray());
            ParsedTreeHelper.ReplaceToken(statement, new NonterminalToken(statement.Symbol, newTokens, false));
        }
    }
}
