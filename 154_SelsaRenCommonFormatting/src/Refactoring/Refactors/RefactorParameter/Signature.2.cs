using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using Resources = SelsaRen.Common.Formatting.Properties.Resource;
using System.Globalization;
using SelsaRen.Common.Scripting;
using Location = SelsaRen.Common.GrammarParser.Location;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    /// <summary>
    /// Pairs the edited parameter list with the originals that were dropped, and collects the
    /// warnings produced while rebuilding execute calls.
    /// </summary>
    class Signature
    {
        /// <summary>
        /// Extra symbol index that ChangeDeclareParameter handles in the same branch as DEFAULT:
        /// such a child is replaced when the default value changes.
        /// </summary>
        private const int DefaultValueSymbolIndex = 1906;
        /// <summary>
        /// Symbol index whose child tokens ChangeDeclareParameter leaves out of a rewritten
        /// declaration.
        /// </summary>
        private const int DroppedDeclareSymbolIndex = 863;

        private readonly List<Parameter> m_parameters;
        /// <summary>
        /// Originals with no matching new parameter, ordered by ColumnId so iteration follows
        /// column order.
        /// </summary>
        private readonly SortedDictionary<int, Parameter> m_deletedParametersByColumnId;
        /// <summary>
        /// Filled only by CreateExecuteParameters, and only when some parameter's type changed.
        /// </summary>
        private readonly List<Warning> m_warnings = new List<Warning>();

        /// <summary>
        /// Copies the new parameters and records as deleted each original whose Key matches no new
        /// parameter's OriginalParameter.Key. The match is a nested scan, so its cost is originals
        /// times new parameters. SortedDictionary.Add throws if two deleted originals share a
        /// ColumnId.
        /// </summary>
        internal Signature(IEnumerable<Parameter> parameters, IEnumerable<SqlParameter> originalParameters)
        {
            m_parameters = new List<Parameter>(parameters);
            m_deletedParametersByColumnId = new SortedDictionary<int, Parameter>();

            foreach (SqlParameter parameter in originalParameters)
            {
                bool found = false;
                foreach (Parameter item in parameters)
                {
                    // New parameters without an OriginalParameter are additions and can never
                    // match an original.
                    if (item.OriginalParameter != null && item.OriginalParameter.Key == parameter.Key)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    DeletedParametersByColumnId.Add(parameter.ColumnId, new Parameter(parameter));
                }
            }
        }

        internal List<Parameter> Parameters { get { return m_parameters; } }
        internal SortedDictionary<int, Parameter> DeletedParametersByColumnId { get { return m_deletedParametersByColumnId; } }
        internal List<Warning> Warnings { get { return m_warnings; } }

        /// <summary>
        /// Lookup in the deleted set by column id; false for any column that survived or never
        /// existed.
        /// </summary>
        internal bool IsDeletedParameter(int columnId)
        {
            return DeletedParametersByColumnId.ContainsKey(columnId);
        }

        /// <summary>
        /// Builds the argument tokens of an execute call in the order of Parameters. The result
        /// flag is set by moved, renamed, direction-changed, added or type-changed parameters. The
        /// count and name comparison below only decides whether old comments get reprocessed.
        /// </summary>
        internal bool CreateExecuteParameters(ExecutedParameters oldParameters, bool isQualifiedFunction, NonterminalToken executeStatement, out SimpleArray<Token> tokens)
        {
            bool hasChanges = false;
            bool parametersChanged = false;

            // Reprocessing is triggered by a count difference or by a name at a different
            // position. For example, new [@a, @b] against old [@b, @a] gives
            // FindIndexParamByName(@a) = 1, which is not 0.
            if (Parameters.Count != oldParameters.Count)
            {
                parametersChanged = true;
            }
            else
            {
                //check if names changed
                for (int idx = 0; idx < Parameters.Count; idx++)
                {
                    if (oldParameters.FindIndexParamByName(Parameters[idx].Name) != idx)
                    {
                        parametersChanged = true;
                        break;
                    }
                }
            }

            if (parametersChanged)
            {
                oldParameters.ProcessParameterComments();
            }

            List<Token> result = new List<Token>();

            // hasComma starts true, so no comma is emitted before the first parameter. After each
            // parameter it records whether a separating comma is already in place for the next
            // one.
            bool hasComma = true;
            // Token of the most recently emitted parameter, used to insert a missing comma
            // directly after it instead of at the end of result.
            Token lastAddedParameterToken = null;
            StringBuilder typeChangedParametersSB = new StringBuilder();

            for (int newParametersIdx = 0; newParametersIdx < Parameters.Count; newParametersIdx++)
            {
                Parameter parameter = Parameters[newParametersIdx];

                // The call's arguments are not altered for a type change; the name is only
                // collected here.
                if (parameter.IsTypeChanged)
                {
                    if (typeChangedParametersSB.Length > 0)
                    {
                        typeChangedParametersSB.Append(", ");
                    }

                    typeChangedParametersSB.Append(parameter.Name);
                }

                List<Token> parameterResult = new List<Token>();

                if (parameter.OriginalParameter != null)
                {
                    // A surviving parameter at a new position counts as a change; for example
                    // OriginalIndex 2 now at slot 0.
                    if (parameter.OriginalIndex != newParametersIdx)
                    {
                        hasChanges = true;
                    }

                    int indexOnly;
                    ExecutedParameters.ParameterTokenItem subItem = oldParameters.GetParameterItemByIndexOrName(parameter.OriginalIndex, parameter.OriginalName, out indexOnly);

                    // When the call has no argument for this original, nothing is emitted and
                    // hasComma and lastAddedParameterToken stay as they were.
                    if (subItem == null)
                    {
                        continue;
                    }

                    // Works on a clone, so subItem's own token is left in place for the later
                    // lookups by index or name.
                    NonterminalToken newToken = subItem.ParameterToken.AsNonterminal.Clone() as NonterminalToken;

                    if (newToken != null)
                    {
                        // Only renames and direction changes touch an argument; type and default
                        // changes don't alter call syntax here.
                        if (parameter.IsRenamed || parameter.IsOutputChanged)
                        {
                            newToken = ChangeExecuteParameter(newToken, parameter);
                            hasChanges = true;
                        }

                        // Leading comments are kept, but any commas among them are dropped while a
                        // comma is already pending. The first comma kept there sets hasComma.
                        parameterResult.AddRange(ClearPreviousComma(subItem.PreviousComments, ref hasComma));

                        // If neither the previous parameter nor these comments supplied a comma,
                        // one is inserted right after the previous parameter's token, ahead of the
                        // trailing comments already appended for it.
                        if (!hasComma && lastAddedParameterToken != null)
                        {
                            int idx = result.IndexOf(lastAddedParameterToken);
                            if (idx >= 0)
                            {
                                result.Insert(idx + 1, GetCommaToken(null));
                            }
                        }

                        parameterResult.Add(newToken);

                        // Trailing comments keep at most one comma, and none at all for the last
                        // parameter. hasComma then tells the next iteration whether it still needs
                        // a separator.
                        parameterResult.AddRange(ClearPostComma(subItem.NextComments, out hasComma, newParametersIdx == Parameters.Count - 1));

                        lastAddedParameterToken = newToken;
                    }
                }
                else
                {
                    AddedParameter addedParameter = parameter as AddedParameter;

                    if (addedParameter != null)
                    {
                        // An added parameter is emitted as an argument passing DEFAULT and always
                        // counts as a change.
                        hasChanges = true;
                        if (!hasComma)
                        {
                            parameterResult.Add(GetCommaToken(null));
                        }

                        Token newParameter = CreateNewExecParameter(addedParameter, isQualifiedFunction);

                        parameterResult.Add(newParameter);

                        // The fresh token has no trailing comma, so the next parameter must supply
                        // or insert one.
                        hasComma = false;
                        lastAddedParameterToken = newParameter;
                    }
                }

                // One parameter's tokens are gathered separately first, so the comma insertion
                // above lands after the previous parameter and before these tokens.
                result.AddRange(parameterResult.ToArray());
            }

            if (typeChangedParametersSB.Length > 0)
            {
                string todo = string.Format(CultureInfo.InvariantCulture, Resources.TODOMODIFYEXECUTIONMANUALLY, typeChangedParametersSB);                
                ParsedTreeHelper.GenerateTodoAsComment(executeStatement.LeftmostTerminalNonComment, todo);
                m_warnings.Add(new Warning(todo, Warning.MessageSeverity.Medium));
                hasChanges = true;
            }

            tokens = new SimpleArray<Token>();
            tokens.Initialize(result.ToArray());

            return hasChanges;
        }

        internal bool CreateDeclareParameters(ExecutedParameters oldParameters, bool isQualifiedFunction, out SimpleArray<Token> tokens)
        {
            bool hasChanges = false;
            bool parametersChanged = false;

            if (Parameters.Count != oldParameters.Count)
            {
                parametersChanged = true;
            }
            else
            {
                //check if names changed
                for (int idx = 0; idx < Parameters.Count; idx++)
                {
                    if (oldParameters.FindIndexParamByName(Parameters[idx].Name) != idx)
                    {
                        parametersChanged = true;
                        break;
                    }
                }
            }

            if (parametersChanged)
            {
                oldParameters.ProcessParametersGarbage();
                oldParameters.ProcessParameterComments();
            }

            List<Token> result = new List<Token>();

            bool hasComma = true;
            Token lastAddedParameterToken = null;
            // Old item of the most recent surviving parameter, preferred as the layout pattern for
            // a following added parameter.
            ExecutedParameters.ParameterTokenItem lastAddedParameter = null;

            for (int newParametersIdx = 0; newParametersIdx < Parameters.Count; newParametersIdx++)
            {
                Parameter parameter = Parameters[newParametersIdx];

                List<Token> parameterResult = new List<Token>();

                if (parameter.OriginalParameter != null)
                {
                    if (parameter.OriginalIndex != newParametersIdx)
                    {
                        hasChanges = true;
                    }

                    int indexOnly;
                    ExecutedParameters.ParameterTokenItem subItem = oldParameters.GetParameterItemByIndexOrName(parameter.OriginalIndex, parameter.OriginalName, out indexOnly);

                    if (subItem == null)
                    {
                        continue;
                    }

                    NonterminalToken token = subItem.ParameterToken.AsNonterminal;

                    // A parameter item that isn't a nonterminal is skipped entirely, like a
                    // missing one.
                    if (token == null)
                    {
                        continue;
                    }

                    NonterminalToken newToken = token.Clone() as NonterminalToken;

                    if (newToken != null)
                    {
                        // IsChanged covers rename, type, default and direction, all handled by
                        // ChangeDeclareParameter.
                        if (parameter.IsChanged)
                        {
                            //rename, change type or default value
                            newToken = ChangeDeclareParameter(newToken, parameter, isQualifiedFunction);
                            hasChanges = true;
                        }

                        parameterResult.AddRange(ClearPreviousComma(subItem.PreviousComments, ref hasComma));                        

                        if (!hasComma && lastAddedParameterToken != null)
                        {
                            int idx = result.IndexOf(lastAddedParameterToken);
                            if (idx >= 0)
                            {
                                result.Insert(idx + 1, GetCommaToken(null));
                            }
                        }

                        // Example: new [@a, @new, @b] where @a's trailing comments read ", --
                        // note". At index 2 the nearest earlier non-added parameter is at 0, more
                        // than one slot back, and @a has a single-line comment after its comma, so
                        // @b gets a leading line break.
                        if (NeedNewLineBeforeParameter(Parameters, newParametersIdx, oldParameters, subItem.PreviousComments.Count > 0))
                        {
                            // The line break is prepended to the token's existing leading
                            // whitespace, which is otherwise preserved.
                            newToken.PrecedingGarbage.Initialize(string.Format(CultureInfo.InvariantCulture, "{0}{1}", Environment.NewLine, newToken.PrecedingGarbageText));
                        }

                        parameterResult.Add(newToken);

                        parameterResult.AddRange(ClearPostComma(subItem.NextComments, out hasComma, newParametersIdx == Parameters.Count - 1));

                        lastAddedParameterToken = newToken;
                        lastAddedParameter = subItem;
                    }
                }
                else
                {
                    AddedParameter addedParameter = parameter as AddedParameter;

                    if (addedParameter != null)
                    {
                        hasChanges = true;

                        if (!hasComma)
                        {
                            parameterResult.Add(GetCommaToken(null));
                        }

                        // Layout pattern is chosen in this order: the previous surviving
                        // parameter, else the next one in new order whose old item exists, else
                        // the first old parameter by position. With an empty old list the pattern
                        // stays null.
                        ExecutedParameters.ParameterTokenItem patternParameter = lastAddedParameter ?? GetNextParameterTokenItem(Parameters, newParametersIdx + 1, oldParameters);

                        if (patternParameter == null && oldParameters.Count > 0)
                        {
                            patternParameter = oldParameters.GetParameterByIndexOnly(0);
                        }

                        // The pattern controls both the leading whitespace of the new declaration
                        // and whether it writes AS.
                        Token newParameter = CreateNewDeclareParameter(addedParameter, isQualifiedFunction, GetAddedParameterGarbage(newParametersIdx, patternParameter), NeedAsKeyword(patternParameter));

                        parameterResult.Add(newParameter);

                        hasComma = false;
                        lastAddedParameterToken = newParameter;
                    }
                }

                result.AddRange(parameterResult.ToArray());
            }

            tokens = new SimpleArray<Token>();
            tokens.Initialize(result.ToArray());

            return hasChanges;
        }

        private static bool NeedAsKeyword(ExecutedParameters.ParameterTokenItem patternParameter)
        {
            return patternParameter == null || patternParameter.ParameterToken.AsNonterminal.FindToken(new int[] { (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.AS }, new int[] { (int)SelsaRenGrammarTableConstants.SqlSymbols.As_tag_opt }) != null;
        }

        /// <summary>
        /// Falls back to a single space when there is no pattern or no GarbageToAlign. A mandatory
        /// newline always uses TextWithNewLine. An optional one uses TextWithNewLine only when the
        /// previous slot is also an added parameter, and Text otherwise.
        /// </summary>
        private string GetAddedParameterGarbage(int index, ExecutedParameters.ParameterTokenItem patternParameter)
        {
            string preceding = " ";

            if (patternParameter != null && patternParameter.GarbageToAlign != null)
            {
                if (patternParameter.GarbageToAlign.IsNewLineOptional)
                {
                    if (IsSubsequentAddedParameter(Parameters, index))
                    {
                        preceding = patternParameter.GarbageToAlign.TextWithNewLine;
                    }
                    else
                    {
                        preceding = patternParameter.GarbageToAlign.Text;
                    }
                }
                else
                {
                    preceding = patternParameter.GarbageToAlign.TextWithNewLine;
                } 
            }

            return preceding;
        }

        /// <summary>
        /// True only when the slot just before index holds an AddedParameter; index 0 gives false.
        /// </summary>
        private static bool IsSubsequentAddedParameter(IList<Parameter> parameters, int index)
        {
            int prevIdx = index - 1;
            return prevIdx >= 0 && (parameters[prevIdx] is AddedParameter);
        }

        private static bool NeedNewLineBeforeParameter(IList<Parameter> parameters, int index, ExecutedParameters oldParameters, bool hasPreviousComments)
        {
            // A parameter with its own leading comments never gets the extra line break.
            if (hasPreviousComments)
            {
                return false;
            }

            int prevOldParameterIdx = -1;

            for (int i = index - 1; i >= 0; i--)
            {
                if (!(parameters[i] is AddedParameter))
                {
                    prevOldParameterIdx = i;
                    break;
                }
            }

            // There is no break when there is no earlier non-added parameter or when it sits
            // directly before this one, since nothing was added in between.
            if (prevOldParameterIdx == -1 || index - prevOldParameterIdx <= 1)
            {
                return false;
            }

            int indexOnly;
            ExecutedParameters.ParameterTokenItem item = oldParameters.GetParameterItemByIndexOrName(parameters[prevOldParameterIdx].OriginalIndex, parameters[prevOldParameterIdx].OriginalName, out indexOnly);
            return item != null && HasSinglelineCommentAfterComma(item);
        }

        /// <summary>
        /// Scans NextComments backwards and returns true when a COMMA lies to the left of a
        /// single-line comment. For example ", -- note" gives true, while "-- note ," gives false
        /// because the comma is seen before the comment.
        /// </summary>
        private static bool HasSinglelineCommentAfterComma(ExecutedParameters.ParameterTokenItem parameter)
        {
            bool hasSlc = false;

            for (int i = parameter.NextComments.Count - 1; i >= 0; i--)
            {
                TerminalToken token = parameter.NextComments[i];

                if (!hasSlc && token.IsComment && token.AsComment.IsSingleline)
                {
                    hasSlc = true;
                }
                else if (hasSlc && token.Symbol.Index == (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.COMMA)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first parameter from startIndex onward whose original is found among the old
        /// items, or null when none is.
        /// </summary>
        private static ExecutedParameters.ParameterTokenItem GetNextParameterTokenItem(IList<Parameter> parameters, int startIndex, ExecutedParameters oldParameters)
        {
            for (int i = startIndex; i < parameters.Count; i++)
            {
                Parameter prm = parameters[i];
                if (prm.OriginalParameter != null)
                {
                    int indexOnly;
                    ExecutedParameters.ParameterTokenItem item = oldParameters.GetParameterItemByIndexOrName(prm.OriginalIndex, prm.OriginalName, out indexOnly);

                    if (item != null)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        private static IEnumerable<Token> ClearPreviousComma(IEnumerable<TerminalToken> tokens, ref bool hasPreviousComma)
        {
            List<Token> result = new List<Token>();

            foreach (TerminalToken terminalToken in tokens)
            {
                if (!hasPreviousComma || terminalToken.Symbol.Index != (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.COMMA)
                {
                    result.Add(terminalToken);
                    if (terminalToken.Symbol.Index == (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.COMMA)
                    {
                        hasPreviousComma = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// hasComma starts as isLastParam, so the last parameter loses every comma in its trailing
        /// tokens while any other keeps only the first. The flag ends true if a comma was kept or
        /// the parameter is last.
        /// </summary>
        private static IEnumerable<Token> ClearPostComma(IEnumerable<TerminalToken> tokens, out bool hasComma, bool isLastParam)
        {
            List<Token> result = new List<Token>();

            hasComma = isLastParam;

            foreach (TerminalToken terminalToken in tokens)
            {
                if (!hasComma || terminalToken.Symbol.Index != (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.COMMA)
                {
                    result.Add(terminalToken);
                    if (terminalToken.Symbol.Index == (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.COMMA)
                    {
                        hasComma = true;
                    }
                }
            }

            return result;
        }

        private static Token CreateNewExecParameter(AddedParameter addedParameter, bool isQualifiedFunction)
        {
            Symbol symbol;

            SimpleArray<Token> tokens = new SimpleArray<Token>();

            if (isQualifiedFunction)
            {
                symbol = new Symbol(((int)SelsaRenGrammarTableConstants.SqlSymbols.Expression_parameter), "expression_parameter", SymbolType.Nonterminal);
            }
            else
            {
                symbol = new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.Execute_parameter, "execute_parameter", SymbolType.Nonterminal);
                tokens.Add(new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.Variable, "variable", SymbolType.Terminal), addedParameter.Name, new Location(), new GarbageContainer()));
                tokens.Add(new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.EQUAL, "=", SymbolType.Terminal), "=", new Location(), new GarbageContainer()));
            }

            tokens.Add(new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.DEFAULT, "DEFAULT", SymbolType.Terminal), "DEFAULT", new Location(), new GarbageContainer()));

            return new NonterminalToken(symbol, tokens, false);
        }

        private static Token CreateNewDeclareParameter(AddedParameter addedParameter, bool isQualifiedFunction, string addedParameterGarbage, bool needAsKeyword)
        {
            Symbol symbol;

            if (isQualifiedFunction)
            {
                symbol = new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.Function_parameter, "function_parameter", SymbolType.Nonterminal);
            }
            else
            {
                symbol = new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.Procedure_parameter, "procedure_parameter", SymbolType.Nonterminal);
            }

            SimpleArray<Token> tokens = new SimpleArray<Token>();
            GarbageContainer garbage = new GarbageContainer();
            garbage.Initialize(addedParameterGarbage);

            tokens.Add(new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.Variable, "variable", SymbolType.Terminal), addedParameter.Name, new Location(), garbage));

            // The as_tag_opt node is added even when it holds no AS keyword.
            NonterminalToken asTag = new NonterminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.As_tag_opt, "as_tag_opt", SymbolType.Nonterminal));

            garbage = new GarbageContainer();
            garbage.Initialize(" ");

            if (needAsKeyword)
            {
                asTag.Tokens.Add(new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.AS, "AS", SymbolType.Terminal), "AS", new Location(), garbage));
            }

            tokens.Add(asTag);

            tokens.Add(CreateSqlType(addedParameter));

            garbage = new GarbageContainer();
            garbage.Initialize(" ");

            tokens.Add(new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.EQUAL, "=", SymbolType.Terminal), "=", new Location(), garbage));
            tokens.Add(CreateDefaultExpression(addedParameter.DefaultValue, isQualifiedFunction ));

            if (addedParameter.IsOutput)
            {
                NonterminalToken out_accross_tag = CreateOutputTag();
                tokens.Add(out_accross_tag);
            }

            if (addedParameter.IsReadOnly)
            {
                garbage = new GarbageContainer();
                garbage.Initialize(" ");
                TerminalToken readonlyToken= new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.READONLY, "READONLY", SymbolType.Terminal), "READONLY", new Location(), garbage);
                tokens.Add(readonlyToken);
            }

            return new NonterminalToken(symbol, tokens, false);
        }

        /// <summary>
        /// Produces an out_or_output_tag node holding OUTPUT with one leading space, shared by
        /// added and changed declarations.
        /// </summary>
        private static NonterminalToken CreateOutputTag()
        {
            NonterminalToken newOutputTag = new NonterminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.Out_or_output_tag, "out_or_output_tag", SymbolType.Nonterminal));
            GarbageContainer garbage = new GarbageContainer();
            garbage.Initialize(" ");
            newOutputTag.Tokens.Add(new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.OUTPUT, "OUTPUT", SymbolType.Terminal), "OUTPUT", new Location(), garbage));
            return newOutputTag;
        }

        /// <summary>
        /// Returns a clone of the comma that follows originalParameterToken, skipping comments, to
        /// keep its layout. Otherwise, including for null, it returns a new "," token. Both calls
        /// in this class pass null.
        /// </summary>
        internal static Token GetCommaToken(NonterminalToken originalParameterToken)
        {
            Token commaToken = originalParameterToken == null ? null : originalParameterToken.NextNonComment();

            if (commaToken != null && commaToken.Symbol.Index == (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.COMMA)
            {
                return commaToken.Clone() as Token;
            }

            return new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.COMMA, "COMMA", SymbolType.Terminal), ",", new Location(), new GarbageContainer());
        }

        /// <summary>
        /// Copies child tokens while dropping OUT or OUTPUT when the parameter is no longer output
        /// and replacing the variable's text with the new name. Every other child is kept as is.
        /// </summary>
        private static NonterminalToken ChangeExecuteParameter(NonterminalToken parameterToken, Parameter parameter)
        {
            SimpleArray<Token> tokens = new SimpleArray<Token>(parameterToken.Tokens.Length);

            for (int idx = 0; idx < parameterToken.Tokens.Length; idx++)
            {
                Token token = parameterToken.Tokens[idx];

                switch (token.Symbol.Index)
                {
                    case (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.OUT:
                    case (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.OUTPUT:
                        {
                            if (parameter.IsOutput)
                            {
                                tokens.Add(token);
                            }

                            break;
                        }
                    case (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.Variable:
                        {
                            // The new terminal reuses the symbol, location and leading garbage but
                            // gets a fresh trailing container.
                            tokens.Add(new TerminalToken(token.Symbol, parameter.Name, token.Location, token.PrecedingGarbage, new GarbageContainer()));
                            break;
                        }
                    default:
                        {
                            tokens.Add(token);
                            break;
                        }
                }
            }

            return new NonterminalToken(parameterToken.Symbol, tokens, false);
        }

        private static NonterminalToken ChangeDeclareParameter(NonterminalToken parameterToken, Parameter parameter, bool isFunctionParameter)
        {
            bool hasDefaultValue = false;
            bool hasOutput = false;
            bool hasReadOnly = false;

            SimpleArray<Token> tokens = new SimpleArray<Token>(parameterToken.Tokens.Length);

            for (int idx = 0; idx < parameterToken.Tokens.Length; idx++)
            {
                Token token = parameterToken.Tokens[idx];

                switch (token.Symbol.Index)
                {
                    case (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.Variable:
                        {
                            if (parameter.IsRenamed)
                            {
                                tokens.Add(new TerminalToken(token.Symbol, parameter.Name, token.Location, token.PrecedingGarbage, new GarbageContainer()));
                            }
                            else
                            {
                                tokens.Add(token);
                            }
                            break;
                        }
                    // The type is matched as a whole sql_type child and replaced by a fresh chain
                    // from CreateSqlType when the type changed.
                    case (int)SelsaRenGrammarTableConstants.SqlSymbols.Sql_type:
                        {
                            if (parameter.IsTypeChanged)
                            {
                                tokens.Add(CreateSqlType(parameter));
                            }
                            else
                            {
                                tokens.Add(token);
                            }
                        }
                        break;
                    // Only the value child is swapped when the default changed. An existing "="
                    // falls to the default branch and is kept, so no second "=" is added.
                    case (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.DEFAULT:
                    case DefaultValueSymbolIndex:
                    case (int)SelsaRenGrammarTableConstants.SqlSymbols.Object_name:
                    case (int)SelsaRenGrammarTableConstants.SqlSymbols.Procedure_parameter_default_value:
                        {
                            if (parameter.IsDefaultValueChanged)
                            {
                                tokens.Add(CreateDefaultExpression(parameter.DefaultValue, isFunctionParameter));
                                hasDefaultValue = true;
                            }
                            else
                            {
                                tokens.Add(token);
                            }
                            break;
                        }
                    case DroppedDeclareSymbolIndex:
                        {
                            break;
                        }
                    // Before READONLY, a pending default and a newly set OUTPUT are inserted.
                    // READONLY itself is kept only for table-type parameters.
                    case (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.READONLY:
                        {
                            hasReadOnly = true;

                            if (parameter.IsDefaultValueChanged && !hasDefaultValue)
                            {
                                AddDefaultValue(parameter, tokens, isFunctionParameter);
                                hasDefaultValue = true;
                            }

                            // hasOutput is set here so the tail doesn't append OUTPUT a second
                            // time.
                            if (parameter.IsOutput && parameter.IsOutputChanged)
                            {
                                tokens.Add(CreateOutputTag());
                                hasOutput = true;
                            }

                            if (parameter.DataType == Parameter.ParameterDataType.TableType)
                            {
                                tokens.Add(token);
                            }

                            break;
                        }
                    case (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.OUT:
                    case (int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.OUTPUT:
                    // An existing output tag is kept only while the parameter is still output.
                    // hasOutput is set either way, so the tail won't add another.
                    case (int)SelsaRenGrammarTableConstants.SqlSymbols.Out_or_output_tag:
                        {
                            hasOutput = true;

                            if (parameter.IsDefaultValueChanged && !hasDefaultValue)
                            {
                                AddDefaultValue(parameter, tokens, isFunctionParameter);
                                hasDefaultValue = true;
                            }

                            if (parameter.IsOutput)
                            {
                                tokens.Add(token);
                            }
                            break;
                        }
                    default:
                        {
                            tokens.Add(token);
                            break;
                        }
                }
            }

            // No OUTPUT or READONLY triggered an earlier insertion, so the default goes at the
            // end; for example "@p int" with new default 0 becomes "@p int = 0".
            if (parameter.IsDefaultValueChanged && !hasDefaultValue)
            {
                AddDefaultValue(parameter, tokens, isFunctionParameter);
            }

            if (!hasOutput && parameter.IsOutput)
            {
                tokens.Add(CreateOutputTag());
            }

            // READONLY is appended with a single-space container when the parameter is read-only
            // but the old declaration had no such token.
            if (!hasReadOnly && parameter.IsReadOnly)
            {
                tokens.Add(new TerminalToken(new Symbol(((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.READONLY), "READONLY", SymbolType.Terminal), "READONLY", new Location(), new GarbageContainer(" ")));
            }

            return new NonterminalToken(parameterToken.Symbol, tokens, false);
        }

        /// <summary>
        /// Appends "=" with one leading space, followed by the default expression.
        /// </summary>
        private static void AddDefaultValue(Parameter parameter, SimpleArray<Token> tokens, bool isFunctionParameter)
        {
            GarbageContainer garbage = new GarbageContainer();
            garbage.Initialize(" ");

            tokens.Add(new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.EQUAL, "=", SymbolType.Terminal), "=", new Location(), garbage));
            tokens.Add(CreateDefaultExpression(parameter.DefaultValue, isFunctionParameter));
        }

        /// <summary>
        /// Puts the default text into a terminal with the DEFAULT symbol and a leading space.
        /// Functions take that terminal bare, while procedures get it wrapped in
        /// procedure_parameter_default_value, the symbol ChangeDeclareParameter matches.
        /// </summary>
        private static Token CreateDefaultExpression(string text, bool isFunctionExpression)
        {
            GarbageContainer garbage = new GarbageContainer();
            garbage.Initialize(" ");

            TerminalToken terminal = new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.DEFAULT, "DEFAULT", SymbolType.Terminal), text, new Location(), garbage);

            if (isFunctionExpression)
            {
                return terminal;
            }

            Symbol nonterminal = new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.Procedure_parameter_default_value, "procedure_parameter_default_value", SymbolType.Nonterminal);
            SimpleArray<Token> tokens = new SimpleArray<Token>();

            tokens.Add(terminal);

            return new NonterminalToken(nonterminal, tokens, false);
        }

        /// <summary>
        /// Builds the type as an identifier holding ParameterType and hands it to WrapToken with
        /// the nonterminals object_name_base, object_name, sql_type_name and sql_type, in that
        /// order. The sql_type node is what ChangeDeclareParameter looks for.
        /// </summary>
        private static Token CreateSqlType(Parameter parameter)
        {
            GarbageContainer container = new GarbageContainer();
            container.Initialize(" ");

            TerminalToken terminal = new TerminalToken(new Symbol((int)SelsaRenGrammarTableConstants.SqlTerminalSymbols.IDENTIFIER, "identifier", SymbolType.Terminal), parameter.ParameterType, new Location(), container);
            List<Symbol> symbols = new List<Symbol>();

            symbols.Add(new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.Object_name_base, "object_name_base", SymbolType.Nonterminal));
            symbols.Add(new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.Object_name, "object_name", SymbolType.Nonterminal));
            symbols.Add(new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.Sql_type_name, "sql_type_name", SymbolType.Nonterminal));
            symbols.Add(new Symbol((int)SelsaRenGrammarTableConstants.SqlSymbols.Sql_type, "sql_type", SymbolType.Nonterminal));

            return ParsedTreeHelper.WrapToken(terminal, symbols);
        }
    }
}
