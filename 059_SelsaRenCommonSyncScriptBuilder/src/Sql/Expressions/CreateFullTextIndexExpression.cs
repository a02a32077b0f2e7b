/*
 * Turns a parsed CREATE FULLTEXT INDEX statement into the other statements a sync script needs:
 * ALTER FULLTEXT INDEX statements rebuilt from its own settings, ALTER statements for the
 * differences against an older version of the same index, and a DROP FULLTEXT INDEX on its table.
 * Every ALTER is started by AlterFullTextIndexExpression.CreateAlterStatement on the table name in
 * OnName and is given one action. For the comparison, SelectChanges is driven by two nested
 * handlers, one keyed by lower-cased column name and one by option kind. Those handlers collect
 * statements as matches, additions and removals are reported to them. The static builders for
 * change tracking, property list and stop list serve both paths.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    class CreateFullTextIndexExpression : BaseExpression
    {
        /// <summary>
        /// Kept typed as CreateFullTextIndexStatement so the builders below can read OnName,
        /// FullTextIndexColumns and Options without casting the base's statement.
        /// </summary>
        private readonly CreateFullTextIndexStatement m_statement = null;

        /// <summary>
        /// Overridden to false for the whole full-text index expression, whereas the stop-list
        /// expression overrides only DropAllowsTransaction.
        /// </summary>
        public override bool AllowsTransaction { get { return false; } }

        #region Init

        public CreateFullTextIndexExpression(
            CreateFullTextIndexStatement statement, DatabaseLevelName qualifiedName) : base(statement, qualifiedName, ObjectType.FullTextIndex)
        {
            m_statement = statement;
        }

        #endregion

        #region Implementation of BaseExpression

        /// <summary>
        /// Builds ALTER statements from this statement alone, in a fixed order: change tracking,
        /// one ALTER COLUMN per indexed column, then search property list, then stop list. An
        /// option absent from Options adds nothing, so an index with no columns and no options
        /// yields an empty array, not null.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            var statements = new List<TSqlFragment>();

            //Change tracking
            var changeTracking = GetChangeTrackingOption(m_statement.Options);
            // Null means no CHANGE_TRACKING option was written at all; an explicit NotSpecified is
            // still emitted and becomes SET CHANGE_TRACKING AUTO through ConvertToAction.
            if (changeTracking != null)
            {
                var changeTrackStatement = CreateAlterChangeTrackingStatement(m_statement.OnName, changeTracking.Value);
                statements.Add(changeTrackStatement);
            }

            //Columns
            if (m_statement.FullTextIndexColumns.Count > 0)
            {
                // Each column gets its own ALTER statement whose ALTER COLUMN action carries the
                // whole column definition, so three indexed columns yield three statements.
                foreach (var ftColumn in m_statement.FullTextIndexColumns)
                {
                    var alterIndex = AlterFullTextIndexExpression.CreateAlterStatement(m_statement.OnName);
                    alterIndex.Action = new AlterColumnAlterFullTextIndexAction()
                    {
                        Column = ftColumn
                    };
                    statements.Add(alterIndex);
                }
            }

            //Search property list
            var searchList = SelectByType<FullTextIndexOption, SearchPropertyListFullTextIndexOption>(m_statement.Options);
            // SelectByType picks the option of the given subtype from Options, with null meaning
            // none was given; the stop list below is handled the same way.
            if (searchList != null)
            {
                var alterStatement = CreateAlterSearchPropertyListStatement(m_statement.OnName, searchList);
                statements.Add(alterStatement);
            }

            //Stop list
            var stopList = SelectByType<FullTextIndexOption, StopListFullTextIndexOption>(m_statement.Options);
            if (stopList != null)
            {
                var alterStatement = CreateAlterStopListStatement(m_statement.OnName, stopList);
                statements.Add(alterStatement);
            }
            
            return statements.ToArray();
        }

        /// <summary>
        /// Diffs this index against the older expression of the same index, putting column
        /// statements before option statements. The cast assumes oldExpression wraps a CREATE
        /// FULLTEXT INDEX statement; any other statement type throws InvalidCastException.
        /// </summary>
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator,
            BaseExpression oldExpression, BuildOptions options)
        {
            var oldStatement = (CreateFullTextIndexStatement)oldExpression.OriginalStatement;

            var statements = new List<TSqlFragment>();

            //Columns
            var columnStatements
                = CreateColumnsChangesStatements(m_statement.OnName, oldStatement.FullTextIndexColumns, m_statement.FullTextIndexColumns);
            // Column changes here use the default withNoPopulation of false.
            statements.AddRange(columnStatements);

            //Options
            var optionsHandler = new FullTextIndexOptionsHandler(m_statement.OnName);
            // Options are matched by kind, so old and new CHANGE_TRACKING are compared with each
            // other, and an option present on only one side reaches the handler as added or
            // dropped.
            SelectChanges(oldStatement.Options, m_statement.Options, optionsHandler);
            if (optionsHandler.Statements.Count > 0)
            {
                statements.AddRange(optionsHandler.Statements);
            }

            return statements.ToArray();
        }

        /// <summary>
        /// The drop names only the table the index is on, since SQL Server allows at most one
        /// full-text index per table.
        /// </summary>
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropEx = new DropFullTextIndexStatement()
            {
                TableName = m_statement.OnName
            };

            return new[] { dropEx };
        }
        #endregion

        /// <summary>
        /// Compares two column lists through FullTextIndexColumnsHandler and returns at most one
        /// DROP statement, then at most one ADD statement, then one ALTER COLUMN statement per
        /// changed column, in that order. withNoPopulation is copied into every action built.
        /// Identical lists give an empty array.
        /// </summary>
        internal static TSqlFragment[] CreateColumnsChangesStatements(
            SchemaObjectName name, IList<FullTextIndexColumn> columns1, IList<FullTextIndexColumn> columns2, bool withNoPopulation = false)
        {
            var statements = new List<TSqlFragment>();

            var columnsHandler = new FullTextIndexColumnsHandler(name, withNoPopulation);

            SelectChanges(columns1, columns2, columnsHandler);

            if (columnsHandler.AlterDropColumn != null)
            {
                statements.Add(columnsHandler.AlterDropColumn);
            }

            if (columnsHandler.AlterAddColumn != null)
            {
                statements.Add(columnsHandler.AlterAddColumn);
            }

            if (columnsHandler.AlterColumns.Count > 0)
            {
                statements.AddRange(columnsHandler.AlterColumns);
            }

            return statements.ToArray();
        }

        /// <summary>
        /// Wraps the option's value in a nullable so callers can tell a missing CHANGE_TRACKING
        /// option (null) from one that is present.
        /// </summary>
        private static ChangeTrackingOption? GetChangeTrackingOption(IList<FullTextIndexOption> options)
        {
            var change = SelectByType<FullTextIndexOption, ChangeTrackingFullTextIndexOption>(options);
            return change == null ? null : (ChangeTrackingOption?)change.Value;
        }

        /// <summary>
        /// Maps a CREATE-time change tracking value to a SET CHANGE_TRACKING action. For example
        /// OffNoPopulation yields SetChangeTrackingOff, so the no-population part is not carried
        /// over; NotSpecified and any unlisted value fall back to AUTO.
        /// </summary>
        private static SimpleAlterFullTextIndexActionKind ConvertToAction(ChangeTrackingOption value)
        {
            switch (value)
            {
                case ChangeTrackingOption.Manual: return SimpleAlterFullTextIndexActionKind.SetChangeTrackingManual;
                case ChangeTrackingOption.Off:
                case ChangeTrackingOption.OffNoPopulation: return SimpleAlterFullTextIndexActionKind.SetChangeTrackingOff;
                case ChangeTrackingOption.NotSpecified:
                case ChangeTrackingOption.Auto: return SimpleAlterFullTextIndexActionKind.SetChangeTrackingAuto;
                default: return SimpleAlterFullTextIndexActionKind.SetChangeTrackingAuto;
            }
        }

        /// <summary>
        /// Builds one ALTER FULLTEXT INDEX on the table with a single SET CHANGE_TRACKING action;
        /// called for a fresh index, for changed or added options, and for removed ones.
        /// </summary>
        private static AlterFullTextIndexStatement CreateAlterChangeTrackingStatement(
            SchemaObjectName name, ChangeTrackingOption changeTrackingOption)
        {
            var alterIndex = AlterFullTextIndexExpression.CreateAlterStatement(name);
            alterIndex.Action = new SimpleAlterFullTextIndexAction()
            {
                ActionKind = ConvertToAction(changeTrackingOption),
            };
            return alterIndex;
        }

        /// <summary>
        /// The parsed option node itself is attached to the action, so an OFF setting or a named
        /// property list is written as it was parsed.
        /// </summary>
        private static AlterFullTextIndexStatement CreateAlterSearchPropertyListStatement(
            SchemaObjectName name, SearchPropertyListFullTextIndexOption searchPropertyListOption)
        {
            var alterIndex = AlterFullTextIndexExpression.CreateAlterStatement(name);
            alterIndex.Action = new SetSearchPropertyListAlterFullTextIndexAction()
            {
                SearchPropertyListOption = searchPropertyListOption
            };
            return alterIndex;
        }

        /// <summary>
        /// Like the property-list builder, reuses the given stop-list option node as the action's
        /// setting.
        /// </summary>
        private static AlterFullTextIndexStatement CreateAlterStopListStatement(
            SchemaObjectName name, StopListFullTextIndexOption stopListFullTextIndexOption)
        {
            var alterIndex = AlterFullTextIndexExpression.CreateAlterStatement(name);
            alterIndex.Action = new SetStopListAlterFullTextIndexAction()
            {
                StopListOption = stopListFullTextIndexOption
            };

            return alterIndex;
        }

        /// <summary>
        /// Collects column differences keyed by lower-cased column name. Additions and removals are
        /// batched into one statement each, created on the first call, while each changed column
        /// gets its own statement; CreateColumnsChangesStatements reads the three results
        /// afterwards.
        /// </summary>
        private class FullTextIndexColumnsHandler : IValuesHandler<string, FullTextIndexColumn>
        {
            private readonly SchemaObjectName m_name;
            private readonly bool m_withNoPopulation;
            /// <summary>
            /// Hold the actions of the ADD and DROP statements once created, so later columns are
            /// appended to the same action instead of starting another statement.
            /// </summary>
            private AddAlterFullTextIndexAction m_addAlterFullTextIndexAction;
            private DropAlterFullTextIndexAction m_dropAlterFullTextIndexAction;

            public AlterFullTextIndexStatement AlterAddColumn { get; private set; }
            public List<AlterFullTextIndexStatement> AlterColumns { get; private set; }
            public AlterFullTextIndexStatement AlterDropColumn { get; private set; }

            public FullTextIndexColumnsHandler(SchemaObjectName name, bool withNoPopulation)
            {
                m_name = name;
                m_withNoPopulation = withNoPopulation;
                AlterColumns = new List<AlterFullTextIndexStatement>();
            }

            #region Implementation of IValuesHandler<string,FullTextIndexColumn>

            /// <summary>
            /// Lower-casing makes matching ignore case, so column Title in one version matches
            /// title in the other.
            /// </summary>
            public string GetKey(ValueEntry<FullTextIndexColumn> value)
            {
                return value.Entry.Name.Value.ToLower();
            }

            /// <summary>
            /// Returns the first entry whose lower-cased name equals the searched one, or null when
            /// the column exists on one side only.
            /// </summary>
            public FullTextIndexColumn GetMatchingValue(IList<ValueEntry<FullTextIndexColumn>> values, 
                ValueEntry<FullTextIndexColumn> searchedValue)
            {
                var nameValue = GetKey(searchedValue);
                var item = values.Where(c => nameValue.Equals(GetKey(c))).Select(c => c.Entry).FirstOrDefault();
                return item;
            }

            public bool IsValueChanged(FullTextIndexColumn oldValue, FullTextIndexColumn newValue)
            {
                // Only StatisticalSemantics is compared; a matched column with the same setting
                // counts as unchanged and produces no statement.
                return oldValue.StatisticalSemantics != newValue.StatisticalSemantics;
            }

            public void AddNewValue(FullTextIndexColumn newValue)
            {
                // The first added column creates the ADD statement and its action; later ones only
                // append, so adding columns A and B yields one ADD (A, B) statement.
                if (AlterAddColumn == null)
                {
                    AlterAddColumn = AlterFullTextIndexExpression.CreateAlterStatement(m_name);
                    m_addAlterFullTextIndexAction = new AddAlterFullTextIndexAction()
                    {
                        WithNoPopulation = m_withNoPopulation
                    };
                    AlterAddColumn.Action = m_addAlterFullTextIndexAction;
                }

                m_addAlterFullTextIndexAction.Columns.Add(newValue);
            }

            public void AddValueChange(FullTextIndexColumn oldValue, FullTextIndexColumn newValue)
            {
                // Emits one ALTER COLUMN statement per changed column from the new definition; the
                // old value is not used.
                var alterIndex = AlterFullTextIndexExpression.CreateAlterStatement(m_name);
                alterIndex.Action = new AlterColumnAlterFullTextIndexAction()
                {
                    Column = newValue,
                    WithNoPopulation = m_withNoPopulation
                };
                AlterColumns.Add(alterIndex);
            }

            public void AddDropValues(FullTextIndexColumn oldValue)
            {
                // Mirrors AddNewValue: one DROP statement for all removed columns, listing only
                // their names.
                if (AlterDropColumn == null)
                {
                    AlterDropColumn = AlterFullTextIndexExpression.CreateAlterStatement(m_name);
                    m_dropAlterFullTextIndexAction = new DropAlterFullTextIndexAction()
                    {
                        WithNoPopulation = m_withNoPopulation
                    };
                    AlterDropColumn.Action = m_dropAlterFullTextIndexAction;
                }

                m_dropAlterFullTextIndexAction.Columns.Add(oldValue.Name);
            }

            #endregion
        }

        /// <summary>
        /// Collects option differences keyed by option kind, adding one ALTER statement per added,
        /// changed or removed option, in the order they are reported, to Statements.
        /// </summary>
        private class FullTextIndexOptionsHandler : IValuesHandler<FullTextIndexOptionKind, FullTextIndexOption>
        {
            private readonly SchemaObjectName m_name;

            public List<AlterFullTextIndexStatement> Statements { get; private set; }

            public FullTextIndexOptionsHandler(SchemaObjectName name)
            {
                m_name = name;
                Statements = new List<AlterFullTextIndexStatement>();
            }

            #region Implementation of IValuesHandler<FullTextIndexOptionKind,FullTextIndexOption>

            public FullTextIndexOptionKind GetKey(ValueEntry<FullTextIndexOption> value)
            {
                return value.Entry.OptionKind;
            }

            public FullTextIndexOption GetMatchingValue(IList<ValueEntry<FullTextIndexOption>> values, ValueEntry<FullTextIndexOption> searchedValue)
            {
                var nameValue = searchedValue.Entry.OptionKind;
                var item = values.Where(v => v.Entry.OptionKind == nameValue).Select(v => v.Entry).FirstOrDefault();
                return item;
            }

            public bool IsValueChanged(FullTextIndexOption oldValue, FullTextIndexOption newValue)
            {
                // Only change tracking, search property list and stop list are compared; any other
                // kind reports no change. Change tracking is normalised first, so an old
                // NotSpecified and a new AUTO count as equal. The casts rely on both values having
                // the same kind, which matching by OptionKind ensures.
                switch (oldValue.OptionKind)
                {
                    case FullTextIndexOptionKind.ChangeTracking:
                        var oldChange = NormalizeChangeTrackingOption(((ChangeTrackingFullTextIndexOption)oldValue).Value);
                        var newChange = NormalizeChangeTrackingOption(((ChangeTrackingFullTextIndexOption)newValue).Value);
                        return oldChange != newChange;
                    case FullTextIndexOptionKind.SearchPropertyList:
                        var oldSearchList = ((SearchPropertyListFullTextIndexOption)oldValue);
                        var newSearchList = ((SearchPropertyListFullTextIndexOption)newValue);
                        return (oldSearchList.IsOff != newSearchList.IsOff) || !ValuesEqual(oldSearchList.PropertyListName, newSearchList.PropertyListName);
                    case FullTextIndexOptionKind.StopList:
                        var oldStopList = ((StopListFullTextIndexOption)oldValue);
                        var newStopList = ((StopListFullTextIndexOption)newValue);
                        return (oldStopList.IsOff != newStopList.IsOff) || !ValuesEqual(oldStopList.StopListName, newStopList.StopListName);
                }

                return false;
            }

            public void AddNewValue(FullTextIndexOption newValue)
            {
                // Emits the statement that sets the new value, and ignores option kinds other than
                // the three handled. Change tracking is normalised before conversion, so
                // NotSpecified becomes AUTO.
                switch (newValue.OptionKind)
                {
                    case FullTextIndexOptionKind.ChangeTracking:
                        var changeTracking = NormalizeChangeTrackingOption(((ChangeTrackingFullTextIndexOption)newValue).Value);
                        var statementChange = CreateAlterChangeTrackingStatement(m_name, changeTracking);
                        Statements.Add(statementChange);
                        break;
                    case FullTextIndexOptionKind.SearchPropertyList:
                        var searchList = (SearchPropertyListFullTextIndexOption)newValue;
                        var statementSearch = CreateAlterSearchPropertyListStatement(m_name, searchList);
                        Statements.Add(statementSearch);
                        break;
                    case FullTextIndexOptionKind.StopList:
                        var stopList = (StopListFullTextIndexOption)newValue;
                        var statementStop = CreateAlterStopListStatement(m_name, stopList);
                        Statements.Add(statementStop);
                        break;
                }
            }

            public void AddValueChange(FullTextIndexOption oldValue, FullTextIndexOption newValue)
            {
                // A changed option is written just like a new one, as a SET of its new value, so
                // the old value is not needed.
                AddNewValue(newValue);
            }

            /// <summary>
            /// A removed option is reset explicitly: change tracking is set AUTO, and property or
            /// stop lists are set OFF, rather than left at their previous values.
            /// </summary>
            public void AddDropValues(FullTextIndexOption oldValue)
            {
                switch (oldValue.OptionKind)
                {
                    case FullTextIndexOptionKind.ChangeTracking:
                        var statementChange = CreateAlterChangeTrackingStatement(m_name, ChangeTrackingOption.Auto);
                        Statements.Add(statementChange);
                        break;
                    case FullTextIndexOptionKind.SearchPropertyList:
                        var statementSearch = CreateAlterSearchPropertyListStatement(m_name, new SearchPropertyListFullTextIndexOption()
                        {
                            OptionKind = FullTextIndexOptionKind.SearchPropertyList,
                            IsOff = true
                        });
                        Statements.Add(statementSearch);
                        break;
                    case FullTextIndexOptionKind.StopList:
                        var statementStop = CreateAlterStopListStatement(m_name, new StopListFullTextIndexOption()
                        {
                            OptionKind = FullTextIndexOptionKind.SearchPropertyList,
                            IsOff = true
                        });
                        Statements.Add(statementStop);
                        break;
                }
            }

            #endregion

            private static ChangeTrackingOption NormalizeChangeTrackingOption(ChangeTrackingOption value)
            {
                // Maps NotSpecified to AUTO and returns every other value unchanged, so both
                // comparisons and emitted statements treat an unspecified setting as AUTO.
                return (value == ChangeTrackingOption.NotSpecified) ? ChangeTrackingOption.Auto : value;
            }
        }
    }
}
