/*
 * Maps a CREATE PARTITION FUNCTION statement to ALTER PARTITION FUNCTION statements, one per
 * boundary value, plus a DROP PARTITION FUNCTION. Each boundary becomes a SPLIT RANGE when added
 * and a MERGE RANGE when removed. To compare with an old definition, the old and new boundary
 * lists are passed to SelectChanges together with a BoundaryContainer, which keys boundaries by
 * their generated SQL text and collects the ones to drop and to add. The alter statements are then
 * built from those two lists.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Handles all CREATE PARTITION FUNCTION scripts.
    /// </summary>
    internal class CreatePartitionFunctionExpression : BaseExpression
    {
        private readonly CreatePartitionFunctionStatement m_statement;

        /// <summary>
        /// Creates a new instance of the CreatePartitionFunctionExpression class.
        /// </summary>
        /// <param name="statement">The statement of the expression.</param>
        /// <param name="qualifiedName">The qualified name of the partition function.</param>
        public CreatePartitionFunctionExpression(CreatePartitionFunctionStatement statement, DatabaseLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.PartitionFunction)
        {
            m_statement = statement;
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            // Every boundary of the definition is emitted as a split, one statement each; with no
            // boundaries this yields an empty array, not null.
            return
                m_statement.BoundaryValues.Select(val => CreateAlterStatement(val, true))
                    .Cast<TSqlFragment>()
                    .ToArray();
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var oldStatement = (CreatePartitionFunctionStatement)oldExpression.OriginalStatement;
            var boundryContainer = new BoundaryContainer(sqlGenerator);

            // Only the container's DropValues and NewValues are read after this call.
            SelectChanges(oldStatement.BoundaryValues, m_statement.BoundaryValues, boundryContainer);
            var statements = new List<TSqlFragment>();

            // Merges are emitted before splits. For example, if boundaries (10, 20, 30) become
            // (10, 25, 30), with 20 in DropValues and 25 in NewValues, the output is MERGE RANGE
            // (20) followed by SPLIT RANGE (25).
            statements.AddRange(boundryContainer.DropValues.Select(dropVal => CreateAlterStatement(dropVal, false)));
            statements.AddRange(boundryContainer.NewValues.Select(newVal => CreateAlterStatement(newVal, true)));

            return statements.ToArray();
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropStatement = new DropPartitionFunctionStatement { Name = m_statement.Name };
            return new DropPartitionFunctionStatement[] { dropStatement };
        }

        /// <summary>
        /// isSplit true gives SPLIT RANGE on the boundary and false gives MERGE RANGE; the function
        /// name always comes from this definition.
        /// </summary>
        private AlterPartitionFunctionStatement CreateAlterStatement(ScalarExpression val, bool isSplit = false)
        {
            return new AlterPartitionFunctionStatement
                       {
                           Name = m_statement.Name,
                           Boundary = val,
                           IsSplit = isSplit
                       };
        }

        /// <summary>
        /// Handles boundary value changes of partition fucntion.
        /// </summary>
        private class BoundaryContainer : IValuesHandler<string, ScalarExpression>
        {
            /// <summary>
            /// Generator used to render boundary expressions as SQL text, both for keys and for
            /// equality checks.
            /// </summary>
            private ISqlGenerator m_sqlGenerator;
            public List<ScalarExpression> NewValues { get; private set; }
            public List<ScalarExpression> DropValues { get; private set; }

            public BoundaryContainer(ISqlGenerator sqlGenerator)
            {
                NewValues = new List<ScalarExpression>();
                DropValues = new List<ScalarExpression>();
                m_sqlGenerator = sqlGenerator;
            }

            /// <inheritdoc />
            public string GetKey(ValueEntry<ScalarExpression> value)
            {
                // Keys are the rendered SQL text, so two boundaries written identically share a
                // key regardless of their parse trees.
                return BuildSqlFragmentString(m_sqlGenerator, value.Entry);
            }

            /// <inheritdoc />
            public ScalarExpression GetMatchingValue(IList<ValueEntry<ScalarExpression>> values, ValueEntry<ScalarExpression> searchedValue)
            {
                // Returns the first entry equal to the searched one, or null when none matches.
                return (from val in values where ValuesEqual(m_sqlGenerator, val.Entry, searchedValue.Entry) select val.Entry).FirstOrDefault();
            }

            /// <inheritdoc />
            public bool IsValueChanged(ScalarExpression oldValue, ScalarExpression newValue)
            {
                return !ValuesEqual(m_sqlGenerator, oldValue, newValue);
            }

            /// <inheritdoc />
            public void AddNewValue(ScalarExpression newValue)
            {
                NewValues.Add(newValue);
            }

            /// <inheritdoc />
            public void AddValueChange(ScalarExpression oldValue, ScalarExpression newValue)
            {
                // This container records boundaries only as added or dropped; it throws
                // NotSupportedException if called.
                throw new System.NotSupportedException();
            }

            /// <inheritdoc />
            public void AddDropValues(ScalarExpression oldValue)
            {
                DropValues.Add(oldValue);
            }
        }
    }
}
