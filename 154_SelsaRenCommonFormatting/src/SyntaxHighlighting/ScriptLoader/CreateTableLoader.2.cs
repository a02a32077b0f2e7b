using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects.ProcedureParameters;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
	/// <summary>
	/// Class that represents loading of table creation statement
	/// </summary>
	class CreateTableLoader : Checker
	{
		/// <summary>
		/// Fills the name of the object from token data
		/// </summary>
		internal static void FillObjectName(ScriptAction action, Token token, Token nameToken)
		{
			// A missing name token leaves the action unnamed rather than failing.
			if (nameToken != null)
			{
				ObjectName objectName = ObjectName.GetObjectName(nameToken);
				FillObjectName(action, token, objectName);
			}
		}

		/// <summary>
		/// Fills the name of the object from token data
		/// </summary>
		internal static void FillObjectName(ScriptAction action, Token token, ObjectName objectName)
		{
			// A null name leaves Name and Schema unchanged.
			if (objectName == null)
			{
				return;
			}

			action.Name = objectName.Name;
			// An explicit schema wins; otherwise the default schema is looked up from the
			// surrounding token, and "dbo" is the last fallback.
			action.Schema = !string.IsNullOrEmpty(objectName.SchemaName) ? objectName.SchemaName : SelectColumnChecker.FindDefaultSchema(token);
			if (string.IsNullOrEmpty(action.Schema))
			{
				action.Schema = "dbo";
			}

			// A database part overwrites Schema, so for "db.s.t" Schema ends up as "db", not "s".
			if (!string.IsNullOrEmpty(objectName.DatabaseName))
			{
				action.Schema = objectName.DatabaseName;
			}
		}

		/// <summary>
		/// Load the CREATE TABLE SP feature
		/// </summary>
		/// <param name="token">The tetml language token</param>
		/// <param name="addScriptActionHandler">The adding script action handler</param>
		internal static void Load(Token token, SyntaxHighlighter.AddScriptActionHandler addScriptActionHandler)
		{
			// Unlike the function and procedure loaders, the location is the statement end with no
			// extra shift.
			CreateObjectAction action = new CreateObjectAction();
			action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
			NonterminalToken objectNameToken = token.AsNonterminal.FindToken(SQLTexlTokens.TABLE_OR_VIEW_NAME) as NonterminalToken;
			FillObjectName(action, token, objectNameToken);

			action.ObjectType = SqlTypes.Table;
			LoadScriptMetadataHelper.ParseTableColumns(token.AsNonterminal, action);

			addScriptActionHandler(action);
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
