/*
 * Records CREATE VIEW and ALTER VIEW statements as view-typed create or alter actions. Load does
 * the work and takes the handler as a parameter, so it can run without a checker context. Check
 * only validates its arguments and passes the highlighter's AddScriptAction.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
	/// <summary>
	/// Class that represents load of CREATE VIEW script
	/// </summary>
	class CreateViewLoader : Checker
	{
		/// <summary>
		/// Load the CREATE VIEW SP feature
		/// </summary>
		/// <param name="token">The tetml language token</param>
		/// <param name="addScriptActionHandler">The adding script action handler</param>
		internal static void Load(Token token, SyntaxHighlighter.AddScriptActionHandler addScriptActionHandler)
		{
			ScriptAction action = null;
			// ALTER_VIEW_SPECIFICATION maps to an alter action and CREATE_VIEW_SPECIFICATION to a
			// create action.
			switch (token.Symbol.Index)
			{
				case SQLTexlTokens.ALTER_VIEW_SPECIFICATION:
					action = new AlterObjectAction();
					break;
				case SQLTexlTokens.CREATE_VIEW_SPECIFICATION:
					action = new CreateObjectAction();
					break;
			}
			IScriptObject action2 = action as IScriptObject;
			action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));

			NonterminalToken objectNameToken = token.AsNonterminal.FindToken(SQLTexlTokens.TABLE_OR_VIEW_NAME) as NonterminalToken;
			// When the name has no schema, the schema falls back to the default found from the
			// token, then to "dbo".
			CreateTableLoader.FillObjectName(action, token, objectNameToken);
			action.ObjectType = SqlTypes.View;

			// The view declaration is parsed into the action before the handler is called, so the
			// handler receives a filled action.
			LoadScriptMetadataHelper.ParseViewDeclaration(token.AsNonterminal, action2);

			addScriptActionHandler(action);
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
	}
}
