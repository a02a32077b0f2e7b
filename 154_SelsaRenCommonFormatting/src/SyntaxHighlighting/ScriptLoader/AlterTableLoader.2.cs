/*
 * Turns an ALTER TABLE parse tree into an alter action for the script's object list. Load builds
 * the action and names it through CreateTableLoader's shared name filling, then scans the
 * add-or-drop column list. ParseAddColumns records added column names and ParseDropColumns records
 * dropped ones, and each reports whether it found any. The action goes to the handler only when at
 * least one column was recorded. Check just passes the highlighter's AddScriptAction as that
 * handler.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
	/// <summary>
	/// Class that represents load of ALTER TABLE script
	/// </summary>
	class AlterTableLoader : Checker
	{
		/// <summary>
		/// Load the ALTER TABLE SP feature
		/// </summary>
		/// <param name="token">The tetml language token</param>
		/// <param name="addScriptActionHandler">The adding script action handler</param>
		internal static void Load(Token token, SyntaxHighlighter.AddScriptActionHandler addScriptActionHandler)
		{
			AlterObjectAction action = new AlterObjectAction();
			// The action is placed at the end of the statement's text.
			action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));

			NonterminalToken objectNameToken = token.AsNonterminal.FindToken(SQLTexlTokens.TABLE_OR_VIEW_NAME) as NonterminalToken;
			CreateTableLoader.FillObjectName(action, token, objectNameToken);

			action.ObjectType = SqlTypes.Table;
			NonterminalToken addOrDropColumnListToken = token.AsNonterminal.FindTokenNonRecursive(SQLTexlTokens.ADD_OR_DROP_COLUMN_LIST) as NonterminalToken;
			bool addAction = false;
			// Without an add-or-drop column list the action is discarded and the handler is never
			// called.
			if (addOrDropColumnListToken == null)
			{
				return;
			}
		
			NonterminalToken addColumnListToken = addOrDropColumnListToken.FindTokenNonRecursive(SQLTexlTokens.ADD_COLUMN_LIST) as NonterminalToken;
			if (addColumnListToken != null)
			{
				// Results are combined with |= so that a later list with no columns cannot clear
				// an earlier success: adds found (true) and drops empty (false) still give true.
				addAction |= ParseAddColumns(action, addColumnListToken);
			}

			NonterminalToken dropColumnListToken = addOrDropColumnListToken.FindTokenNonRecursive(SQLTexlTokens.DROP_COLUMN_LIST) as NonterminalToken;
			if (dropColumnListToken != null)
			{
				addAction |= ParseDropColumns(action, dropColumnListToken);
			}

			if (addAction)
			{
				addScriptActionHandler(action);
			}
		}

		/// <summary>
		/// Checks the specified token.
		/// </summary>
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
			{
				throw new System.ArgumentNullException("token");
			}

			if (context == null)
			{
				throw new System.ArgumentNullException("context");
			}

			Load(token, context.Highlighter.AddScriptAction);
		}

		/// <summary>
		/// Parses the add columns.
		/// </summary>
		/// <param name="addColumnListToken">The add clumn list token.</param>
		/// <returns></returns>
		private static bool ParseAddColumns(AlterObjectAction action, NonterminalToken addColumnListToken)
		{
			var addColumnTokens = addColumnListToken.FindTokens(
				new int[] { SQLTexlTokens.ADD_COLUMN, SQLTexlTokens.ADD_COLUMN_FUNCTION, SQLTexlTokens.ADD_COLUMN_WITH_SQLDATATYPE },
				new int[] { SQLTexlTokens.ADD_COLUMN_LIST, 1734, SQLTexlTokens.ADD_COLUMN_WITH_SQLDATATYPE },
				null);
			bool addAction = false;
			foreach (NonterminalToken columnToken in addColumnTokens)
			{
				Token nameToken = columnToken.FindTokenNonRecursive(SQLTexlTokens.TABLE_OR_VIEW_NAME);
				// Only column nodes with a name child count; an add-column node without one is
				// skipped and does not set the result.
				if (nameToken != null)
				{
					addAction = true;

					// Added columns are recorded by name only; the second argument is passed as
					// null.
					action.AddColumn(ObjectName.GetObjectName(nameToken).Name, null);
				}
			}

			return addAction;
		}

		/// <summary>
		/// Parses the drop columns.
		/// </summary>
		/// <param name="dropColumnListToken">The drop column list token.</param>
		/// <returns></returns>
		private static bool ParseDropColumns(AlterObjectAction action, NonterminalToken dropColumnListToken)
		{
			var columnList = dropColumnListToken.FindTokens(new int[] { SQLTexlTokens.DROP_COLUMN }, new int[] { SQLTexlTokens.DROP_COLUMN_LIST }, null);
			bool addAction = false;
			foreach (NonterminalToken columnDropToken in columnList)
			{
				// Drop entries lacking a child with this symbol index are skipped before the name
				// is read, so they never count as dropped columns.
				Token singleColumnDropToken = columnDropToken.FindTokenNonRecursive(309);
				if (singleColumnDropToken == null)
				{
					continue;
				}
				Token columnNameToken = columnDropToken.FindTokenNonRecursive(SQLTexlTokens.TABLE_OR_VIEW_NAME);
				if (columnNameToken != null)
				{
					addAction = true;

					// Dropped columns go straight into DeletedColumns, unlike added ones, which go
					// through AddColumn.
					action.DeletedColumns.Add(new ScriptColumn(ObjectName.GetObjectName(columnNameToken).Name));
				}
			}

			return addAction;
		}
	}
}
