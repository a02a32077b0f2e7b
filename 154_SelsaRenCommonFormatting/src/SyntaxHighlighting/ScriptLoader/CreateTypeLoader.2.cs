/*
 * Records a CREATE TYPE statement as a data-type create action, with its name, schema and parsed
 * type declaration, and adds it to the highlighter's script actions.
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
	class CreateTypeLoader : Checker
	{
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
			// Any other symbol reaching this checker is ignored, so no action is added for it.
			if (token.Symbol.Index == SQLTexlTokens.CREATE_TYPE_SPECFICATION)
			{
				action = new CreateObjectAction();
			}
			else
			{
				return;
			}

			IScriptObject action2 = action as IScriptObject;
			
			// The location is the statement's end, not moved on as in the function and procedure
			// loaders.
			action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
			NonterminalToken objectNameToken = token.AsNonterminal.FindToken(SQLTexlTokens.TABLE_OR_VIEW_NAME) as NonterminalToken;
			CreateTableLoader.FillObjectName(action, token, objectNameToken);
			action.ObjectType = SqlTypes.DataType;
			
			LoadScriptMetadataHelper.ParseTypeDeclaration(token.AsNonterminal, action2);

			context.Highlighter.AddScriptAction(action);
		}
	}
}
