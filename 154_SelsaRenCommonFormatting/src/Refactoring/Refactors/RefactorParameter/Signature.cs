using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    /// <summary>
    /// Holds the edited parameter list of one routine together with the originals that no longer
    /// appear in it.
    /// </summary>
    internal class Signature
    {
        /// <summary>
        /// Filled only by CreateExecuteParameters, one entry per call in which at least one
        /// parameter changed type.
        /// </summary>
        internal List<Warning> Warnings { get; } = new List<Warning>();

        /// <summary>
        /// An original counts as deleted when no new parameter's OriginalParameter has the same
        /// Key; added parameters have no OriginalParameter and so never match. For example,
        /// originals with keys A, B and C against new parameters mapped to A and C record only B.
        /// </summary>
        internal Signature(IEnumerable<Parameter> parameters, IEnumerable<SqlParameter> originalParameters)
        {
            this.Parameters = new List<Parameter>(parameters);

            this.DeletedParametersByColumnId = new SortedDictionary<int, Parameter>();
            foreach (var o in originalParameters)
            {
                bool exist = false;

                foreach (var p in parameters)
                {
                    if (p.OriginalParameter != null &&
                        p.OriginalParameter.Key == o.Key)
                    {
                        exist = true;
                        break;
                    }
                }

                if (!exist)
                {
                    // SortedDictionary.Add throws if two deleted originals share a ColumnId.
                    this.DeletedParametersByColumnId.Add(o.ColumnId, new Parameter(o));
                }
            }
        }

        /// <summary>
        /// Sorted by ColumnId, so enumeration yields deleted parameters in column order.
        /// </summary>
        internal SortedDictionary<int, Parameter> DeletedParametersByColumnId { get; }

        internal List<Parameter> Parameters { get; }

        /// <summary>
        /// Returns true when a kept parameter moved, a kept parameter was rewritten, or a parameter
        /// was added; a parameter dropped from the end with the rest untouched leaves it false.
        /// Kept parameters whose old token cannot be found, and parameters that are neither kept
        /// nor AddedParameter, are left out of the tokens.
        /// </summary>
        internal bool CreateDeclareParameters(
            ExecutedParameters oldParameters,
            bool isQualifiedFunction,
            out SimpleArray<Token> tokens)
        {
            var signatureChanged = false;
            var hasChanges = false;

            // Any difference in count, or any name whose old position (as FindIndexParamByName
            // gives it) differs from its new index, counts as a change. Old [@a, @b] against new
            // [@b, @a] is a change because @b was at 1 and is now at 0.
            if (this.Parameters.Count != oldParameters.Count)
            {
                hasChanges = true;
            }
            else
            {
                for (var i = 0; i < this.Parameters.Count; i++)
                {
                    if (oldParameters.FindIndexParamByName(this.Parameters[i].Name) != i)
                    {
                        hasChanges = true;
                        break;
                    }
                }
            }
            // The old parameters' garbage and comments are reworked only when the order or count
            // changed, before any of their items are read below.
            if (hasChanges)
            {
                oldParameters.ProcessParametersGarbage();
                oldParameters.ProcessParameterComments();
            }

            var result = new List<Token>();

            // Despite its name, true means no comma is owed before the next parameter: at the
            // start, and after ClearPostComma kept a comma or handled the last parameter. False
            // means the previous parameter still needs a comma after it.
            var isPreviousParameterMissing = true;
            Token previousParameterToken = null;
            ExecutedParameters.ParameterTokenItem previousParameter = null;

            for (var i = 0; i < this.Parameters.Count; i++)
            {
                var parameter = this.Parameters[i];
                var items = new List<Token>();
                if (parameter.OriginalParameter != null)
                {
                    if (parameter.OriginalIndex != i)
                    {
                        signatureChanged = true;
                    }

                    // A kept parameter is looked up by its old index first and by its old name as
                    // the alternative, so the old token is found even after reordering.
                    var item = oldParameters.GetParameterItemByIndexOrName(parameter.OriginalIndex, parameter.OriginalName, out var _);
                    var nonterminalToken = item?.ParameterToken.AsNonterminal;
                    if (nonterminalToken == null)
                    {
                        // Skipping leaves the comma flag and the previous token as they were, so
                        // the next parameter is joined to the last one actually emitted.
                        continue;
                    }

                    if (nonterminalToken.Clone() is NonterminalToken clone)
                    {
                        if (parameter.IsChanged)
                        {
                            clone = ChangeDeclareParameter(clone, parameter, isQualifiedFunction);
                            signatureChanged = true;
                        }

                        // With the flag false, the first comma among the comments before this
                        // parameter is kept and it sets the flag; with the flag true, every comma
                        // there is dropped.
                        items.AddRange(ClearPreviousComma(item.PreviousComments, ref isPreviousParameterMissing));

                        // No comma was found either after the previous parameter or before this
                        // one, so one is inserted straight after the previous parameter token,
                        // ahead of its trailing comments already in the result.
                        if (!isPreviousParameterMissing && previousParameterToken != null)
                        {
                            var comma = result.IndexOf(previousParameterToken);
                            if (comma >= 0)
                            {
                                result.Insert(comma + 1, GetCommaToken(null));
                            }
                        }

                        // Skipped when the parameter brings its own leading comments; otherwise
                        // the newline is prefixed to the clone's existing leading whitespace
                        // rather than replacing it.
                        if (NeedNewLineBeforeParameter(this.Parameters,
                            i, oldParameters, item.PreviousComments.Count > 0))
                        {
                            clone.PrecedingGarbage.Initialize(
                                $"{Environment.NewLine}{clone.PrecedingGarbageText}");
                        }

                        items.Add(clone);

                        // For the last parameter every trailing comma is stripped; for the others
                        // only the first is kept, and the flag reports whether one remains.
                        items.AddRange(ClearPostComma(item.NextComments, out isPreviousParameterMissing,
                            i == this.Parameters.Count - 1));

                        previousParameterToken = clone;
                        previousParameter = item;
                    }
                }
                else
                {
                    // An added parameter always changes the signature and takes a new comma only
                    // when the previous parameter lacks one.
                    if (parameter is AddedParameter addedParameter)
                    {
                        signatureChanged = true;
                        if (!isPreviousParameterMissing)
                        {
                            items.Add(GetCommaToken(null));
                        }

                        // The layout template is the last kept old parameter, else the next kept
                        // one after this position, else the first old parameter; it stays null
                        // only when the routine had no parameters.
                        var oldParameter = previousParameter ??
                            GetNextParameterTokenItem(this.Parameters, i + 1, oldParameters);
                        
                        if (oldParameter == null && oldParameters.Count > 0)
                        {
                            oldParameter = oldParameters.GetParameterByIndexOnly(0);
                        }
                        var added = CreateNewDeclareParameter(
                            addedParameter,
                            isQualifiedFunction,
                            GetAddedParameterGarbage(i, oldParameter),
                            NeedAsKeyword(oldParameter));
                        
                        items.Add(added);
                        // A freshly built parameter has no trailing comma, so the next parameter
                        // must supply one.
                        isPreviousParameterMissing = false;
                        previousParameterToken = added;
                    }
                }
                result.AddRange(items.ToArray());
            }

            tokens = new SimpleArray<Token>();
            tokens.Initialize(result.ToArray());

            return signatureChanged;
        }

        /// <summary>
        /// Works like CreateDeclareParameters but on the argument list of a call; it leaves the old
        /// parameters' garbage alone and only reprocesses comments when order or count changed. A
        /// type change cannot be applied to a call's arguments, so it is reported instead.
        /// </summary>
        internal bool CreateExecuteParameters(
            ExecutedParameters oldParameters,
            bool isQualifiedFunction,
            NonterminalToken executeStatement,
            out SimpleArray<Token> tokens)
        {
            var signatureChanged = false;
            var hasChanges = false;

            if (this.Parameters.Count != oldParameters.Count)
            {
                hasChanges = true;
            }
            else
            {
                for (var i = 0; i < this.Parameters.Count; ++i)
                {
                    if (oldParameters.FindIndexParamByName(this.Parameters[i].Name) != i)
                    {
                        hasChanges = true;
                        break;
                    }
                }
            }

            if (hasChanges)
            {
                oldParameters.ProcessParameterComments();
            }

            var result = new List<Token>();

            var isPreviousParameterMissing = true;
            Token previousParameterToken = null;

            var paramsChanged = new StringBuilder();

            for (var i = 0; i < this.Parameters.Count; ++i)
            {
                var parameter = this.Parameters[i];

                // Collects the names of type-changed parameters, comma separated: changes on @a
                // and @c give "@a, @c".
                if (parameter.IsTypeChanged)
                {
                    if (paramsChanged.Length > 0)
                    {
                        paramsChanged.Append(", ");
                    }
                    paramsChanged.Append(parameter.Name);
                }

                var items = new List<Token>();
                if (parameter.OriginalParameter != null)
                {
                    if (parameter.OriginalIndex != i)
                    {
                        signatureChanged = true;
                    }

                    var item = oldParameters.GetParameterItemByIndexOrName(parameter.OriginalIndex, parameter.OriginalName, out var _);
                    if (item == null)
                    {
                        continue;
                    }

                    if (item.ParameterToken.AsNonterminal.Clone() is NonterminalToken clone)
                    {
                        // A call's argument changes only for a rename or a change in OUTPUT; type
                        // and default changes leave the cloned argument as it was.
                        if (parameter.IsRenamed || parameter.IsOutputChanged)
                        {
                            clone = ChangeExecuteParameter(clone, parameter);
                            signatureChanged = true;
                        }

                        items.AddRange(ClearPreviousComma(item.PreviousComments, ref isPreviousParameterMissing));
                        if (!isPreviousParameterMissing && previousParameterToken != null)
                        {
                            var comma = result.IndexOf(previousParameterToken);
                            if (comma >= 0)
                            {
                                result.Insert(comma + 1, GetCommaToken(null));
                            }
                        }

                        items.Add(clone);
                        
                        items.AddRange(ClearPostComma(item.NextComments, out isPreviousParameterMissing,
                            i == this.Parameters.Count - 1));

                        previousParameterToken = clone;
                    }
                }
                else
                {
                    if (parameter is AddedParameter addedParameter)
                    {
                        signatureChanged = true;
                        if (!isPreviousParameterMissing)
                        {
                            items.Add(GetCommaToken(null));
                        }
                        // The new argument passes DEFAULT, so the call relies on the added
                        // parameter's default value.
                        var added = CreateNewExecParameter(addedParameter, isQualifiedFunction);

                        items.Add(added);
                        isPreviousParameterMissing = false;
                        previousParameterToken = added;
                    }
                }
                result.AddRange(items.ToArray());
            }

            if (paramsChanged.Length > 0)
            {
                string warningText = string.Format(
                    CultureInfo.InvariantCulture,
                    Resource.TODOMODIFYEXECUTIONMANUALLY,
                    paramsChanged);
                ParsedTreeHelper.GenerateTodoAsComment(executeStatement.LeftmostTerminalNonComment, warningText);

                Warnings.Add(
                    new Warning(
                        warningText,
                        Warning.MessageSeverity.Medium));

                signatureChanged = true;
            }

            tokens = new SimpleArray<Token>();
            tokens.Initialize(result.ToArray());

            return signatureChanged;
        }

        /// <summary>
        /// Reuses the comma that follows the given parameter token when there is one, keeping its
        /// whitespace; otherwise builds a bare comma. Every call in this class passes null, so it
        /// always builds a new one.
        /// </summary>
        internal static Token GetCommaToken(NonterminalToken originalParameterToken)
        {
            var originalComma = originalParameterToken?.NextNonComment();
            if (originalComma != null && originalComma.Symbol.Index == (int)SymbolValue.comma)
            {
                 return originalComma.Clone() as Token;
            }

            return new TerminalToken(
                new Symbol((int)SymbolValue.comma, "COMMA", SymbolType.Terminal),
                ",", new Location(), new GarbageContainer());
        }

        internal bool IsDeletedParameter(int columnId)
        {
            return this.DeletedParametersByColumnId.ContainsKey(columnId);
        }

        /// <summary>
        /// Appends "=" with one leading space, then the default expression, to the end of the given
        /// token list.
        /// </summary>
        private static void AddDefaultValue(
            Parameter parameter,
            SimpleArray<Token> tokens,
            bool isFunctionParameter)
        {
            var garbageContainer = new GarbageContainer();
            garbageContainer.Initialize(" ");
            tokens.Add(new TerminalToken(new Symbol((int)SymbolValue.equals, "=", SymbolType.Terminal),
                "=", new Location(), garbageContainer));
            tokens.Add(CreateDefaultExpression(parameter.DefaultValue, isFunctionParameter));
        }

        /// <summary>
        /// Copies the parameter's child tokens, swapping out name, type and default where they
        /// changed. IN tokens are always dropped. Any default, OUTPUT or READONLY still missing
        /// after the copy is appended in that order: default, then OUTPUT, then READONLY.
        /// </summary>
        private static NonterminalToken ChangeDeclareParameter(
            NonterminalToken parameterToken,
            Parameter parameter,
            bool isFunctionParameter)
        {
            var defaultValueFound = false;
            var declared = false;
            var readOnlyFound = false;
            var tokens = new SimpleArray<Token>(parameterToken.Tokens.Length);
            for (var i = 0; i < parameterToken.Tokens.Length; i++)
            {
                var token = parameterToken.Tokens[i];
                switch (token.Symbol.Index)
                {
                    // The renamed variable keeps the old location and leading whitespace; its text
                    // becomes the new name.
                    case (int)SymbolValue.variable:
                        if (parameter.IsRenamed)
                        {
                            tokens.Add(new TerminalToken(
                                token.Symbol,
                                parameter.Name,
                                token.Location, token.PrecedingGarbage, new GarbageContainer()));
                        }
                        else
                        {
                            tokens.Add(token);
                        }
                        break;
                    case (int)SymbolValue.sql_type:
                        if (parameter.IsTypeChanged)
                        {
                            tokens.Add(CreateSqlType(parameter));
                        }
                        else
                        {
                            tokens.Add(token);
                        }
                        break;
                    // Each token of these kinds is replaced by the new default expression; the "="
                    // before it is copied by the default branch and stays in place.
                    case (int)SymbolValue.default_keyword:
                    case (int)SymbolValue.procedure_parameter_default_value:
                    case (int)SymbolValue.constraint:
                    case (int)SymbolValue.object_name:
                        if (parameter.IsDefaultValueChanged)
                        {
                            tokens.Add(CreateDefaultExpression(parameter.DefaultValue, isFunctionParameter));
                            defaultValueFound = true;
                        }
                        else
                        {
                            tokens.Add(token);
                        }
                        break;
                    case (int)SymbolValue.IN:
                        break;
                    // A default or OUTPUT that must now be added goes before READONLY, not after
                    // it.
                    case (int)SymbolValue.READONLY:
                        readOnlyFound = true;
                        if (parameter.IsDefaultValueChanged && !defaultValueFound)
                        {
                            AddDefaultValue(parameter, tokens, isFunctionParameter);
                            defaultValueFound = true;
                        }
                        if (parameter.IsOutput && parameter.IsOutputChanged)
                        {
                            tokens.Add(CreateOutputTag());
                            declared = true;
                        }
                        // READONLY is copied only for table-type parameters; for any other type it
                        // is dropped.
                        if (parameter.DataType == Parameter.ParameterDataType.TableType)
                        {
                            tokens.Add(token);
                        }
                        break;
                    // Any existing OUTPUT/OUT marks the parameter as declared so no second tag is
                    // appended; the token itself is kept only while the parameter is still an
                    // output parameter.
                    case (int)SymbolValue.OUTPUT:
                    case (int) SymbolValue.OUT:
                    case (int)SymbolValue.out_or_output_tag:
                        declared = true;
                        if (parameter.IsDefaultValueChanged && !defaultValueFound)
                        {
                            AddDefaultValue(parameter, tokens, isFunctionParameter);
                            defaultValueFound = true;
                        }
                        if (parameter.IsOutput)
                        {
                            tokens.Add(token);
                        }
                        break;
                    default:
                        tokens.Add(token);
                        break;
                }
            }

            // The old declaration had no default token and no OUTPUT or READONLY to place it in
            // front of, so the default goes at the end.
            if (parameter.IsDefaultValueChanged && !defaultValueFound)
            {
                AddDefaultValue(parameter, tokens, isFunctionParameter);
            }

            if (!declared && parameter.IsOutput)
            {
                tokens.Add(CreateOutputTag());
            }

            if (!readOnlyFound && parameter.IsReadOnly)
            {
                tokens.Add(new TerminalToken(
                    new Symbol((int)SymbolValue.READONLY, "READONLY", SymbolType.Terminal),
                    "READONLY", 
                    new Location(),
                    new GarbageContainer(" ")));
            }

            return new NonterminalToken(parameterToken.Symbol, tokens, false);
        }

        /// <summary>
        /// OUTPUT and OUT are kept only while the parameter is still an output; the variable token
        /// is always rewritten with the parameter's current name.
        /// </summary>
        private static NonterminalToken ChangeExecuteParameter(
            NonterminalToken parameterToken,
            Parameter parameter)
        {
            var tokens = new SimpleArray<Token>(parameterToken.Tokens.Length);
            for (var i = 0; i < parameterToken.Tokens.Length; i++)
            {
                var token = parameterToken.Tokens[i];
                switch (token.Symbol.Index)
                {
                    case (int)SymbolValue.OUTPUT:
                    case (int) SymbolValue.OUT:
                        if (parameter.IsOutput)
                        {
                            tokens.Add(token);
                        }
                        break;
                    case (int)SymbolValue.variable:
                        tokens.Add(new TerminalToken(
                            token.Symbol,
                            parameter.Name,
                            token.Location, token.PrecedingGarbage, new GarbageContainer()));
                        break;
                    default:
                        tokens.Add(token);
                        break;
                }
            }
            return new NonterminalToken(parameterToken.Symbol, tokens, false);
        }

        /// <summary>
        /// Keeps at most one comma, the first, and only when this is not the last parameter; every
        /// other token is kept. For [comment, ",", comment, ","] on a middle parameter it returns
        /// [comment, ",", comment] with hasComma true; on the last parameter it drops both commas.
        /// </summary>
        private static IEnumerable<Token> ClearPostComma(
            IEnumerable<TerminalToken> tokens,
            out bool hasComma, bool isLastParam)
        {
            var itemsWithoutComma = new List<Token>();
            hasComma = isLastParam;
            foreach (var item in tokens)
            {
                if (!hasComma || item.Symbol.Index != (int)SymbolValue.comma)
                {
                    itemsWithoutComma.Add(item);
                    if (item.Symbol.Index == (int)SymbolValue.comma)
                    {
                        hasComma = true;
                    }
                }
            }

            return itemsWithoutComma;
        }

        /// <summary>
        /// Same filtering for the comments before a parameter, seeded with the caller's flag: if a
        /// comma is already owed-for, all commas are dropped, else the first one is kept and the
        /// flag is set.
        /// </summary>
        private static IEnumerable<Token> ClearPreviousComma(
            IEnumerable<TerminalToken> tokens,
            ref bool hasPreviousComma)
        {
            var itemsWithoutComma = new List<Token>();
            foreach (var item in tokens)
            {
                if (!hasPreviousComma || item.Symbol.Index != (int)SymbolValue.comma)
                {
                    itemsWithoutComma.Add(item);
                    if (item.Symbol.Index == (int)SymbolValue.comma)
                    {
                        hasPreviousComma = true;
                    }
                }
            }

            return itemsWithoutComma;
        }

        /// <summary>
        /// The token has the default_keyword symbol but carries the default value's own text.
        /// Functions use the bare terminal; procedures get it wrapped in a
        /// procedure_parameter_default_value node.
        /// </summary>
        private static Token CreateDefaultExpression(string text, bool isFunctionExpression)
        {
            var garbageContainer = new GarbageContainer();
            garbageContainer.Initialize(" ");

            var terminalToken = new TerminalToken(
                new Symbol((int)SymbolValue.default_keyword, "DEFAULT", SymbolType.Terminal),
                text,
                new Location(),
                garbageContainer);

            if (isFunctionExpression)
            {
                return terminalToken;
            }

            var symbol = new Symbol(
                (int)SymbolValue.procedure_parameter_default_value,
                "procedure_parameter_default_value", SymbolType.Nonterminal);

            var tokens = new SimpleArray<Token>();
            tokens.Add(terminalToken);

            return new NonterminalToken(
                symbol,
                tokens,
                false);
        }

        /// <summary>
        /// Produces name, an as_tag_opt node (holding AS only when needAsKeyword), type, " =" and
        /// default, then OUTPUT and READONLY when set. The as_tag_opt node is added even when
        /// empty. Only the name takes the supplied alignment whitespace; the other parts get one
        /// space.
        /// </summary>
        private static Token CreateNewDeclareParameter(
            AddedParameter addedParameter,
            bool isQualifiedFunction,
            string addedParameterGarbage,
            bool needAsKeyword)
        {
            var symbol = isQualifiedFunction
                ? new Symbol((int) SymbolValue.function_parameter, "function_parameter", SymbolType.Nonterminal)
                : new Symbol((int) SymbolValue.procedure_parameter, "procedure_parameter", SymbolType.Nonterminal);

            var tokens = new SimpleArray<Token>();
            var garbageContainer = new GarbageContainer();
            garbageContainer.Initialize(addedParameterGarbage);

            tokens.Add(new TerminalToken(
                new Symbol((int) SymbolValue.variable, "variable", SymbolType.Terminal), addedParameter.Name,
                new Location(), garbageContainer));
            var asToken = new NonterminalToken(
                new Symbol((int) SymbolValue.as_tag_opt, "as_tag_opt", SymbolType.Nonterminal));
            garbageContainer = new GarbageContainer();
            garbageContainer.Initialize(" ");
            if (needAsKeyword)
            {
                asToken.Tokens.Add(new TerminalToken(
                    new Symbol((int) SymbolValue.as_keyword, "AS", SymbolType.Terminal),
                    "AS",
                    new Location(), garbageContainer));
            }
            tokens.Add(asToken);

            tokens.Add(CreateSqlType(addedParameter));

            garbageContainer = new GarbageContainer();
            garbageContainer.Initialize(" ");
            tokens.Add(new TerminalToken(new Symbol((int) SymbolValue.equals, "=", SymbolType.Terminal),
                "=",
                new Location(), garbageContainer));
            tokens.Add(CreateDefaultExpression(addedParameter.DefaultValue, isQualifiedFunction));

            if (addedParameter.IsOutput)
            {
                var outputTag = CreateOutputTag();
                tokens.Add(outputTag);
            }

            if (addedParameter.IsReadOnly)
            {
                garbageContainer = new GarbageContainer();
                garbageContainer.Initialize(" ");

                var readonlyTagToken = new TerminalToken(
                    new Symbol((int) SymbolValue.READONLY, "READONLY", SymbolType.Terminal),
                    "READONLY",
                    new Location(), garbageContainer);
                tokens.Add(readonlyTagToken);
            }

            var node = new NonterminalToken(symbol, tokens, false);

            return node;
        }

        /// <summary>
        /// For a function it yields an expression_parameter holding just DEFAULT; for a procedure
        /// it yields an execute_parameter holding name, "=" and DEFAULT. None of these tokens is
        /// given whitespace.
        /// </summary>
        private static Token CreateNewExecParameter(
            AddedParameter addedParameter,
            bool isQualifiedFunction)
        {
            Symbol symbol;
            var tokens = new SimpleArray<Token>();
            if (isQualifiedFunction)
            {
                symbol = new Symbol(
                    (int) SymbolValue.expression_parameter,
                    "expression_parameter", SymbolType.Nonterminal);
            }
            else
            {
                symbol = new Symbol(
                    (int) SymbolValue.execute_parameter,
                    "execute_parameter", SymbolType.Nonterminal);

                tokens.Add(
                    new TerminalToken(
                        new Symbol((int) SymbolValue.variable, "variable", SymbolType.Terminal),
                        addedParameter.Name,
                        new Location(), new GarbageContainer()));

                tokens.Add(new TerminalToken(
                    new Symbol((int) SymbolValue.equals, "=", SymbolType.Terminal),
                    "=", new Location(), new GarbageContainer()));
            }

            tokens.Add(new TerminalToken(
                new Symbol((int) SymbolValue.default_keyword, "DEFAULT", SymbolType.Terminal),
                "DEFAULT", new Location(), new GarbageContainer()));

            return new NonterminalToken(symbol, tokens, false);
        }

        /// <summary>
        /// Builds the OUTPUT keyword with one leading space inside an out_or_output_tag node, the
        /// same node kind ChangeDeclareParameter treats as an existing OUTPUT.
        /// </summary>
        private static NonterminalToken CreateOutputTag()
        {
            var tag = new NonterminalToken(
                new Symbol((int) SymbolValue.out_or_output_tag, "out_or_output_tag",
                    SymbolType.Nonterminal));
            var garbageContainer = new GarbageContainer();
            garbageContainer.Initialize(" ");

            tag.Tokens.Add(new TerminalToken(
                new Symbol((int) SymbolValue.OUTPUT, "OUTPUT", SymbolType.Terminal),
                "OUTPUT",
                new Location(), garbageContainer));
            return tag;
        }

        /// <summary>
        /// Puts the type text into one identifier token with a leading space and wraps it through
        /// the listed symbols, object_name_base up to sql_type.
        /// </summary>
        private static Token CreateSqlType(Parameter parameter)
        {
            var garbageContainer = new GarbageContainer();
            garbageContainer.Initialize(" ");
            var parameterType = new TerminalToken(
                new Symbol((int) SymbolValue.identifier, "identifier", SymbolType.Terminal),
                parameter.ParameterType, new Location(), garbageContainer);

            var symbols = new List<Symbol>();
            symbols.Add(new Symbol((int) SymbolValue.object_name_base, "object_name_base", SymbolType.Nonterminal));
            symbols.Add(new Symbol((int) SymbolValue.object_name, "object_name", SymbolType.Nonterminal));
            symbols.Add(new Symbol((int) SymbolValue.sql_type_name, "sql_type_name", SymbolType.Nonterminal));
            symbols.Add(new Symbol((int) SymbolValue.sql_type, "sql_type", SymbolType.Nonterminal));
            return ParsedTreeHelper.WrapToken(parameterType, symbols);
        }

        /// <summary>
        /// Falls back to one space when there is no template or it has no alignment data. When a
        /// newline is optional it is used only for an added parameter that directly follows another
        /// added one; otherwise the template's newline text is always used.
        /// </summary>
        private string GetAddedParameterGarbage(int index, ExecutedParameters.ParameterTokenItem patternParameter)
        {
            var defaultAddedParameterGarbage = " ";
            if (patternParameter != null && patternParameter.GarbageToAlign != null)
            {
                if (patternParameter.GarbageToAlign.IsNewLineOptional)
                {
                    defaultAddedParameterGarbage =
                        IsSubsequentAddedParameter(this.Parameters, index)
                            ? patternParameter.GarbageToAlign.TextWithNewLine
                            : patternParameter.GarbageToAlign.Text;
                }
                else
                {
                    defaultAddedParameterGarbage = patternParameter.GarbageToAlign.TextWithNewLine;
                }
            }

            return defaultAddedParameterGarbage;
        }

        /// <summary>
        /// Returns the old token item of the first kept parameter at or after startIndex whose old
        /// item can be found, or null if none remain.
        /// </summary>
        private static ExecutedParameters.ParameterTokenItem GetNextParameterTokenItem(
            IList<Parameter> parameters,
            int startIndex,
            ExecutedParameters oldParameters)
        {
            for (var i = startIndex; i < parameters.Count; i++)
            {
                var parameter = parameters[i];
                if (parameter.OriginalParameter != null)
                {
                    var item = oldParameters.GetParameterItemByIndexOrName(parameter.OriginalIndex, parameter.OriginalName, out var _);
                    if (item != null)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Scans the trailing comments from the end; once a single-line comment is seen, an earlier
        /// comma makes the result true. [",", "-- note"] gives true; ["-- note", ","] gives false
        /// because the comma comes after the comment.
        /// </summary>
        private static bool HasSinglelineCommentAfterComma(ExecutedParameters.ParameterTokenItem parameter)
        {
            var hasComma = false;
            for (var i = parameter.NextComments.Count - 1; i >= 0; i--)
            {
                var comment = parameter.NextComments[i];
                if (!hasComma && comment.IsComment && comment.AsComment.IsSingleline)
                {
                    hasComma = true;
                }
                else if (hasComma && comment.Symbol.Index == (int)SymbolValue.comma)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// False for index 0; otherwise true only when the parameter just before it was added.
        /// </summary>
        private static bool IsSubsequentAddedParameter(IList<Parameter> parameters, int index)
        {
            var indexOfPrevious = index - 1;
            return indexOfPrevious >= 0 &&
                   parameters[indexOfPrevious] is AddedParameter;
        }

        /// <summary>
        /// With no template, AS is written; otherwise AS is written only when FindToken locates an
        /// as_keyword in the template, searched with as_tag_opt as its second argument.
        /// </summary>
        private static bool NeedAsKeyword(ExecutedParameters.ParameterTokenItem patternParameter)
        {
            return patternParameter == null ||
                   patternParameter.ParameterToken.AsNonterminal.FindToken(
                       new[] { (int)SymbolValue.as_keyword },
                       new[] { (int)SymbolValue.as_tag_opt },
                       null) != null;
        }

        private static bool NeedNewLineBeforeParameter(
            IList<Parameter> parameters,
            int index,
            ExecutedParameters oldParameters,
            bool hasPreviousComments)
        {
            if (hasPreviousComments)
            {
                return false;
            }
            var indexOfNoAddedParameter = -1;
            for (var i = index - 1; i >= 0; i--)
            {
                if (!(parameters[i] is AddedParameter))
                {
                    indexOfNoAddedParameter = i;
                    break;
                }
            }

            // A gap of exactly 1 means the previous parameter is kept, so no parameter was
            // inserted and no extra newline is needed.
            return indexOfNoAddedParameter != -1 && index - indexOfNoAddedParameter > 1 &&
                   oldParameters.GetParameterItemByIndexOrName(parameters[indexOfNoAddedParameter].OriginalIndex, 
                       parameters[indexOfNoAddedParameter].OriginalName, out var _) is ExecutedParameters.ParameterTokenItem parameter &&
                   HasSinglelineCommentAfterComma(parameter);
        }
    }
}
