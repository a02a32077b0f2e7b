using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using Microsoft.SqlServer.TransactSql.ScriptDom;

    /// <summary>
    /// Represents an expression related to the create statement of the credential statement for the given object in a database
    /// </summary>
    internal class CreateCredentialExpression : BaseExpression
    {
        /// <summary>
        /// The create credential statement which represents this expression
        /// </summary>
        private readonly CreateCredentialStatement m_statement;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateCredentialExpression"/> class.
        /// </summary>
        /// <param name="statement">The create credential statement which represents this expression</param>
        /// <param name="qualifiedName">The qualified name of the object</param>
        public CreateCredentialExpression(CreateCredentialStatement statement, ServerLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.Credential)
        {
            m_statement = statement;
        }

        /// <summary>
        /// Creates a set of alter statements for the current object
        /// </summary>
        /// <param name="options">An object that specifies what options should be applied during build process</param>
        /// <returns>A statement that represents the new object</returns>
        protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            // The alter statement's identity and secret are taken from the desired definition, so
            // running it leaves the credential matching this create statement.
            var statement = AlterCredentialExpression.CreateAlterStatement(m_statement.Name);
            statement.Identity = m_statement.Identity;
            statement.Secret = m_statement.Secret;

            return new[] { statement };
        }

        /// <summary>
        /// Creates an alter statement based on the differences between the passed in object and the current one
        /// </summary>
        /// <param name="sqlGenerator">Instance of <see cref="ISqlGenerator"/> which is used for generating SQL script for different parts of the create, alter and drop statements (e.g. Literal, Identifier, etc.).</param>
        /// <param name="oldExpression">The object to compare the current one to</param>
        /// <param name="options">An object that specifies what options should be applied during build process</param>
        /// <returns>A statement that changes the passed in object to be the same as the current one</returns>
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            // The old expression is assumed to wrap a CREATE CREDENTIAL statement; any other
            // statement type makes this cast throw.
            CreateCredentialStatement oldStatement = (CreateCredentialStatement)oldExpression.OriginalStatement;

            // The difference between the old and the desired credential is worked out in the
            // shared credential alter helper.
            return AlterCredentialExpression.EvalAlterStatements(sqlGenerator, oldStatement, m_statement);
        }

        /// <summary>
        /// Creates a set of drop statements for the current object
        /// </summary>
        /// <param name="sqlGenerator">Instance of <see cref="ISqlGenerator"/> which is used for generating SQL script for different parts of the create, alter and drop statements (e.g. Literal, Identifier, etc.).</param>
        /// <param name="options">An object that specifies what options should be applied during build process</param>
        /// <returns>A statement that deletes the current object</returns>
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            // A credential is dropped by name only; the identity and secret play no part in the
            // drop.
            var dropStatement = new DropCredentialStatement { Name = m_statement.Name };

            return new[] { dropStatement };
        }
    } // End class CreateCredentialExpression
} // End namespace
