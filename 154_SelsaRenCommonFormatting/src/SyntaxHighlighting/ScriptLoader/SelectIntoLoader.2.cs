/*
 * Treats a SELECT INTO statement as creating a table. When the select yields a target name, a
 * table-typed create action is built with that name, the statement's end location and column data
 * generated from the select. The action is then added to the highlighter's script actions.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
	/// <summary>
	/// Class that represents loading of select into statement
	/// </summary>
	class SelectIntoLoader : Checker
	{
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

			ObjectName nameToken = LoadScriptMetadataHelper.ProcessSelectStatement(token.AsNonterminal);
			// A null name means no target table was found, and nothing is recorded.
			if (nameToken != null)
			{
				CreateObjectAction action = new CreateObjectAction();
				CreateTableLoader.FillObjectName(action, token, nameToken);

				action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
				action.ObjectType = SqlTypes.Table;

				// The column information is generated from the same select statement node.
				action.SetSelectStatementData(LoadColumnsHelper.GenerateSelectStatementData(token.AsNonterminal));

				context.Highlighter.AddScriptAction(action);
			}
		}
	}
}
