using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterFullTextStopListExpression : BaseAlterExpression
	{
		private readonly AlterFullTextStopListStatement m_statement;

		public override bool AppendSemicolon
		{
			get
			{
				return true;
			}
		}

		public override bool AllowsTransaction
		{
			get
			{
				// Alter is not allowed in a transaction
				return false;
			}
		}

		public AlterFullTextStopListExpression(AlterFullTextStopListStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.FullTextStopList)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator,
			BaseExpression oldExpression, BuildOptions options)
		{
			AlterFullTextStopListStatement oldStatement = (AlterFullTextStopListStatement)oldExpression.OriginalStatement;
			// An identical action, language and stop word needs no script.
			if (ValuesEqual(sqlGenerator, oldStatement, m_statement))
			{
				return null;
			}
			// A change between ADD and DROP, or ALL and single-term, is emitted as written.
			if (!ActionsEqual(oldStatement.Action, m_statement.Action))
			{
				return new[] { m_statement };
			}
			// Same single-term action with a different word or language.
			if (oldStatement.Action.IsAdd)
			{
				/*
				ALTER FULLTEXT STOPLIST allows only an ADD or DROP action on a term, which
				must be done individually, but multiple terms per statement are allowed with 
				a ADD ALL and DROP ALL actions. Therefore, only an ADD action require a DROP action.
				*/
				AlterFullTextStopListStatement dropStatementExp = new AlterFullTextStopListStatement
				{
					Name = m_statement.Name,
					Action = new FullTextStopListAction
					{
						IsAdd = false,
						StopWord = oldStatement.Action.StopWord,
						LanguageTerm = oldStatement.Action.LanguageTerm
					}
				};
				// The drop of the old term must run before the add of the new one.
				return new TSqlFragment[] { dropStatementExp, m_statement };
			}
			return new[] { m_statement };
		}

		private bool ValuesEqual(ISqlGenerator sqlGenerator, AlterFullTextStopListStatement statement1,
			AlterFullTextStopListStatement statement2)
		{
			FullTextStopListAction oldAction = statement1.Action;
			FullTextStopListAction newAction = statement2.Action;
			// Language and stop word are compared only after the action shapes match.
			return ActionsEqual(oldAction, newAction) &&
				ValuesEqual(oldAction.LanguageTerm, newAction.LanguageTerm) &&
				ValuesEqual(sqlGenerator, oldAction.StopWord, newAction.StopWord);
		}

		private static bool ActionsEqual(FullTextStopListAction action1, FullTextStopListAction action2)
		{
			// Two actions match only when both the ADD/DROP flag and the ALL flag are equal.
			return (action1.IsAdd == action2.IsAdd) && (action1.IsAll == action2.IsAll);
		}
	}
}
