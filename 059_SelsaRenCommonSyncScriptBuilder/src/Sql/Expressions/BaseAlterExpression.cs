/*
 * Base for expressions built from ALTER statements. The constructor rejects any name whose
 * statement type is not Alter, and the options-only CreateAlterStatements overload returns the
 * original fragment unchanged.
 */
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal abstract class BaseAlterExpression : BaseExpression
	{
		private readonly TSqlFragment m_fragment;

		internal BaseAlterExpression(TSqlFragment statement, IObjectName name, ObjectType expectedObjectType)
			: base(statement, name, expectedObjectType)
		{
			// Guards the invariant that subclasses rely on when they cast statements.
			if (name.StatementType != StatementType.Alter)
			{
				throw new System.ArgumentException(Resources.Name_must_have_ALTER_statement_type, "name");
			}
			m_fragment = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
		{
			return new[] { m_fragment };
		}
	}
}
