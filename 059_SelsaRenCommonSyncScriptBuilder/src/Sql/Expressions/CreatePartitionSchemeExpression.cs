/*
 * Maps a CREATE PARTITION SCHEME statement to a DROP PARTITION SCHEME, or to a drop followed by
 * the original CREATE when the scheme has to be rebuilt. There is no in-place alter: any
 * difference in the ALL flag, the partition function or the file group list causes the whole
 * scheme to be dropped and recreated. File groups are compared by passing both lists to
 * SelectChanges with a FileGroupsHandler, which only counts reported additions, changes and drops.
 * A nonzero count means the schemes differ.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Handles all CREATE PARTITION SCHEME scripts.
    /// </summary>
    internal class CreatePartitionSchemeExpression : BaseExpression
    {
        private readonly CreatePartitionSchemeStatement m_statement;

        /// <summary>
        /// Creates a new instance of the CreatePartitionSchemeExpression class.
        /// </summary>
        /// <param name="statement">The statement of the expression.</param>
        /// <param name="qualifiedName">The qualified name of the partition scheme.</param>
        public CreatePartitionSchemeExpression(CreatePartitionSchemeStatement statement, DatabaseLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.PartitionScheme)
        {
            m_statement = statement;
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            DropPartitionSchemeStatement dropStatement = CreateDropStatement();
            // The drop must come before the CREATE, because a scheme of the same name cannot be
            // created while the old one still exists; the parsed statement itself is reused as the
            // create.
            return new TSqlFragment[] { dropStatement, m_statement };
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            var oldStatement = (CreatePartitionSchemeStatement)oldExpression.OriginalStatement;
            // Identical schemes need no statements, signalled by null.
            if (ValuesEqual(sqlGenerator, oldStatement, m_statement))
            {
                return null;
            }

            // Any difference falls back to the full drop and recreate.
            return CreateAlterStatements(options);
        }

        /// <inheritdoc />
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            DropPartitionSchemeStatement dropStatement = CreateDropStatement();
            return new DropPartitionSchemeStatement[] { dropStatement };
        }

        /// <summary>
        /// Shared by the rebuild and the plain drop paths, so both drop the scheme under the same
        /// name.
        /// </summary>
        private DropPartitionSchemeStatement CreateDropStatement()
        {
            DropPartitionSchemeStatement dropStatement = new DropPartitionSchemeStatement
                                                             {
                                                                 Name = m_statement.Name
                                                             };
            return dropStatement;
        }

        /// <summary>
        /// Checks if two partition scheme statements are equal.
        /// </summary>
        /// <param name="statement1">First statement.</param>
        /// <param name="statement2">Second statement.</param>
        /// <returns>True if statement are equal, false otherwise.</returns>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, CreatePartitionSchemeStatement statement1, CreatePartitionSchemeStatement statement2)
        {
            // ALL TO a single file group and a per-partition list count as different, even if they
            // name the same groups.
            if (statement1.IsAll != statement2.IsAll)
            {
                return false;
            }

            // A scheme moved to another partition function counts as different.
            if (!ValuesEqual(statement1.PartitionFunction, statement2.PartitionFunction, false))
            {
                return false;
            }

            var fileGroupsHandler = new FileGroupsHandler(sqlGenerator);
            // If SelectChanges reports even one addition, change or drop, HasChanges becomes true
            // and the schemes count as unequal.
            SelectChanges(statement1.FileGroups, statement2.FileGroups, fileGroupsHandler);
            return !fileGroupsHandler.HasChanges;
        }

        /// <summary>
        /// Handles changes in partition scheme file groups.
        /// </summary>
        private class FileGroupsHandler : IValuesHandler<string, IdentifierOrValueExpression>
        {
            /// <summary>
            /// Number of differences reported so far; only whether it is above zero is used.
            /// </summary>
            private int m_changes;
            private ISqlGenerator m_sqlGenerator;

            /// <summary>
            /// Gets if any partition scheme file group changes have been detected.
            /// </summary>
            public bool HasChanges
            {
                get { return m_changes > 0; }
            }

            /// <summary>
            /// Creates a new instance of the FileGroupsHandler class.
            /// </summary>
            /// <param name="sqlGenerator"></param>
            public FileGroupsHandler(ISqlGenerator sqlGenerator)
            {
                m_sqlGenerator = sqlGenerator;
            }

            /// <inheritdoc />
            public string GetKey(ValueEntry<IdentifierOrValueExpression> value)
            {
                // Keys are the file group rendered as SQL text.
                return BuildSqlFragmentString(m_sqlGenerator, value.Entry);
            }

            /// <inheritdoc />
            public IdentifierOrValueExpression GetMatchingValue(IList<ValueEntry<IdentifierOrValueExpression>> values, ValueEntry<IdentifierOrValueExpression> searchedValue)
            {
                // Returns the first entry equal to the searched one, or null when none matches.
                return (from val in values where ValuesEqual(val.Entry, searchedValue.Entry) select val.Entry).FirstOrDefault();
            }

            /// <inheritdoc />
            public bool IsValueChanged(IdentifierOrValueExpression oldValue, IdentifierOrValueExpression newValue)
            {
                return !ValuesEqual(oldValue, newValue);
            }

            /// <inheritdoc />
            public void AddNewValue(IdentifierOrValueExpression newValue)
            {
                // Added, changed and dropped file groups are counted alike, and the value itself
                // is not kept.
                m_changes++;
            }

            /// <inheritdoc />
            public void AddValueChange(IdentifierOrValueExpression oldValue, IdentifierOrValueExpression newValue)
            {
                m_changes++;
            }

            /// <inheritdoc />
            public void AddDropValues(IdentifierOrValueExpression oldValue)
            {
                m_changes++;
            }
        }
    }
}
