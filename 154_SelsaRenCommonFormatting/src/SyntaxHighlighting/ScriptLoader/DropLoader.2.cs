using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.DropStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
	/// <summary>
	/// Class that represents load of drop statements script
	/// </summary>
	class DropLoader : Checker
	{
		/// <summary>
		/// Full text index
		/// </summary>
		private const int FULLTEXT_INDEX = 2;

		/// <summary>
		/// Load the DROP SP features
		/// </summary>
		/// <param name="token">The tetml language token</param>
		/// <param name="addScriptActionHandler">The adding script action handler</param>
		internal static void Load(Token token, SyntaxHighlighter.AddScriptActionHandler addScriptActionHandler)
		{
			Token dropObjectDefinition = token.AsNonterminal.FindTokenNonRecursive(SQLTexlTokens.DROP_OBJECT_SPECIFICATION, SQLTexlTokens.DROP_OBJECT_TABLE_LIST);
			if (dropObjectDefinition == null)
			{
				return;
			}

			SqlTypes sqlType = DropObjectExistenceChecker.GetSqlTypes(dropObjectDefinition);
			// A drop whose object kind cannot be determined is ignored.
			if (sqlType == 0)
			{
				return;
			}

			// Every name in the drop list gets its own action, so "DROP TABLE a, b" reports two
			// drops.
			var tableNames = token.AsNonterminal.FindTokens(new int[] { SQLTexlTokens.TABLE_OR_VIEW_NAME }, new int[] { SQLTexlTokens.TABLE_NAME_LIST }, null);
			foreach (var nameToken in tableNames)
			{
				ObjectName newObjectName = ObjectName.GetObjectName(nameToken);
				if (newObjectName != null)
				{
					// The FULLTEXT/INDEX lookup does not depend on the name, so it gives the same
					// answer on every pass of the loop.
					var dropList = token.AsNonterminal.FindToken(SQLTexlTokens.DROP_OBJECT_SPECIFICATION).AsNonterminal;
					var fullTextTokens = dropList.FindTokens(SQLTexlTokens.FULLTEXT, SQLTexlTokens.INDEX);
					// FULLTEXT_INDEX is two matches: one FULLTEXT token and one INDEX token.
					if (fullTextTokens.Count == FULLTEXT_INDEX)
					{
						//If there are two rows with tokens FULLTEXT and INDEX then that is the FULLTEXT INDEX. Skip it.
						continue;
					}
					
					DropObjectAction action = new DropObjectAction();
					action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
					action.ObjectType = sqlType;
					action.Name = newObjectName.Name;
					// Unlike FillObjectName, the default schema is not looked up here; a missing
					// schema falls straight to "dbo", and Database is kept in its own field.
					action.Schema = newObjectName.SchemaName;
					if (string.IsNullOrEmpty(action.Schema))
					{
						action.Schema = "dbo";
					}
					action.Database = newObjectName.DatabaseName;
					addScriptActionHandler(action);
				}
			}
		}

		/// <summary>
		/// Checks the specified token.
		/// </summary>
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}

			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			Load(token, context.Highlighter.AddScriptAction);
		}
	}
}
