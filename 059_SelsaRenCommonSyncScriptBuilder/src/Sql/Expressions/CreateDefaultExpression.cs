using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using Microsoft.SqlServer.TransactSql.ScriptDom;

    /// <summary>
    /// Represents an expression related to the create statement of the default statement for a given object in a database
    /// </summary>
    internal class CreateDefaultExpression : BaseExpression
    {
        /// <summary>
        /// The create default statement which represents this expression
        /// </summary>
        private readonly CreateDefaultStatement m_statement;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateDefaultExpression"/> class.
        /// </summary>
        /// <param name="statement">The create default statement which represents this expression</param>
        /// <param name="qualifiedName">The qualified name of the object</param>
        public CreateDefaultExpression(CreateDefaultStatement statement, IObjectName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Default)
        {
            // Kept so the drop statement can reuse the parsed name node of the create statement.
            m_statement = statement;
        }

        /// <summary>
        /// Builds a single DROP DEFAULT for the name given in the create statement.
        /// </summary>
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            var dropStatement = new DropDefaultStatement();
            // The drop lists exactly one object, the default this expression was built from.
            dropStatement.Objects.Add(m_statement.Name);

            return new []{dropStatement};
        }
    } // End class CreateDefaultExpression
} // End namespace
