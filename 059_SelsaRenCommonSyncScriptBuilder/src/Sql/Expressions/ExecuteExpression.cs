/*
 * Models one EXECUTE statement in a sync script and decides which create, alter and drop scripts
 * and which dependencies it produces. Calls to sp_addextendedproperty, written with no schema or
 * with the sys schema, get special handling. Their arguments are turned into lowercase name/value
 * pairs, with positional ones named by their position. Those pairs drive the sub type, the
 * dependency on the table, column or constraint the property describes, and the choice between
 * sp_updateextendedproperty and a drop followed by a re-add. Any other EXECUTE is compared by
 * procedure name, options and positional arguments, is run again when it differs, and gets no drop
 * script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Expression represends an execute statement which is not using any specific logic.
    /// </summary>
    internal class ExecuteExpression : BaseExpression
    {
        /// <summary>
        /// The schema name for system tables and procedures
        /// </summary>
        internal const string SYS_SCHEMA = "sys";

        /// <summary>
        /// The variable names by index.
        /// 
        /// first parameter is always @name
        /// second parameter is always value
        /// the rest of parameters are containiung alternate names and attributes like column, constraint,...
        /// </summary>
        private static readonly string[] m_variableNameByIndex = { "@name", "@value", "@level0type", "@level0name", "@level1type", "@level1name", "@level2type", "@level2name" };

        /// <summary>
        /// The add extended property
        /// </summary>
        private const string ADD_EXTENDED_PROPERTY = "sp_addextendedproperty";

        /// <summary>
        /// Name of update statement of extended property
        /// </summary>
        private const string UPDATE_EXTENDED_PROPERTY = "sp_updateextendedproperty";

        /// <summary>
        /// Name of drop statement of extended property
        /// </summary>
        private const string DROP_EXTENDED_PROPERTY = "sp_dropextendedproperty";

        /// <summary>
        /// The name of extended property parameter by index
        /// </summary>
        private const string PARAM_VALUE = "@value";

        /// <summary>
        /// Parsed statement this expression wraps; for an extended property addition its
        /// ExecutableEntity is cast to ExecutableProcedureReference, and its arguments feed the
        /// dependencies and the generated scripts.
        /// </summary>
        private readonly ExecuteStatement m_statement;

        /// <summary>
        /// Called procedure name; every extended-property check goes through IsAddExtendedProperty
        /// on it, so the sys-schema and case rules are applied in one place.
        /// </summary>
        private readonly SchemaLevelName m_name;

        public override bool AllowsNameChange
        {
            get
            {
                return true;
            }
        }

        internal override StatementType StatementType
        {
            get { return StatementType.Execute; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteExpression"/> class.
        /// </summary>
        /// <param name="sqlGenerator">The SQL generator.</param>
        /// <param name="statement">The statement.</param>
        /// <param name="name">The name.</param>
        public ExecuteExpression(ISqlGenerator sqlGenerator, ExecuteStatement statement, SchemaLevelName name)
            : base(statement, name, ObjectType.ExecStatement)
        {
            m_statement = statement;
            m_name = name;
            // Computed once at construction, so for an extended property addition the entity must
            // already be a procedure reference here, or the cast in EvalSubType throws
            // InvalidCastException.
            SubType = EvalSubType(sqlGenerator, statement, name);
        }

        /// <summary>
        /// Determines whether [is system stored procedure] [the specified object name].
        /// </summary>
        /// <param name="objectName">Name of the object.</param>
        /// <returns>
        ///   <c>true</c> if [is system stored procedure] [the specified object name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSystemStoredProcedure(string objectName)
        {
            // Only sp_addextendedproperty is recognised, compared case-insensitively against the
            // bare name with no schema check; the update and drop procedures give false.
            return IsAddExtendedProperty(objectName);
        }

        internal override void EvalAdditionalDependencies(INamesResolver resolver, ISqlGenerator sqlGenerator, StatementType type, BaseExpression oldExpression = null)
        {
            // Only extended property additions depend on other objects; for any other EXECUTE
            // nothing is added.
            if (!IsAddExtendedProperty(m_name))
                return;

            // Arguments of the property as it exists after the statement, turned into a
            // create-side dependency; the next list holds the arguments of the property being
            // removed, turned into a drop-side dependency. Either list stays null when that side
            // does not apply.
            List<KeyValuePair<string, string>> newObjectParams = null;
            List<KeyValuePair<string, string>> drpoObjectParams = null;

            switch (type)
            {
                // A new property depends on the object it describes.
                case StatementType.Create:
                    {
                        var procReference = (ExecutableProcedureReference)m_statement.ExecuteSpecification.ExecutableEntity;

                        newObjectParams = GetParameters(sqlGenerator, procReference.Parameters);
                    }
                    break;
                case StatementType.Alter:
                    {
                        // Without a previous version the alter is handled like a create.
                        if (oldExpression == null)
                        {
                            var procReference = (ExecutableProcedureReference)m_statement.ExecuteSpecification.ExecutableEntity;

                            newObjectParams = GetParameters(sqlGenerator, procReference.Parameters);
                        }
                        else
                        {
                            var oldProcReference = (ExecutableProcedureReference)((ExecuteStatement)oldExpression.OriginalStatement).ExecuteSpecification.ExecutableEntity;
                            var procReference = (ExecutableProcedureReference)m_statement.ExecuteSpecification.ExecutableEntity;

                            // Pairs of lowercase key and value that differ between the old and new
                            // argument lists; see EvalParametersDiff for how entries are matched.
                            var diff = EvalParametersDiff(sqlGenerator, oldProcReference, procReference);

                            if (diff.Count == 0)
                            {
                                // no changes - return
                                return;
                            }

                            // When the diff holds only the value entry, only the new object is added
                            // as a dependency. Otherwise the old object is added for the drop and the
                            // new one for the create.
                            if (OnlyValueChanged(diff))
                            {
                                newObjectParams = GetParameters(sqlGenerator, procReference.Parameters);
                            }
                            else
                            {
                                // This matches TryCreateExtendedPropertyStatement, which scripts
                                // sp_updateextendedproperty for a value-only diff and a drop plus
                                // re-add otherwise.
                                drpoObjectParams = GetParameters(sqlGenerator, oldProcReference.Parameters);
                                newObjectParams = GetParameters(sqlGenerator, procReference.Parameters);
                            }
                        }
                    }
                    break;
                case StatementType.Drop:
                    {
                        var procReference = (ExecutableProcedureReference)m_statement.ExecuteSpecification.ExecutableEntity;

                        // Removing the property depends on the object it was attached to, named
                        // from the same arguments.
                        drpoObjectParams = GetParameters(sqlGenerator, procReference.Parameters);
                    }
                    break;
            }

            if (newObjectParams != null)
            {
                // BuildName gives null when the arguments name no table, for example a property on
                // a schema alone, and then no dependency is added.
                IObjectName createName = BuildName(resolver, newObjectParams, StatementType.Create);

                if (createName != null)
                {
                    AddDependency(new DependentExpression(createName));
                }
            }

            if (drpoObjectParams != null)
            {
                IObjectName dropName = BuildName(resolver, drpoObjectParams, StatementType.Drop);

                if (dropName != null)
                {
                    AddDependency(new DependentExpression(dropName));
                }
            }
        }

        /// <summary>
        /// Evals sub type of this procedure
        /// </summary>
        /// <param name="sqlGenerator"></param>
        /// <param name="statement"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string EvalSubType(ISqlGenerator sqlGenerator, ExecuteStatement statement, SchemaLevelName name)
        {
            string subType;

            // For an ordinary EXECUTE the sub type is just the text of the procedure name.
            if (!IsAddExtendedProperty(name))
            {
                subType = name.ToString();
            }
            else
            {
                var procReference = (ExecutableProcedureReference)statement.ExecuteSpecification.ExecutableEntity;
                var parameterValues = GetParameters(sqlGenerator, procReference.Parameters);

                // Keys are already lowercase; @value is left out, so a property whose value
                // changes keeps the same sub type and can still be matched with its old version.
                var columnParamaterNames = parameterValues.Where(p => !p.Key.Equals(PARAM_VALUE)).OrderBy(p => p.Key);

                // Sorting by key puts each level name before its type and all levels before @name:
                // @name='d', @level0type='SCHEMA', @level0name='dbo', @level1type='TABLE',
                // @level1name='T' gives [dbo].[SCHEMA].[T].[TABLE].[d].
                subType = string.Format("[{0}]", string.Join("].[", columnParamaterNames.Select(p => p.Value)));
            }

            return subType;
        }

        /// <summary>
        /// Builds the name.
        /// </summary>
        /// <param name="resolver">The resolver.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="statementType">Type of the statement.</param>
        /// <returns></returns>
        private static IObjectName BuildName(INamesResolver resolver, List<KeyValuePair<string, string>> parameters, StatementType statementType)
        {
            // Types and names are paired by sorting their keys. Types sort as @level0type to
            // @level2type and names as @level0name to @level2name followed by @name, since l sorts
            // before n. So when every level has both arguments, index i of both lists is the same
            // level. Surrounding single quotes and spaces are trimmed, which strips quotes left in
            // values rendered as SQL text.
            var nameTypes = parameters.Where(p => p.Key.EndsWith("type")).OrderBy(p => p.Key.ToLower()).Select(p => p.Value.Trim('\'', ' ')).ToList();
            var names = parameters.Where(p => p.Key.EndsWith("name")).OrderBy(p => p.Key.ToLower()).Select(p => p.Value.Trim('\'', ' ')).ToList();

            // userName receives the schema, attributeName the column and attribute the constraint
            // name.
            string userName = null;
            string tableName = null;
            string attributeName = null;
            string attribute = null;

            for (int index = 0; index < nameTypes.Count; index++)
            {
                // Types are matched case-insensitively; any other level type, such as a view or
                // procedure, sets none of the four variables.
                switch (nameTypes[index].ToLower())
                {
                    case "schema":
                        userName = names[index];
                        break;
                    case "table":
                        tableName = names[index];
                        break;
                    case "column":
                        attributeName = names[index];
                        break;
                    case "constraint":
                        attribute = names[index];
                        break;
                }
            }

            // Only properties under a table produce a name; anything else gives null and
            // EvalAdditionalDependencies adds no dependency.
            if (tableName == null)
                return null;

            // Level types are kept as longs and cast back to ObjectType when passed to the
            // resolver.
            long level1Type = (long)ObjectType.Table;
            long level2Type = (long)ObjectType.TableColumn;

            // SCHEMA dbo, TABLE T, COLUMN C gives CreateTableLevelName(TableColumn, dbo, T, C).
            // CONSTRAINT PK in place of the column gives TableConstraint with PK. No level-2
            // argument gives CreateSchemaLevelName(Table, dbo, T). A column takes precedence over
            // a constraint.
            if (attributeName == null)
            {
                if (attribute == null)
                    return resolver.CreateSchemaLevelName((ObjectType)level1Type, userName, tableName, statementType);

                level2Type = (long)ObjectType.TableConstraint;
                attributeName = attribute;

            }

            return resolver.CreateTableLevelName((ObjectType)level2Type, userName, tableName, attributeName, statementType);
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            // The old expression must hold an ExecuteStatement, because it is cast without a
            // check.
            var oldExecuteStatement = (ExecuteStatement)oldExpression.OriginalStatement;

            if (IsAddExtendedProperty(m_name))
            {
                // Gives null, a single update call, or a drop of the old property followed by the
                // new add.
                var values = TryCreateExtendedPropertyStatement(sqlGenerator, oldExecuteStatement, m_statement);

                return values;
            }
            else
            {
                // Null means nothing to script. Any difference in procedure name, options or
                // arguments reruns the whole new statement, because an ordinary EXECUTE has no
                // drop script to undo it first.
                if (ValuesEqual(sqlGenerator, oldExecuteStatement, m_statement))
                    return null;

                return new[] { m_statement };
            }
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            // Only extended property additions get a drop script; other executes give null.
            if (!IsAddExtendedProperty(m_name))
                return null;

            // An execution whose entity is not a procedure reference, such as EXEC of a string,
            // gets no drop script.
            if (!(m_statement.ExecuteSpecification.ExecutableEntity is ExecutableProcedureReference))
                return null;

            var newProcReference = (ExecutableProcedureReference)m_statement.ExecuteSpecification.ExecutableEntity;

            var dropStatement = CreateDropStatement(newProcReference);

            return new[] { dropStatement };
        }

        private static ExecuteStatement CreateDropStatement(ExecutableProcedureReference newProcReference)
        {
            // The drop keeps every argument except @value, reusing the same parameter objects in
            // their original order. sp_dropextendedproperty takes no @value, so positional
            // arguments still line up: 'd', 'x', 'SCHEMA', 'dbo' becomes 'd', 'SCHEMA', 'dbo'.
            var parameters = new List<ExecuteParameter>();

            for (int index = 0; index < newProcReference.Parameters.Count; index++)
            {
                var param = newProcReference.Parameters[index];
                // Positional and named arguments give the same key here, so @value is found with
                // either spelling.
                string paramName = GetParamName(param, index);

                if (!paramName.Equals(PARAM_VALUE))
                {
                    parameters.Add(param);
                }
            }

            ExecuteStatement dropStatement = CreateProcedureExecuteStatement(DROP_EXTENDED_PROPERTY, parameters);
            return dropStatement;
        }

        /// <summary>
        /// Determines whether [is add extended property] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        ///   <c>true</c> if [is add extended property] [the specified name]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsAddExtendedProperty(SchemaLevelName name)
        {
            // Only an explicitly written schema is checked: sys.sp_addextendedproperty and plain
            // sp_addextendedproperty match, while dbo.sp_addextendedproperty does not.
            if (name.Schema != null && name.IsSchemaSpecifiedExplicitly)
            {
                if (!name.Schema.Equals(SYS_SCHEMA, StringComparison.InvariantCultureIgnoreCase))
                    return false;
            }

            return IsAddExtendedProperty(name.ObjectName);
        }

        /// <summary>
        /// Determines whether [is add extended property] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        ///   <c>true</c> if [is add extended property] [the specified name]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsAddExtendedProperty(string name)
        {
            // Case-insensitive, so SP_AddExtendedProperty also matches.
            return name.Equals(ADD_EXTENDED_PROPERTY, StringComparison.InvariantCultureIgnoreCase);
        }
        
        /// <summary>
        /// Tries the create extended property statement.
        /// </summary>
        /// <param name="sqlGenerator">The SQL generator.</param>
        /// <param name="oldStatement">The old statement.</param>
        /// <param name="newStatement">The new statement.</param>
        /// <returns></returns>
        private static TSqlFragment[] TryCreateExtendedPropertyStatement(ISqlGenerator sqlGenerator, ExecuteStatement oldStatement, ExecuteStatement newStatement)
        {
            // Null means no script; it is also returned when either side is not a direct procedure
            // call.
            if (oldStatement == null || newStatement == null)
                return null;

            if (!(oldStatement.ExecuteSpecification.ExecutableEntity is ExecutableProcedureReference) ||
                !(newStatement.ExecuteSpecification.ExecutableEntity is ExecutableProcedureReference))
            {
                return null;
            }

            var oldProcReference = (ExecutableProcedureReference)oldStatement.ExecuteSpecification.ExecutableEntity;
            var newProcReference = (ExecutableProcedureReference)newStatement.ExecuteSpecification.ExecutableEntity;

            // different parameter count - whole expression is changed
            if (oldProcReference.Parameters.Count != newProcReference.Parameters.Count)
            {
                // Arguments cannot then be paired one by one, so the old property is dropped and
                // the new statement is run unchanged.
                var dropStatement = CreateDropStatement(oldProcReference);

                return new TSqlFragment[] { dropStatement, newStatement };
            }

            var diff = EvalParametersDiff(sqlGenerator, oldProcReference, newProcReference);

            // Identical arguments: nothing to script.
            if (diff.Count == 0)
            {
                return null;
            }

            // A change beyond @value, such as a different level name or property name, identifies
            // another property, so the old one is dropped and the new one added instead of
            // updated.
            if (!OnlyValueChanged(diff))
            {
                var dropStatement = CreateDropStatement(oldProcReference);

                return new TSqlFragment[] { dropStatement, newStatement };
            }

            // sp_updateextendedproperty takes the same parameters in the same order as the add
            // procedure, so the new arguments, @value included, are passed through unchanged.
            // Changing only @value from 'a' to 'b' yields this single update call.
            var alterStatement = CreateProcedureExecuteStatement(UPDATE_EXTENDED_PROPERTY, newProcReference.Parameters);

            return new TSqlFragment[] { alterStatement };
        }

        /// <summary>
        /// Diffs the parameters.
        /// </summary>
        /// <param name="sqlGenerator"></param>
        /// <param name="oldProcReference">The old procedure reference.</param>
        /// <param name="newProcReference">The new procedure reference.</param>
        /// <returns></returns>
        private static List<KeyValuePair<string, string>> EvalParametersDiff(ISqlGenerator sqlGenerator, ExecutableProcedureReference oldProcReference, ExecutableProcedureReference newProcReference)
        {
            // Both sides become lowercase keys with literal or rendered values, so positional and
            // named spellings of the same call compare equal.
            var oldValues = GetParameters(sqlGenerator, oldProcReference.Parameters);
            var newValues = GetParameters(sqlGenerator, newProcReference.Parameters);

            var list = new List<KeyValuePair<string, string>>();

            // AddChangedOrNewToList fills list, with entries keyed by parameter name;
            // ContainsValue decides a match and needs the same key and the same value on the other
            // side.
            AddChangedOrNewToList(oldValues, newValues, list, (i, v) => v.Key, ContainsValue, null);

            return list;
        }

        /// <summary>
        /// Determines whether [is only value changed] [the specified diff].
        /// </summary>
        /// <param name="diff">The diff.</param>
        /// <returns>
        ///   <c>true</c> if [is only value changed] [the specified diff]; otherwise, <c>false</c>.
        /// </returns>
        private static bool OnlyValueChanged(List<KeyValuePair<string, string>> diff)
        {
            // An empty diff is not a value-only change. [(@value, 'b')] gives true, while
            // [(@value, 'b'), (@level1name, 'T2')] gives false.
            var valueChanged = diff.Count > 0 && diff.All(e => e.Key.Equals(PARAM_VALUE));

            return valueChanged;
        }

        /// <summary>
        /// Determines whether the specified list contains value.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="searchedValue">The searched value.</param>
        /// <returns>
        ///   <c>true</c> if the specified list contains value; otherwise, <c>false</c>.
        /// </returns>
        private static bool ContainsValue(IList<ValueEntry<KeyValuePair<string, string>>> list, ValueEntry<KeyValuePair<string, string>> searchedValue)
        {
            // Only the first entry with the key is checked; values compare ordinally and
            // case-sensitively, so 'Desc' and 'desc' count as different.
            var item = list.Where(v => v.Entry.Key.Equals(searchedValue.Entry.Key)).FirstOrDefault();

            if (item == null)
                return false;

            return item.Entry.Value.Equals(searchedValue.Entry.Value);
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <param name="sqlGenerator"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private static List<KeyValuePair<string, string>> GetParameters(ISqlGenerator sqlGenerator, IList<ExecuteParameter> parameters)
        {
            // One pair per argument in call order, keyed by lowercase parameter name; duplicate
            // keys are kept.
            var list = new List<KeyValuePair<string, string>>();

            for (int index = 0; index < parameters.Count; index++)
            {
                var param = parameters[index];
                string value = GetParamValue(sqlGenerator, param);
                string name = GetParamName(param, index);

                list.Add(new KeyValuePair<string, string>(name, value));
            }

            return list;
        }

        /// <summary>
        /// Gets the name of the param.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static string GetParamName(ExecuteParameter parameter, int index)
        {
            if (parameter.Variable == null)
            {
                // A positional argument takes its key from its position in m_variableNameByIndex,
                // so the third unnamed argument becomes @level0type.
                return m_variableNameByIndex[index].ToLower();
            }

            // A named argument is lowercased, so @Value and @value give the same key.
            return parameter.Variable.Name.ToLower();
        }

        /// <summary>
        /// Gets the value of the param.
        /// </summary>
        /// <param name="sqlGenerator"></param>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        private static string GetParamValue(ISqlGenerator sqlGenerator, ExecuteParameter parameter)
        {
            // A string literal yields its unquoted text, so 'x' and N'x' give the same value; any
            // other value, such as a number or a variable, is rendered to SQL text by the
            // generator.
            if (parameter.ParameterValue is StringLiteral)
            {
                string paramValue = ((StringLiteral) parameter.ParameterValue).Value;
                return paramValue;
            }

            return BuildSqlFragmentString(sqlGenerator, parameter.ParameterValue);
        }

        /// <summary>
        /// Determines whether this instance values equal the specified execute statement1.
        /// </summary>
        /// <param name="sqlGenerator"></param>
        /// <param name="executeStatement1">The execute statement1.</param>
        /// <param name="executeStatement2">The execute statement2.</param>
        /// <returns>
        ///   <c>true</c> if the specified execute statement1 is equal; otherwise, <c>false</c>.
        /// </returns>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, ExecuteStatement executeStatement1, ExecuteStatement executeStatement2)
        {
            // Two null statements are equal; a single null is not.
            if (executeStatement1 == null || executeStatement2 == null)
            {
                return executeStatement1 == executeStatement2;
            }

            if (executeStatement1.ExecuteSpecification.ExecutableEntity is ExecutableProcedureReference &&
                executeStatement2.ExecuteSpecification.ExecutableEntity is ExecutableProcedureReference)
            {
                var procReference1 = (ExecutableProcedureReference)executeStatement1.ExecuteSpecification.ExecutableEntity;
                // Procedure names are compared first; a call to a different procedure is a change.
                var name1 = GetName(procReference1);


                var procReference2 = (ExecutableProcedureReference)executeStatement2.ExecuteSpecification.ExecutableEntity;
                var name2 = GetName(procReference2);

                if (!ValuesEqual(name1, name2))
                    return false;

                // Options are compared next; any callback from SelectChanges on the handler sets
                // HasChanges and ends the comparison with false.
                var optionsHandler = new OptionsHandler(sqlGenerator);

                SelectChanges(executeStatement1.Options, executeStatement2.Options, optionsHandler);

                if (optionsHandler.HasChanges)
                {
                    return false;
                }

                // Arguments are matched by position, not by name, so reordering named arguments
                // counts as a change.
                var argumentHandler = new ArgumentsHandler(sqlGenerator);

                SelectChanges(procReference1.Parameters, procReference2.Parameters, argumentHandler);

                if (argumentHandler.HasChanges)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the name of the procedure reference.
        /// </summary>
        /// <param name="procedureReference">The procedure reference.</param>
        /// <returns></returns>
        internal static SchemaObjectName GetName(ExecutableProcedureReference procedureReference)
        {
            // Null when either nested reference is missing.
            if (procedureReference.ProcedureReference == null || procedureReference.ProcedureReference.ProcedureReference == null)
                return null;

            return procedureReference.ProcedureReference.ProcedureReference.Name;
        }

        /// <summary>
        /// Records option differences for ValuesEqual: options are keyed by their kind, and every
        /// add, change or drop callback only sets HasChanges, so a new instance is needed for each
        /// comparison.
        /// </summary>
        private class OptionsHandler : IValuesHandler<ExecuteOptionKind, ExecuteOption>
        {
            private readonly ISqlGenerator m_sqlGenerator;

            public bool HasChanges { get; private set; }

            public OptionsHandler(ISqlGenerator sqlGenerator)
            {
                m_sqlGenerator = sqlGenerator;
            }

            public ExecuteOptionKind GetKey(ValueEntry<ExecuteOption> value)
            {
                return value.Entry.OptionKind;
            }

            public ExecuteOption GetMatchingValue(IList<ValueEntry<ExecuteOption>> values, ValueEntry<ExecuteOption> searchedValue)
            {
                return values.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).Select(v => v.Entry).FirstOrDefault();
            }

            public bool IsValueChanged(ExecuteOption oldValue, ExecuteOption newValue)
            {
                // Two RECOMPILE options never differ; every other option is cast to
                // ResultSetsExecuteOption.
                if (oldValue.OptionKind == ExecuteOptionKind.Recompile)
                    return false;

                return !ValuesEqual(m_sqlGenerator, (ResultSetsExecuteOption)oldValue, (ResultSetsExecuteOption)newValue);
            }

            public void AddNewValue(ExecuteOption newValue)
            {
                HasChanges = true;
            }

            public void AddValueChange(ExecuteOption oldValue, ExecuteOption newValue)
            {
                HasChanges = true;
            }

            public void AddDropValues(ExecuteOption oldValue)
            {
                HasChanges = true;
            }
            
            private static bool ValuesEqual(ISqlGenerator sqlGenerator, ResultSetsExecuteOption option1,
                ResultSetsExecuteOption option2)
            {
                // Different numbers of result set definitions differ outright; otherwise the
                // generated scripts of both options are compared.
                if (option1.Definitions.Count != option2.Definitions.Count)
                    return false;

                string script1 = BuildSqlFragmentString(sqlGenerator, option1);
                string script2 = BuildSqlFragmentString(sqlGenerator, option2);

                return StringsEqual(script1, script2, false);
            }
        }

        /// <summary>
        /// Argument counterpart of OptionsHandler, keyed by argument position; the output flag, the
        /// variable and the value must all match for an argument to count as unchanged.
        /// </summary>
        private class ArgumentsHandler : IValuesHandler<int, ExecuteParameter>
        {
            private readonly ISqlGenerator m_sqlGenerator;

            public bool HasChanges { get; private set; }

            public ArgumentsHandler(ISqlGenerator sqlGenerator)
            {
                m_sqlGenerator = sqlGenerator;
            }

            public int GetKey(ValueEntry<ExecuteParameter> value)
            {
                return value.Index;
            }

            public ExecuteParameter GetMatchingValue(IList<ValueEntry<ExecuteParameter>> values, ValueEntry<ExecuteParameter> searchedValue)
            {
                return values.Where(v => v.Index == searchedValue.Index).Select(v => v.Entry).FirstOrDefault();
            }

            public bool IsValueChanged(ExecuteParameter oldValue, ExecuteParameter newValue)
            {
                if (oldValue == null || newValue == null)
                    return oldValue == newValue;

                if (oldValue.IsOutput != newValue.IsOutput)
                    return true;

                if (!ValuesEqual(m_sqlGenerator, oldValue.Variable, newValue.Variable))
                    return true;

                if (!ValuesEqual(m_sqlGenerator, oldValue.ParameterValue, newValue.ParameterValue))
                    return true;

                return false;
            }

            public void AddNewValue(ExecuteParameter newValue)
            {
                HasChanges = true;
            }

            public void AddValueChange(ExecuteParameter oldValue, ExecuteParameter newValue)
            {
                HasChanges = true;
            }

            public void AddDropValues(ExecuteParameter oldValue)
            {
                HasChanges = true;
            }
        }
    }
}
