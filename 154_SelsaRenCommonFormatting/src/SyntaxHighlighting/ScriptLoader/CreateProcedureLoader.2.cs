/*
 * Records a CREATE PROCEDURE or ALTER PROCEDURE statement as a procedure-typed create or alter
 * action, filled with name, schema and parsed declaration, and passes it to the highlighter's
 * AddScriptAction.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
	/// <summary>
	/// Class that represents load of CREATE PROCEDURE script
	/// </summary>
	class CreateProcedureLoader : Checker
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

			ScriptAction action = null;
			// ALTER_SP_SPECIFICATION yields an alter action and CREATE_SP_SPECIFICATION a create
			// action; the rest of the method treats both alike.
			switch (token.Symbol.Index)
			{
				case SQLTexlTokens.ALTER_SP_SPECIFICATION:
					action = new AlterObjectAction();
					break;
				case SQLTexlTokens.CREATE_SP_SPECIFICATION:
					action = new CreateObjectAction();
					break;
			}

			IScriptObject action2 = action as IScriptObject;
			
			action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
			// As in CreateFunctionLoader, the end location is moved on with NextPosition and then
			// NextColumn before the action is stored.
			action.Location.NextPosition();
			action.Location.NextColumn();
			NonterminalToken objectNameToken = token.AsNonterminal.FindToken(SQLTexlTokens.TABLE_OR_VIEW_NAME) as NonterminalToken;
			CreateTableLoader.FillObjectName(action, token, objectNameToken);

			action.ObjectType = SqlTypes.Procedure;
			
			// The procedure parser writes its results into the action through the IScriptObject
			// reference taken above.
			LoadScriptMetadataHelper.ParseProcedureDeclaration(token.AsNonterminal, action2);

			context.Highlighter.AddScriptAction(action);
		}
	}
}
