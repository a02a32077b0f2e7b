/*
 * Works out the ALTER ENDPOINT needed to move from the old endpoint definition to the new one. If
 * the protocol or endpoint type differs, the whole new statement is replayed. Otherwise a fresh
 * statement receives the state, if it changed and is specified, plus the changed protocol and
 * payload options found by CreateEndpointExpression.AddChanges. Returns null when nothing differs.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterEndpointExpression : BaseAlterExpression
	{
		private readonly AlterEndpointStatement m_statement;

		/// <summary>
		/// Reports that endpoint alterations may not run inside a transaction.
		/// </summary>
		public override bool AllowsTransaction
		{
			get
			{
				return false;
			}
		}

		public AlterEndpointExpression(AlterEndpointStatement statement, ObjectName.ServerLevelName name) : 
			base(statement, name, ObjectName.ObjectType.Endpoint)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, 
			BaseExpression oldExpression, BuildOptions options)
		{
			AlterEndpointStatement oldStatement = (AlterEndpointStatement)oldExpression.OriginalStatement;

			if (oldStatement.Protocol != m_statement.Protocol ||
				oldStatement.EndpointType != m_statement.EndpointType)
				return new[] { m_statement };

			AlterEndpointStatement alterStatement = CreateAlterStatement(m_statement.Name);

			EndpointState? changedState = null;

			// A new state of NotSpecified is ignored. For example, an old STARTED with an
			// unspecified new state yields no state change.
			if (oldStatement.State != m_statement.State && m_statement.State != EndpointState.NotSpecified)
			{
				changedState = m_statement.State;

				//State is required value
				alterStatement.State = m_statement.State;
			}

			//Protocol options
			CreateEndpointExpression.AddChanges(sqlGenerator, oldStatement.ProtocolOptions, m_statement.ProtocolOptions, alterStatement.ProtocolOptions);

			// Payload options are compared by endpoint type, and matches are written straight into
			// alterStatement.PayloadOptions.
			CreateEndpointExpression.AddChanges(sqlGenerator, m_statement.EndpointType, oldStatement.PayloadOptions, m_statement.PayloadOptions, alterStatement);

			//alter <- if 'at least' one changed

			//No options
			if (!changedState.HasValue &&
				alterStatement.ProtocolOptions.Count == 0 &&
				alterStatement.PayloadOptions.Count == 0)
				return null;

			// Protocol is filled in only when there are protocol options to go with it, and
			// EndpointType likewise only with payload options.
			if (alterStatement.ProtocolOptions.Count > 0)
				alterStatement.Protocol = m_statement.Protocol;

			if (alterStatement.PayloadOptions.Count > 0)
				alterStatement.EndpointType = m_statement.EndpointType;

			return new[] { alterStatement };
		}

		/// <summary>
		/// Returns a statement with only Name set; the other clauses are added by
		/// CreateAlterStatements.
		/// </summary>
		internal static AlterEndpointStatement CreateAlterStatement(Identifier name)
		{
			AlterEndpointStatement alterStatement = new AlterEndpointStatement();
			alterStatement.Name = name;
			return alterStatement;
		}
	}
}
