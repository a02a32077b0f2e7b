using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using Microsoft.SqlServer.TransactSql.ScriptDom;

    /// <summary>
    /// Represents an expression related to the create statement of the contract statement for a given object in a database
    /// </summary>
    internal class CreateContractExpression : BaseExpression
    {
        /// <summary>
        /// The create statement which represents this expression
        /// </summary>
        private readonly CreateContractStatement m_statement;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateContractExpression"/> class.
        /// </summary>
        /// <param name="statement">The create statement which represents this expression</param>
        /// <param name="qualifiedName">The qualified name of the object</param>
        public CreateContractExpression(CreateContractStatement statement, IObjectName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Contract)
        {
            // Kept so the drop statement can reuse the contract's parsed name.
            m_statement = statement;
        }

        /// <summary>
        /// A contract gets only a drop script here; no alter is produced.
        /// </summary>
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            // The drop names only the contract; its message types are not listed.
            var dropStatement = new DropContractStatement
            {
                Name = m_statement.Name
            };

            return new[] { dropStatement };
        }
    } // End class CreateContractExpression
} // End namespace
