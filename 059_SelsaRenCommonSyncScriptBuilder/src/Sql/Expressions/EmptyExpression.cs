/*
 * Stands for a database object that does not exist. It has no statement, an EmptyName and unknown
 * object and statement types, and both GetAlterStatements overloads return null, so it never
 * yields alter statements.
 */
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	/// <summary>
	/// Represents non existing db object
	/// </summary>
	internal class EmptyExpression : BaseExpression
	{

		internal override StatementType StatementType
		{
			get { return StatementType.Unknown; }
		}

		public EmptyExpression() : base(null, new EmptyName(), ObjectType.Unknown) {}

		internal override TSqlFragment[] GetAlterStatements(ISqlGenerator baseExpression, BuildOptions options, bool convertToAlter = false)
		{
			return null;
		}

		internal override TSqlFragment[] GetAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions convertToAlter)
		{
			return null;
		}
	}
}
