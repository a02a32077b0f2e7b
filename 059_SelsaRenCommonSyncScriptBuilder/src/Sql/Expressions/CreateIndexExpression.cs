/*
 * Wraps a parsed CREATE INDEX and decides how to move an existing index to it. The first way is an
 * in-place ALTER INDEX … REBUILD carrying only the options that changed. The second is to drop the
 * index and run the new CREATE. Pairing in place needs the same unique and clustered flags, plus
 * identical key columns, filter, include columns, FILESTREAM and filegroup or partition placement.
 * Column dependencies are registered whenever the index is built from scratch, so its columns are
 * ordered before it. Option differences go through a nested handler that gathers added or changed
 * options and ignores removed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    internal class CreateIndexExpression : BaseExpression
    {
        private readonly CreateIndexStatement m_statement;
        /// <summary>
        /// Kept for its schema and table parts, which name the owning table when column
        /// dependencies are built.
        /// </summary>
        private readonly TableLevelName m_name;

        public CreateIndexExpression(CreateIndexStatement statement,  TableLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Index)
        {
            m_statement = statement;
            m_name = qualifiedName;
        }

        internal override bool CanBeUsedAsPair(ISqlGenerator sqlGenerator, BaseExpression oldExpression)
        {
            // Assumes the old expression also wraps a CREATE INDEX; any other statement type
            // throws InvalidCastException.
            CreateIndexStatement oldStatement = (CreateIndexStatement)oldExpression.OriginalStatement;
            // A change to the unique or clustered flags rules out a rebuild, whatever the other
            // parts are.
            if (!TypeEqual(oldStatement, m_statement))
                return false;
            return IsAlterable(sqlGenerator, oldStatement, m_statement);
        }

        internal override void EvalAdditionalDependencies(INamesResolver resolver, ISqlGenerator sqlGenerator, StatementType type, BaseExpression oldExpression = null)
        {
            switch (type)
            {
                case StatementType.Create:
                    AddColumnsDependencies(resolver, type);
                    break;
                case StatementType.Alter:
                    {
                        // An alter with no old expression is treated as a create, so the columns
                        // must exist first. When an old index is present, column dependencies are
                        // added only if the index is dropped and recreated.
                        if (oldExpression == null)
                        {
                            AddColumnsDependencies(resolver, StatementType.Create);
                            break;
                        }

                        // If the pair cannot be altered in place, the index is recreated, so its
                        // columns are registered as for a create.
                        if (!CanBeUsedAsPair(sqlGenerator, oldExpression))
                            AddColumnsDependencies(resolver, StatementType.Create);
                        break;
                    }
                case StatementType.Drop:
                    AddColumnsDependencies(resolver, type);
                    break;
            }
        }

        private void AddColumnsDependencies(INamesResolver resolver, StatementType type)
        {
            // The table name is resolved with the same statement type that is passed down, so the
            // column names are created in that context.
            var tableName = resolver.CreateSchemaLevelName(ObjectType.Table, m_name.Schema, m_name.Table, type);
            foreach (ColumnWithSortOrder columnWithSortOrder in m_statement.Columns)
            {
                // Each key column becomes a dependency that may resolve to either a table column
                // or a table constraint.
                AddDependency(new DependentExpression(resolver.CreateTableLevelName(ObjectType.TableConstraint | ObjectType.TableColumn, tableName, columnWithSortOrder.Column.MultiPartIdentifier, type)));
            }
            // Include columns are registered like key columns, because the index references them
            // too.
            foreach (ColumnReferenceExpression includeColumn in m_statement.IncludeColumns)
            {
                AddDependency(new DependentExpression(resolver.CreateTableLevelName(ObjectType.TableConstraint | ObjectType.TableColumn, tableName, includeColumn.MultiPartIdentifier, type)));
            }
        }

        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            // DROP_EXISTING belongs only to CREATE INDEX, so it is filtered out before building an
            // ALTER.
            var indexOptions = m_statement.IndexOptions.Where(o => IsAllowedAlterOption(o)).ToList();
            // If only DROP_EXISTING was present, or no options at all, no ALTER is produced.
            if (indexOptions.Count == 0)
                return null;

            AlterIndexStatement alterStatement = CreateAlterIndexStatement(m_statement.Name, m_statement.OnName, indexOptions);
            return new[] { alterStatement };
        }

        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            CreateIndexStatement oldStatement = (CreateIndexStatement)oldExpression.OriginalStatement;
            if (CanBeUsedAsPair(sqlGenerator, oldExpression))
            {
                // Compares old and new options and rebuilds with only the differences. A null
                // result means the options match and nothing is emitted.
                AlterIndexStatement alterStatement = CreateAlterStatement(sqlGenerator, AlterIndexType.Rebuild, m_statement.Name, m_statement.OnName, oldStatement.IndexOptions, m_statement.IndexOptions);
                if (alterStatement != null)
                    return new[] { alterStatement };
                else
                    return null;
            }
            else
                return RecreateIndex(m_statement);
        }

        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            DropIndexStatement statement = new DropIndexStatement();
            // DROP INDEX needs both the index name and its table, so the clause carries both.
            statement.DropIndexClauses.Add(new DropIndexClause() { Index = m_statement.Name, Object = m_statement.OnName });
            return new[] { statement };
        }

        internal static AlterIndexStatement CreateAlterStatement(ISqlGenerator sqlGenerator, AlterIndexType alterIndexType, Identifier name, SchemaObjectName onName, IList<IndexOption> oldIndexOptions, IList<IndexOption> newIndexOptions)
        {
            // A fresh handler per call keeps AlterOptions from mixing the results of different
            // indexes.
            var handler = new IndexOptionsHandler(sqlGenerator);
            SelectChanges(oldIndexOptions, newIndexOptions, handler);
            // For example, an old FILLFACTOR of 90 against a new one of 80 puts the new option in
            // AlterOptions. That leads to a REBUILD with that single option.
            if (handler.AlterOptions.Count > 0)
                return CreateAlterIndexStatement(name, onName, handler.AlterOptions);
            else
                return null;
        }

        private static bool IsAllowedAlterOption(IndexOption option)
        {
            return option.OptionKind != IndexOptionKind.DropExisting;
        }

        /// <summary>
        /// Callback set for SelectChanges. Options are keyed and matched by kind, compared by value
        /// through the SQL generator, and accepted into AlterOptions unless they are DROP_EXISTING.
        /// </summary>
        private class IndexOptionsHandler : IValuesHandler<IndexOptionKind, IndexOption>
        {
            private readonly ISqlGenerator m_sqlGenerator;
            public List<IndexOption> AlterOptions { get; private set; }

            public IndexOptionsHandler(ISqlGenerator sqlGenerator)
            {
                AlterOptions = new List<IndexOption>();
                m_sqlGenerator = sqlGenerator;
            }

            public IndexOptionKind GetKey(ValueEntry<IndexOption> value)
			{
                return value.Entry.OptionKind;
            }

            public IndexOption GetMatchingValue(IList<ValueEntry<IndexOption>> values, ValueEntry<IndexOption> searchedValue)
            {
                // Takes the first entry of the same kind, or null when the other list has no
                // option of that kind.
                return values.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).Select(v => v.Entry).FirstOrDefault();
            }

            public bool IsValueChanged(IndexOption oldValue, IndexOption newValue)
            {
                // Uses the shared option comparison, so a changed value is found even when the
                // kind matches.
                return !ValuesEqual(m_sqlGenerator, oldValue, newValue);
            }

            public void AddNewValue(IndexOption newValue)
            {
                if (!IsAllowedAlterOption(newValue))
                    return;

                AlterOptions.Add(newValue);
            }

            public void AddValueChange(IndexOption oldValue, IndexOption newValue)
            {
                if (!IsAllowedAlterOption(newValue))
                    return;

                // Only the new value matters, because REBUILD sets the option outright rather than
                // applying a delta.
                AlterOptions.Add(newValue);
            }
            public void AddDropValues(IndexOption oldValue)
            {
                // did not find a way to drop index options, so just ignore the drops
            }

        }

        private bool IsAlterable(ISqlGenerator sqlGenerator, CreateIndexStatement oldStatement, CreateIndexStatement newStatement)
        {
            // Any difference in the checks below means the index structure changed, which REBUILD
            // cannot express, so it is recreated.
            if (!ValuesEqual(oldStatement.FileStreamOn, newStatement.FileStreamOn))
                return false;

            if (!ValuesEqual(sqlGenerator, oldStatement.Columns, newStatement.Columns))
                return false;

            if (!ValuesEqual(sqlGenerator, oldStatement.FilterPredicate, newStatement.FilterPredicate))
                return false;

            if (!ValuesEqual(sqlGenerator, oldStatement.IncludeColumns, newStatement.IncludeColumns))
                return false;

            if (!ValuesEqual(oldStatement.OnFileGroupOrPartitionScheme, newStatement.OnFileGroupOrPartitionScheme))
                return false;

            // A difference in whether the parser converted old-style syntax is also treated as a
            // structural change.
            if (oldStatement.Translated80SyntaxTo90 != newStatement.Translated80SyntaxTo90)
                return false;

            return true;
        }

        private static AlterIndexStatement CreateAlterIndexStatement(Identifier name, SchemaObjectName onName, IList<IndexOption> options)
        {
            AlterIndexStatement statement = new AlterIndexStatement();
            statement.Name = name;
            statement.OnName = onName;
            // Always a REBUILD across all partitions, so the options reach the whole index
            // whatever the caller requested.
            statement.AlterIndexType = AlterIndexType.Rebuild;
            statement.Partition = new PartitionSpecifier() { All = true };
            AddToList(statement.IndexOptions, options);
            return statement;
        }

        /// <summary>
        /// Indexes are equal if their unique and clustered states are equal
        /// </summary>
        private static bool TypeEqual(CreateIndexStatement oldStatement, CreateIndexStatement statement)
        {
            // Uniqueness or clustering cannot be switched by REBUILD, so either mismatch makes the
            // pair unusable.
            if (oldStatement.Unique != statement.Unique)
                return false;
            
            if (oldStatement.Clustered != statement.Clustered)
                return false;

            return true;
        }

        private TSqlFragment[] RecreateIndex(CreateIndexStatement statement)
        {
            DropIndexStatement dropStatement = new DropIndexStatement();
            dropStatement.DropIndexClauses.Add(new DropIndexClause() { Object = statement.OnName, Index = statement.Name });
            // The new CREATE statement is returned as parsed, right after the drop, so the index
            // is rebuilt exactly as scripted.
            return new TSqlFragment[] { dropStatement, statement };
        }

        private bool ValuesEqual(ISqlGenerator sqlGenerator, BooleanExpression onFileGroupOrPartitionScheme1, BooleanExpression onFileGroupOrPartitionScheme2)
        {
            // Predicates are compared by their generated SQL text, so differences the generator
            // renders identically count as equal.
            string str1 = BuildSqlFragmentString(sqlGenerator, onFileGroupOrPartitionScheme1);
            string str2 = BuildSqlFragmentString(sqlGenerator, onFileGroupOrPartitionScheme2);
            return StringsEqual(str1, str2, false);
        }

        private bool ValuesEqual(ISqlGenerator sqlGenerator, IList<ColumnReferenceExpression> columns1, IList<ColumnReferenceExpression> columns2)
        {
            if (columns1 == null || columns2 == null)
                return columns1 == columns2;

            // Different include-column counts fail quickly, before the per-column matching.
            if (columns1.Count != columns2.Count)
                return false;

            List<ColumnReferenceExpression> changedOrNew = new List<ColumnReferenceExpression>();
            // Each column is keyed by its rendered text and matched by value against the other
            // list. The lists are equal only when no column is left unmatched.
            AddChangedOrNewToList(columns1, columns2, changedOrNew,
                (ind, v) => BuildSqlFragmentString(sqlGenerator, v),
                (vals, v) => vals.Where(val => ValuesEqual(sqlGenerator, val.Entry, v.Entry)).FirstOrDefault() != null,
                null);

            return changedOrNew.Count == 0;
        }

    }
}
