/*
 * Wraps a parsed CREATE TRIGGER statement and turns differences between an old and a new
 * definition into SQL. Comparison with the old expression first checks whether the body kind
 * switched between a T-SQL statement list and an external method; if so, the old expression's drop
 * statements are followed by the new CREATE. Otherwise the static ValuesEqual overloads compare
 * every part of the two trigger bodies, and only a mismatch yields an ALTER TRIGGER built from the
 * current statement. Drop statements carry the trigger name and scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class CreateTriggerExpression : BaseExpression
	{
		readonly CreateTriggerStatement m_statement;

		public override bool CanAlterViaCreateReplacementFromOriginalScript
		{
			get {return true;}
		}

		public CreateTriggerExpression(CreateTriggerStatement statement, SchemaLevelName qualifiedName) : base(statement, qualifiedName, ObjectType.Trigger)
		{
			m_statement = statement;
			// SubType is "Select" for a trigger with a T-SQL body and "External" when an EXTERNAL
			// NAME method specifier is present.
			SubType = EvalSubType(statement);
		}

		/// <summary>
		/// Name, replication flag, target and trigger type are always copied; options, body, method
		/// specifier and actions are added only where present, and if none of those four is set,
		/// null is returned instead of an ALTER.
		/// </summary>
		protected override TSqlFragment[] CreateAlterStatements(BuildOptions options)
		{
			var alterStatement = new AlterTriggerStatement { Name = m_statement.Name,
				IsNotForReplication = m_statement.IsNotForReplication,
				TriggerObject = m_statement.TriggerObject, TriggerType = m_statement.TriggerType };
			var isChanged = false;

			if (m_statement.Options.Count > 0)
			{
				AddToList(alterStatement.Options, m_statement.Options);
				isChanged = true;
			}
			if (m_statement.StatementList != null)
			{
				alterStatement.StatementList = m_statement.StatementList;
				isChanged = true;
			}
			if (m_statement.MethodSpecifier != null)
			{
				alterStatement.MethodSpecifier = m_statement.MethodSpecifier;
				isChanged = true;
			}
			if (m_statement.TriggerActions.Count > 0)
			{
				AddToList(alterStatement.TriggerActions, m_statement.TriggerActions);
				isChanged = true;
			}

			if (!isChanged)
				return null;

			return new AlterTriggerStatement[] { alterStatement };
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
		{
			var oldStatement = (CreateTriggerStatement)oldExpression.OriginalStatement;

			// A switch between a T-SQL body and an external method is expressed as a drop plus the
			// full create rather than as an ALTER.
			if (TriggerTypeChanged(oldStatement, m_statement))
			{
				List<TSqlFragment> alterStatement = oldExpression.GetDropStatements(sqlGenerator, options).ToList();
				alterStatement.Add(m_statement);
				return alterStatement.ToArray();
			}
			
			if (ValuesEqual(sqlGenerator, oldStatement, m_statement))
				return null;

			return CreateAlterStatements(options);
		}

		protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
		{
			DropTriggerStatement dropStatement = new DropTriggerStatement();
			dropStatement.Objects.Add(m_statement.Name);
			// The scope is copied so the drop matches the level the trigger was created on, for
			// example a database-level DDL trigger.
			dropStatement.TriggerScope = m_statement.TriggerObject.TriggerScope;

			return new [] { dropStatement };
		}

		private static string EvalSubType(CreateTriggerStatement statement)
		{
			if (statement.MethodSpecifier == null)
				return "Select";

			return "External";
		}

		/// <summary>
		/// Returns false when both bodies have a method specifier or both have a statement list;
		/// every other mix returns true, e.g. old StatementList set and new MethodSpecifier set
		/// gives true, and both having neither also gives true.
		/// </summary>
		internal static bool TriggerTypeChanged(TriggerStatementBody oldStatement, TriggerStatementBody statement)
		{
			if (oldStatement.MethodSpecifier != null && statement.MethodSpecifier != null)
				return false;

			if (oldStatement.StatementList != null && statement.StatementList != null)
				return false;

			return true;
		}


		/// <summary>
		/// Checks replication flag, trigger type, method specifier, body, options, actions and
		/// target in that order, returning false at the first difference.
		/// </summary>
		internal static bool ValuesEqual(ISqlGenerator sqlGenerator, TriggerStatementBody statement1, TriggerStatementBody statement2)
		{
			if (statement1.IsNotForReplication != statement2.IsNotForReplication)
				return false;

			if (statement1.TriggerType != statement2.TriggerType)
				return false;

			if (!ValuesEqual(statement1.MethodSpecifier, statement2.MethodSpecifier))
				return false;

			if (!ValuesEqual(sqlGenerator, statement1.StatementList, statement2.StatementList))
				return false;

			if (!ValuesEqual(sqlGenerator, statement1.Options, statement2.Options))
				return false;

			if (!ValuesEqual(statement1.TriggerActions, statement2.TriggerActions))
				return false;

			if (!ValuesEqual(statement1.TriggerObject, statement2.TriggerObject))
				return false;

			return true;
		}
		/// <summary>
		/// Null lists are equal only if both are null, and lengths must match; options are keyed by
		/// OptionKind, an option of the same kind counts as a match, and only EXECUTE AS clauses
		/// are compared further, so equality means nothing ended up in altered.
		/// </summary>
		private static bool ValuesEqual(ISqlGenerator sqlGenerator, IList<TriggerOption> list1, IList<TriggerOption> list2)
		{
			if (list1 == null || list2 == null)
				return list1 == list2;

			if (list1.Count != list2.Count)
				return false;

			List<TriggerOption> altered = new List<TriggerOption>();
			AddChangedOrNewToList(list1, list2, altered, (i, v) => v.OptionKind, delegate(IList<ValueEntry<TriggerOption>> vals, ValueEntry<TriggerOption> searchedValue) {
				var op = vals.Where(val => val.Entry.OptionKind == searchedValue.Entry.OptionKind).FirstOrDefault();
				if (op == null)
					return false;

				if (op.Entry.OptionKind != TriggerOptionKind.ExecuteAsClause) //Currently only that option can change
					return true;

				return ValuesEqual(sqlGenerator, ((ExecuteAsTriggerOption)op.Entry).ExecuteAsClause, ((ExecuteAsTriggerOption)searchedValue.Entry).ExecuteAsClause);
			});
			return altered.Count == 0;
		}
		/// <summary>
		/// An action matches when the other list holds one with the same action type and an equal
		/// event type group; equality means nothing ended up in altered.
		/// </summary>
		private static bool ValuesEqual(IList<TriggerAction> list1, IList<TriggerAction> list2)
		{
			if (list1 == null || list2 == null)
				return list1 == list2;

			if (list1.Count != list2.Count)
				return false;

			List<TriggerAction> altered = new List<TriggerAction>();
			AddChangedOrNewToList(list1, list2, altered, (i, v) => v.TriggerActionType, (vals, searchedValue) =>
				vals.Where(val => 
					val.Entry.TriggerActionType == searchedValue.Entry.TriggerActionType &&
					ValuesEqual(val.Entry.EventTypeGroup, searchedValue.Entry.EventTypeGroup)).FirstOrDefault() != null
				)
			;
			return altered.Count == 0;
		}
		private static bool ValuesEqual(TriggerObject obj1, TriggerObject obj2)
		{
			if (obj1 == null || obj2 == null)
				return obj1 == obj2;

			if (!ValuesEqual(obj1.Name, obj2.Name))
				return false;
			if (obj1.TriggerScope != obj2.TriggerScope)
				return false;

			return true;
		}
		/// <summary>
		/// Both containers must share a runtime type; event groups compare EventGroup, single event
		/// types compare EventType, and any other container type throws NotSupportedException.
		/// </summary>
		private static bool ValuesEqual(EventTypeGroupContainer typeGroup1, EventTypeGroupContainer typeGroup2)
		{
			if (typeGroup1 == null || typeGroup2 == null)
				return typeGroup1 == typeGroup2;

			if (typeGroup1.GetType() != typeGroup2.GetType())
				return false;

			if (typeGroup1 is EventGroupContainer)
			{
				EventGroupContainer converted1 = (EventGroupContainer) typeGroup1;
				EventGroupContainer converted2 = (EventGroupContainer) typeGroup2;

				return converted1.EventGroup == converted2.EventGroup;
			}
			else if (typeGroup1 is EventTypeContainer)
			{
				EventTypeContainer converted1 = (EventTypeContainer) typeGroup1;
				EventTypeContainer converted2 = (EventTypeContainer) typeGroup2;

				return converted1.EventType == converted2.EventType;
			}

			throw new NotSupportedException();
		}
	}
}
