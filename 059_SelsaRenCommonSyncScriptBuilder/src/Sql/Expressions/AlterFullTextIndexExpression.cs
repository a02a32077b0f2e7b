/*
 * Compares an earlier and a current ALTER FULLTEXT INDEX statement and returns the statements
 * needed to move from one to the other. Each action class has its own branch. Differing action
 * classes or simple action kinds return the current statement whole. ADD column lists go to a
 * shared helper in CreateFullTextIndexExpression. DROP column lists are filtered through a private
 * handler. Stop list and search property list options are compared through overloads of
 * ValuesEqual.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	internal class AlterFullTextIndexExpression : BaseAlterExpression
	{
		private readonly AlterFullTextIndexStatement m_statement;

		public override bool AllowsTransaction
		{
			get
			{
				// Alter is not allowed in a transaction
				return false;
			}
		}

		public AlterFullTextIndexExpression(AlterFullTextIndexStatement statement, DatabaseLevelName name)
			: base(statement, name, ObjectType.FullTextIndex)
		{
			m_statement = statement;
		}

		protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator,
			BaseExpression oldExpression, BuildOptions options)
		{
			AlterFullTextIndexStatement oldStatement = (AlterFullTextIndexStatement)oldExpression.OriginalStatement;

			// The runtime types are compared first, so the casts of m_statement.Action in the
			// branches below cannot fail.
			if (oldStatement.Action.GetType() != m_statement.Action.GetType())
			{
				return new[] { m_statement };
			}
			SimpleAlterFullTextIndexAction oldSimpleAlterIndexAction = oldStatement.Action as SimpleAlterFullTextIndexAction;
			if (oldSimpleAlterIndexAction != null)
			{
				SimpleAlterFullTextIndexAction newSimpleAlterIndexAction = (SimpleAlterFullTextIndexAction)m_statement.Action;
				// Simple actions of the same kind are treated as equal and return null.
				if (oldSimpleAlterIndexAction.ActionKind != newSimpleAlterIndexAction.ActionKind)
				{
					return new[] { m_statement };
				}
				return null;
			}
			AddAlterFullTextIndexAction oldAddAlterAction = oldStatement.Action as AddAlterFullTextIndexAction;
			if (oldAddAlterAction != null)
			{
				AddAlterFullTextIndexAction newAddAlterAction = (AddAlterFullTextIndexAction)m_statement.Action;
				// Column differences and the current WithNoPopulation flag go to the shared
				// helper, whose result is returned as is.
				return CreateFullTextIndexExpression.CreateColumnsChangesStatements(m_statement.OnName,
					oldAddAlterAction.Columns, newAddAlterAction.Columns, newAddAlterAction.WithNoPopulation);
			}
			AlterColumnAlterFullTextIndexAction oldAlterColumnAlterAction = oldStatement.Action as AlterColumnAlterFullTextIndexAction;
			if (oldAlterColumnAlterAction != null)
			{
				AlterColumnAlterFullTextIndexAction newAlterColumnAlterAction = (AlterColumnAlterFullTextIndexAction)m_statement.Action;
				// The column name and the statistical semantics setting are compared; when both match
				// nothing is emitted.
				if (string.Equals(oldAlterColumnAlterAction.Column.Name.Value, newAlterColumnAlterAction.Column.Name.Value, System.StringComparison.OrdinalIgnoreCase)
					&& oldAlterColumnAlterAction.Column.StatisticalSemantics == newAlterColumnAlterAction.Column.StatisticalSemantics)
				{
					return null;
				}
				return new[] { m_statement };
			}
			DropAlterFullTextIndexAction oldDropAlterAction = oldStatement.Action as DropAlterFullTextIndexAction;
			if (oldDropAlterAction != null)
			{
				DropAlterFullTextIndexAction newDropAlterAction = (DropAlterFullTextIndexAction)m_statement.Action;

				// The handler's keys are lowercased identifier values, so "Col" and "col" count as
				// the same column. Only entries that SelectChanges reports through AddNewValue end
				// up in Columns.
				DropColumnsHandler valuesHandler = new DropColumnsHandler();
				SelectChanges(oldDropAlterAction.Columns, newDropAlterAction.Columns, valuesHandler);
				// If no column is collected, null is returned instead of an empty DROP.
				if (valuesHandler.Columns.Count == 0)
				{
					return null;
				}

				// A new statement on the same table is built that drops only the collected columns
				// and keeps the current WithNoPopulation flag.
				AlterFullTextIndexStatement alterStatement = CreateAlterStatement(m_statement.OnName);
				DropAlterFullTextIndexAction action = new DropAlterFullTextIndexAction { WithNoPopulation = newDropAlterAction.WithNoPopulation };
				AddToList(action.Columns, valuesHandler.Columns);
				alterStatement.Action = action;
				return new[] { alterStatement };
			}
			SetStopListAlterFullTextIndexAction oldSetStopListAlterAction = oldStatement.Action as SetStopListAlterFullTextIndexAction;
			if (oldSetStopListAlterAction != null)
			{
				SetStopListAlterFullTextIndexAction newSetStopListAlterAction = (SetStopListAlterFullTextIndexAction)m_statement.Action;
				// Equal stop list options return null; otherwise the current statement is
				// returned.
				if (ValuesEqual(oldSetStopListAlterAction.StopListOption, newSetStopListAlterAction.StopListOption))
				{
					return null;
				}
				return new[] { m_statement };
			}
			SetSearchPropertyListAlterFullTextIndexAction oldSetSearchPropertyListAlterAction = oldStatement.Action as SetSearchPropertyListAlterFullTextIndexAction;
			if (oldSetSearchPropertyListAlterAction != null)
			{
				SetSearchPropertyListAlterFullTextIndexAction newSetSearchPropertyListAlterAction = (SetSearchPropertyListAlterFullTextIndexAction)m_statement.Action;
				if (ValuesEqual(oldSetSearchPropertyListAlterAction.SearchPropertyListOption, newSetSearchPropertyListAlterAction.SearchPropertyListOption))
				{
					return null;
				}
				return new[] { m_statement };
			}

			// Any other action class throws NotSupportedException.
			throw new System.NotSupportedException();
		}

		internal static AlterFullTextIndexStatement CreateAlterStatement(SchemaObjectName name)
		{
			return new AlterFullTextIndexStatement { OnName = name };
		}

		/// <summary>
		/// Gathers DROP columns for SelectChanges. Only AddNewValue records anything; change and
		/// drop callbacks are ignored.
		/// </summary>
		private class DropColumnsHandler : IValuesHandler<string, Identifier>
		{
			public IList<Identifier> Columns { get; private set; }

			public DropColumnsHandler()
			{
				Columns = new List<Identifier>();
			}

			public string GetKey(ValueEntry<Identifier> value)
			{
				// ToLower follows the current culture, and the result is the key used to match
				// identifiers.
				return value.Entry.Value.ToLower();
			}

			public Identifier GetMatchingValue(IList<ValueEntry<Identifier>> values, ValueEntry<Identifier> searchedValue)
			{
				string searchedKey = GetKey(searchedValue);
				// Returns the first entry with an equal key, or null when none matches.
				return values.Where(val => GetKey(val).Equals(searchedKey)).Select(val => val.Entry).FirstOrDefault();
			}

			public bool IsValueChanged(Identifier oldValue, Identifier newValue)
			{
				// Always returns false, so a matched pair of columns is never reported as changed.
				return false;
			}

			public void AddNewValue(Identifier newValue)
			{
				Columns.Add(newValue);
			}

			public void AddValueChange(Identifier oldValue, Identifier newValue)
			{
			}

			public void AddDropValues(Identifier oldValue)
			{
			}
		}

		/// <summary>
		/// Options that differ in IsOff are unequal without checking names; otherwise the stop list
		/// names decide through the base ValuesEqual.
		/// </summary>
		private static bool ValuesEqual(StopListFullTextIndexOption option1, StopListFullTextIndexOption option2)
		{
			if (option1.IsOff != option2.IsOff)
			{
				return false;
			}
			return ValuesEqual(option1.StopListName, option2.StopListName, false);
		}

		/// <summary>
		/// Same rule as the stop list overload: IsOff must match, then the property list names are
		/// compared.
		/// </summary>
		private static bool ValuesEqual(SearchPropertyListFullTextIndexOption option1, SearchPropertyListFullTextIndexOption option2)
		{
			if (option1.IsOff != option2.IsOff)
			{
				return false;
			}
			return ValuesEqual(option1.PropertyListName, option2.PropertyListName, false);
		}
	}
}
