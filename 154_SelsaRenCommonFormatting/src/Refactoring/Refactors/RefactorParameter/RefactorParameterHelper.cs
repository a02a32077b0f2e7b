/*
 * Applies a parameter signature change (renames, reordering, added and removed parameters) to a
 * procedure or function and to the objects that use it. The constructor resolves and registers the
 * parent, and the public methods each cover one place where the change must appear: parsed bodies,
 * the in-memory parameter list, extended properties, and table expressions. Each text pass parses
 * a script, runs a RefactorEntryList of grammar-symbol handlers through InternalProcessTextObject
 * with a RefactorParameterContext that wraps a ChangeSignatureAction, and writes text back only
 * when that context reports Modified. Signature warnings are moved into RefactorMessages after a
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    /// <summary>
    /// Holds the signature being applied and the parent routine it belongs to; the inherited Parser
    /// is reused for every script parsed here, so only one pass can run on an instance at a time.
    /// </summary>
    internal class RefactorParameterHelper : RefactorTextObjectHelper
    {
        /// <summary>
        /// The requested signature; its Parameters give the new order, and each entry's
        /// OriginalParameter and OriginalIndex link it back to the old declaration.
        /// </summary>
        private readonly Signature m_signature;

        internal RefactorParameterHelper(SqlObject obj, Signature signature, MetadataHelper metadataHelper, IProgressInfo progressInfo,
            FormattingLogger logger, RefactorOutputOptions outputOptions) : base(metadataHelper, progressInfo, logger, outputOptions)
        {
            // The `as` cast leaves Parent null when the synchronized object is not a
            // SqlCommentedObject; ChangeSignatureForScripting checks for this.
            Parent = GetSynchronizeSqlObject(obj) as SqlCommentedObject;
            // Registers the parent with OrderHelper under its object name.
            OrderHelper.AddParent(ObjectName.GetObjectName(Parent), Parent, true, null);
            m_signature = signature;
        }

        internal SqlCommentedObject Parent { get; }

        /// <summary>
        /// Only the parent routine is reported as processed; tables handled by ProcessInExpressions
        /// are registered with OrderHelper instead.
        /// </summary>
        internal override ISqlObject[] ProcessedObjects => new ISqlObject[] {Parent};

        #region Public Methods

        internal void ChangeSignature(SqlCommentedObject obj, Parser parser, RefactorEntryList refactors)
        {
            // A ChangeSignatureContextGenerator built from the signature and this helper supplies
            // the context used for the object's text.
            ProcessTextObject(obj, refactors, new ChangeSignatureContextGenerator(MetadataHelper, m_signature, this, obj), parser);
            AddSignatureWarnings();
        }

        /// <summary>
        /// Rewrites each body of the routine itself: renames declarations and usages, adjusts
        /// default values and call parameters, and collects warnings for manual follow-up.
        /// </summary>
        internal  void ChangeSignatureForParent(SqlCommentedObject obj)
        {
            if (!CheckTextObjectHasBody(obj))
                return;

            foreach (SqlBody sqlBody in obj.Bodies)
            {
                // A parse failure returns from the whole method, so later bodies are left as they
                // are and AddSignatureWarnings at the end is not reached.
                Parser.Run(sqlBody.Body);
                if (Parser.RootToken == null)
                    return;
                RefactorEntryList refactors = new RefactorEntryList();

                //-- RENAME variables
                RenameParameterFunctionHeader renameParameterFunctionHeader = new RenameParameterFunctionHeader(Logger);
                // One RenameParameterFunctionHeader instance handles both procedure and function
                // parameter declarations.
                refactors.Add(new RefactorEntry((int)MsSqlGrammarEnum.ProcedureParameterDeclaration, renameParameterFunctionHeader));

                //-- for FUNCTIIONS
                refactors.Add(new RefactorEntry((int)MsSqlGrammarEnum.FunctionParameterDeclaration, renameParameterFunctionHeader));

                // Every simple terminal is offered to the usage renamer, which itself skips
                // parameters written in an EXEC call.
                refactors.Add(new RefactorEntry((int)MsSqlGrammarEnum.SimpleTerminal, new RenameParameterUsagesInParentBody(Logger)));

                //-- Change signature
                ChangeParametersListRefactor changeParametersListRefactor = new ChangeParametersListRefactor(Logger);
                // The same ChangeParametersListRefactor instance handles both default values and
                // call parameter lists.
                refactors.Add(new RefactorEntry((int)MsSqlGrammarEnum.DefaultParameterValue, changeParametersListRefactor));
                refactors.Add(new RefactorEntry((int)MsSqlGrammarEnum.ProceduraCallExecutionParameters, changeParametersListRefactor));

                //-- Update metadata
                RefactorContext context = new RefactorContext {MetadataHelper = MetadataHelper};

                // use special context
                RefactorParameterContext globalContext = new RefactorParameterContext(
                    new ChangeSignatureAction(MetadataHelper, m_signature),
                    this,
                    obj);

                // A fresh global context is built for each body, so the warning sets and the
                // Modified flag read below cover only this body.
                InternalProcessTextObject(Parser.RootToken, refactors, context, globalContext);

                // get warning
                if (globalContext.ParameterAction is ChangeSignatureAction changeSignature)
                {
                    //After finishing refactoring add warning to refactor context, on top warning to stored object
                    foreach (string paramName in changeSignature.UsedParameters.Keys)
                    {
                        // Adds one warning per used parameter, passing the parameter name, the
                        // object name and the lower-cased object class name.
                        AddWarning(Properties.Resource.WARNINGREMOVEUSAGEPARAMETER, obj, paramName, obj.Name, obj.ObjectClassName.ToLowerInvariant());
                    }

                    // Joins all type-changed expressions into one warning; for expressions `a` and
                    // `b` the text is "a, b".
                    StringBuilder buf = new StringBuilder();
                    foreach (string usedExpression in changeSignature.UsedChangeTypeParameters.Keys)
                    {
                        if (buf.Length > 0)
                            buf.Append(", ");

                        // The expression is appended as plain text, so braces inside it are kept
                        // as they are.
                        buf.Append(usedExpression);
                    }

                    if (buf.Length > 0)
                    {
                        AddWarning(Properties.Resource.WARNINGMODIFYDECLAREMANUALLY, obj, buf.ToString(), obj.Name, obj.ObjectClassName.ToLowerInvariant());
                    }

                    // Declared parameter names are joined with a bare comma, for example "@a,@b",
                    // and formatted into the warning text with the invariant culture.
                    if (changeSignature.DeclaredParameters.Count > 0)
                    {
                        StringBuilder declaredParameters = new StringBuilder();
                        foreach (KeyValuePair<string, Parameter> param in changeSignature.DeclaredParameters)
                        {
                            if (declaredParameters.Length > 0)
                                declaredParameters.Append(",");
                            declaredParameters.Append(param.Key);
                        }

                        AddWarning(string.Format(CultureInfo.InvariantCulture,
                            Properties.Resource.WARNINGRENAMEDECLAREPARAMETER, declaredParameters), obj);
                    }
                }


                // The body text is replaced only when some handler set Modified; otherwise the
                // original text is kept unchanged.
                if (globalContext.Modified)
                    sqlBody.Body = Parser.RootToken.TextWithGarbage;
            }

            AddSignatureWarnings();
        }

        /// <summary>
        /// Rebuilds Parent's parameter collection to match the signature: every parameter is
        /// removed, then kept, renamed and added parameters are put back in signature order with
        /// column ids counting up from 1.
        /// </summary>
        internal void ChangeSignatureForScripting()
        {
            if (Parent != null)
            {
                // The parameters are indexed by their current name so each signature entry can
                // find its old parameter by OriginalName; two parameters with the same name would
                // make Add throw ArgumentException.
                SortedDictionary<string, SqlParameter> parameters = new SortedDictionary<string, SqlParameter>();
                foreach (SqlParameter parameter in Parent.Parameters)
                {
                    parameters.Add(parameter.Name, parameter);
                }
                foreach (KeyValuePair<string, SqlParameter> parameter in parameters)
                {
                    // Removing every parameter first lets the loop below add them back in the new
                    // order.
                    Parent.RemoveParameter(parameter.Value);
                }
                int col = 1;
                foreach (Parameter parameter in m_signature.Parameters)
                {
                    SqlParameter sqlParameter = null;
                    // An entry whose old name is not in the index, or which neither has an
                    // original parameter nor is an AddedParameter, gets no SqlParameter and does
                    // not use up a column number.
                    if (parameter.OriginalParameter != null)
                    {
                        parameters.TryGetValue(parameter.OriginalName, out sqlParameter);
                        if (sqlParameter != null && parameter.IsRenamed)
                            sqlParameter.Name = parameter.Name;
                    }
                    else if (parameter is AddedParameter addedParameter)
                    {
                        // A new parameter takes its name and native type from the signature entry
                        // and the formatter from the parent.
                        sqlParameter = CreateParameter(Parent);
                        sqlParameter.Name = addedParameter.Name;
                        sqlParameter.NativeTypeName = addedParameter.ParameterType;
                        sqlParameter.Formater = Parent.Formater;
                    }
                    if (sqlParameter != null)
                    {
                        // Column ids follow the order in which parameters are re-added; for a
                        // signature of @b (kept), @n (added) and @a renamed to @x, the ids are
                        // @b=1, @n=2, @x=3.
                        sqlParameter.ColumnId = col;
                        Parent.AddParameter(sqlParameter);
                        col++;
                    }
                }
            }
        }

        internal void ChangeSignatureInExtendedProperties()
        {
            // Updates the routine's own extended properties first, then each parameter's.
            ChangeSignatureInExtendedProperties(Parent.ExProperties);
            foreach (SqlParameter parameter in Parent.Parameters)
            {
                ChangeSignatureInExtendedProperties(parameter.ExProperties);
            }
        }

        internal override RefactorEntryList GetRefactorList()
        {
            // Extends the base handler list so that call parameter lists are rewritten and
            // sp_addextendedproperty-style calls naming a renamed parameter are updated through
            // ChangeSignatureRenameExtendedProperty.
            RefactorEntryList refList = base.GetRefactorList();
            ChangeParametersListRefactor changeParametersListRefactor =
                new ChangeParametersListRefactor(Logger);
            refList.Add(new RefactorEntry((int)MsSqlGrammarEnum.DefaultParameterValue, changeParametersListRefactor));
            refList.Add(new RefactorEntry((int)MsSqlGrammarEnum.ProceduraCallExecutionParameters, changeParametersListRefactor));
            refList.Add(new RefactorEntry((int)MsSqlGrammarEnum.ProceduraCallExecutionParameters,
                new RenameExPropertyRefactor(Logger, ChangeSignatureRenameExtendedProperty)));
            return refList;
        }

        /// <summary>
        /// Applies the signature to a table's computed columns and its check and default
        /// constraints.
        /// </summary>
        internal void ProcessInExpressions(SqlTable table)
        {
            // One schema-bound context is shared by every expression of the table; RefactorScript
            // resets its Modified flag before each script.
            var localContext = new RefactorParameterContext(
                new ChangeSignatureAction(MetadataHelper, m_signature),
                this,
                table) { IsSchemaBinding = true };

            // The table is registered with OrderHelper only when it has at least one expression to
            // process.
            if (table.HasComputedColumns || table.Checks.Count > 0 || table.Defaults.Count > 0)
            {
                OrderHelper.AddParent(ObjectName.GetObjectName(table), table);
            }

            if (table.HasComputedColumns)
            {
                //In table script all dependant objects inside computed columns
                ProcessComputedColumnsOfTable(table, localContext);
            }

            if (table.Checks.Count > 0)
            {
                foreach (var check in table.Checks)
                {
                    ProcessConstraintOfTable(check, localContext);
                }
            }

            if (table.Defaults.Count > 0)
            {
                foreach (var check in table.Defaults)
                {
                    ProcessConstraintOfTable(check, localContext);
                }
            }

            AddSignatureWarnings();
        }

        #endregion Public Methods

        #region Private Methods

        private void AddSignatureWarnings()
        {
            // Nothing is copied unless AddToDoInText is set.
            if (AddToDoInText && m_signature != null)
            {
                RefactorMessages.AddRange(m_signature.Warnings);
                // Clearing after copying means the same warnings are not added again by a later
                // call.
                m_signature.Warnings.Clear();
            }
        }
        /// <summary>
        /// Keeps extended properties of type PARAMETER in step with the new signature: properties
        /// of deleted parameters are removed, and the rest are renamed and given their new 1-based
        /// position.
        /// </summary>
        private void ChangeSignatureInExtendedProperties(SubObjectsCollection exProperties)
        {
            List<SqlExProperty> deleteProperties = new List<SqlExProperty>();
            foreach (SqlExProperty parameter in exProperties)
            {
                // Level2Type is compared to PARAMETER case-insensitively; properties with no
                // string Level2Type are ignored.
                string level2Type = parameter.Level2Type as string;
                if (level2Type != null && level2Type.ToUpperInvariant() == "PARAMETER")
                {
                    if (m_signature.IsDeletedParameter(parameter.MinorId))
                    {
                        deleteProperties.Add(parameter);
                    }
                    else
                    {
                        // index is the 1-based position in the new signature and counts added
                        // parameters as well.
                        int index = 1;
                        foreach (Parameter rparam in m_signature.Parameters)
                        {
                            // MinorId is 1-based and OriginalIndex 0-based; a property with
                            // MinorId 3 belongs to the parameter at old index 2, and if that
                            // parameter is now second its MinorId becomes 2.
                            if (rparam.OriginalParameter != null && rparam.OriginalIndex + 1 == parameter.MinorId)
                            {
                                if (rparam.IsRenamed)
                                    parameter.Level2Name = rparam.Name;

                                parameter.MinorId = index;
                                break;
                            }
                            index++;
                        }
                    }
                }
            }
            // Removal is deferred until enumeration of the collection has finished.
            foreach (SqlExProperty deleteProperty in deleteProperties)
            {
                Parent.ExProperties.Remove(deleteProperty.Key);
            }
        }

        /// <summary>
        /// Callback for RenameExPropertyRefactor: renames the level-2 name token when all six level
        /// tokens identify a renamed parameter (schema, parent class, parent name, parameter class,
        /// old name) and returns whether any renamed parameter matched.
        /// </summary>
        private bool ChangeSignatureRenameExtendedProperty(Token level0Type, Token level0Name, Token level1Type, Token level1Name, Token level2Type, Token level2Name)
        {
            bool renamed = false;
            foreach (Parameter rparam in m_signature.Parameters)
            {
                if (rparam.OriginalParameter != null && rparam.IsRenamed &&
                    IsValidExPropertySchema(level0Type, level0Name, rparam.OriginalParameter.Parent) &&
                    CheckExPropertyLevelValue(level1Type, rparam.OriginalParameter.Parent.ObjectClassName) &&
                    CheckExPropertyLevelValue(level1Name, rparam.OriginalParameter.Parent.Name) &&
                    CheckExPropertyLevelValue(level2Type, rparam.OriginalParameter.ObjectClassName) &&
                    CheckExPropertyLevelValue(level2Name, rparam.OriginalParameter.Name)
                    )
                {
                    //Rename Property of parameter
                    RenameToken(level2Name, rparam.Name);
                    renamed = true;
                }
            }
            return renamed;
        }

        #region Refactor In Computed columns
        /// <summary>
        /// Search for calculation definitions with renamed parameters and changes new definitions in computed columns
        /// </summary>
        /// <param name="table">ObjectType of the specific table</param>
        /// <param name="globalRefactorContext">Information of local scope</param>
        private void ProcessComputedColumnsOfTable(SqlTable table, RefactorParameterContext globalRefactorContext)
        {
            // The whole table body is scripted once, so every computed column is handled in a
            // single parse.
            string definition = table.ScriptTableBody();

            RefactorEntryList refactors = new RefactorEntryList();

            //Search for expressions and change name of variables
            ProcessParametersInComputedColumns processParametersInComputedColumns = new ProcessParametersInComputedColumns(Logger);
            refactors.Add(new RefactorEntry((int)MsSqlGrammarEnum.ColumnScoped, processParametersInComputedColumns));

            //Temp context where setting new computed columns definition
            RefactorParameterInComputedColumnsContext localContext = new RefactorParameterInComputedColumnsContext { MetadataHelper = MetadataHelper };
            globalRefactorContext.Modified = false;
            // Column definitions are applied only when the pass reported a change and at least one
            // definition was collected.
            if (RefactorScript(definition, refactors, localContext, globalRefactorContext) && localContext.ColumnsDefinition.Count > 0)
            {
                bool modified = false;
                foreach (KeyValuePair<string, string> pair in localContext.ColumnsDefinition)
                {
                    // `|=` is used instead of `||` so that every collected definition is applied,
                    // even after an earlier one changed.
                    modified |= UpdateDefinitionOfComputedColumn(table, pair.Key, pair.Value);
                }
                if (modified)
                {
                    // The table is marked modified only when at least one computed text actually
                    // changed.
                    OrderHelper.SetModified(ObjectName.GetObjectName(table), true);
                }
            }
        }
        #endregion Refactor In Computed columns

        #region Refactor In Constraint expression
        /// <summary>
        /// Search for expression of constraint definition with renamed parameters and changes definition
        /// </summary>
        /// <param name="constraint">ObjectType of the specific constraint</param>
        /// <param name="globalRefactorContext">Information of local scope</param>
        private void ProcessConstraintOfTable(SqlColumnConstraint constraint, RefactorParameterContext globalRefactorContext)
        {
            //Get when definition will be set new body
            if (!constraint.ScriptCreate(out string definition))
                return;

            // Only the handler matching the constraint kind is registered; a constraint that is
            // neither check nor default gets an empty list and is never rewritten.
            RefactorEntryList refactors = new RefactorEntryList();
            //Rename usages for check constraint
            if (constraint is SqlCheckConstraint)
            {
                ProcessParametersInConstraintExpression processParametersInExpression = new ProcessParametersInConstraintExpression(Logger);
                refactors.Add(new RefactorEntry((int)MsSqlGrammarEnum.CheckConstraint, processParametersInExpression));
            }
            if (constraint is SqlDefaultConstraint)
            {
                ProcessParametersInDefaultExpression processParametersInDefaultExpression = new ProcessParametersInDefaultExpression(Logger);
                refactors.Add(new RefactorEntry((int)MsSqlGrammarEnum.DefaultConstraintDefinition, processParametersInDefaultExpression));
            }

            //Temp context where setting new body for constraint
            RefactorParameterInConstraintExpressionContext localContext = new RefactorParameterInConstraintExpressionContext { MetadataHelper = MetadataHelper };
            globalRefactorContext.Modified = false;
            // The body is replaced only when the pass reported a change and produced a non-empty
            // expression.
            if (RefactorScript(definition, refactors, localContext, globalRefactorContext) && !String.IsNullOrEmpty(localContext.Expression))
            {
                constraint.Body = localContext.Expression;
            }
        }

        /// <summary>
        /// Run refactor in script
        /// </summary>
        /// <param name="script">Script definition</param>
        /// <param name="refactors">Inuput list of refactors</param>
        /// <param name="localContext">Local context that shared all refactors</param>
        private bool RefactorScript(string script, RefactorEntryList refactors, RefactorContext localContext, RefactorParameterContext globalRefactorContext)
        {
            //Run refactor
            Parser.Run(script);
            if (Parser.RootToken == null)
                return false;

            InternalProcessTextObject(Parser.RootToken, refactors, localContext, globalRefactorContext);

            if (globalRefactorContext.Modified)
                return true;
            return false;
        }

        #endregion Refactor In Constraint expression

        /// <summary>
        /// Writes a new computed text to the computed column matched by MetadataHelper.EqualsString
        /// and reports whether the text changed; an ordinal-equal definition is not written and
        /// returns false.
        /// </summary>
        private bool UpdateDefinitionOfComputedColumn(ITabledObject table, string columnName, string definition)
        {
            foreach (SqlColumn column in table.Columns)
            {
                if (column.IsComputed && MetadataHelper.EqualsString(column.Name, columnName))
                {
                    //Set new body definition only if previous body is different
                    if (!string.Equals(column.ComputedText, definition, StringComparison.Ordinal))
                    {
                        column.ComputedText = definition;
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion Private Methods
    }
}
