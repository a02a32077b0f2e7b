#region Using Directives

using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

#endregion

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// TSql XML schema collection 'create' statement expression class.
    /// </summary>
    internal class CreateXmlSchemaCollectionExpression : BaseExpression
    {
        private readonly CreateXmlSchemaCollectionStatement m_statement;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="statement">TSql 'create' statement.</param>
        /// <param name="qualifiedName">Qualified name of object.</param>
        public CreateXmlSchemaCollectionExpression(CreateXmlSchemaCollectionStatement statement, SchemaLevelName qualifiedName)
            : base(statement, qualifiedName, ObjectType.XmlSchemaCollection)
        {
            m_statement = statement;
        }

		protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
		{
			// Altering XML schema collection is implemented by drop and create statements
			DropXmlSchemaCollectionStatement dropStatement = CreateDropStatement();
		    TSqlFragment[] alterStatements = {dropStatement, m_statement};
			return alterStatements;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			var oldStatement = (CreateXmlSchemaCollectionStatement) oldExpression.OriginalStatement;
			// Returning null means no statements are needed because the schema content is the
			// same.
			if (ValuesEqual(sqlGenerator, oldStatement, m_statement))
            {
                return null;
            }

			return CreateAlterStatements(options);
		}

		/// <summary>
		/// Creates TSql statements that drops object with optional conditional statement for IF EXISTS behavior.
		/// </summary>
		/// <param name="sqlGenerator">TSql generator.</param>
		/// <param name="options">Options.</param>
		/// <returns>Statements to drop  object.</returns>
		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			DropXmlSchemaCollectionStatement statement = CreateDropStatement();
		    DropXmlSchemaCollectionStatement[] statements = {statement};
			return statements;
		}

		private DropXmlSchemaCollectionStatement CreateDropStatement()
		{
			var dropStatement = new DropXmlSchemaCollectionStatement {Name = m_statement.Name};
			return dropStatement;
		}

		private bool ValuesEqual(ISqlGenerator sqlGenerator, CreateXmlSchemaCollectionStatement statement1, CreateXmlSchemaCollectionStatement statement2)
		{
			string value1 = BuildSqlFragmentString(sqlGenerator, statement1.Expression);
			string value2 = BuildSqlFragmentString(sqlGenerator, statement2.Expression);
			// Compared case-sensitively, since XML schema content is case-sensitive and a case
			// change must recreate the collection.
			return StringsEqual(value1, value2, false);
		}
    }
}
