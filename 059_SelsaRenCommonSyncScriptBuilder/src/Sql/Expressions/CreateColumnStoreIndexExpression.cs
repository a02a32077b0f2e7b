using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using System;
    
    using Microsoft.SqlServer.TransactSql.ScriptDom;

    /// <summary>
    /// Represents an expression related to the column store create index statement
    /// </summary>
    internal class CreateColumnStoreIndexExpression : BaseExpression
    {
        /// <summary>
        /// The statement which represents this expression
        /// </summary>
        private readonly CreateColumnStoreIndexStatement m_statement;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateColumnStoreIndexExpression"/> class.
        /// </summary>
        /// <param name="statement">The statement which represents this expression</param>
        /// <param name="qualifiedName">The qualified name of the object</param>
        public CreateColumnStoreIndexExpression(CreateColumnStoreIndexStatement statement, IObjectName qualifiedName)
            : base(statement, qualifiedName, ObjectType.ColumnStoreIndex)
        {
            // Kept because the drop needs both the index name and the table it is on.
            m_statement = statement;
        }

        /// <summary>
        /// An index name is only unique within its table, so DROP INDEX must name both the index
        /// and the table.
        /// </summary>
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropIndexStatement = new DropIndexStatement();
            // The drop has exactly one clause: this index on the table named in its ON clause.
            dropIndexStatement.DropIndexClauses.Add(new DropIndexClause { Index = m_statement.Name, Object = m_statement.OnName });

            return new[] { dropIndexStatement };
        }
    } // End class CreateColumnStoreIndexExpression
} // End namespace
