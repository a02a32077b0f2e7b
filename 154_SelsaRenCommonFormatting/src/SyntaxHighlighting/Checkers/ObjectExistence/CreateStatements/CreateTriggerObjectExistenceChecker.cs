/*
 * Validates a trigger definition and queues its metadata checks. CheckTriggerName runs first and
 * is shared with the ALTER TRIGGER checker; when it returns false, Check stops without queuing
 * anything else. Otherwise the trigger name is checked with ERROROBJECTALREADYEXISTS, and the
 * object after node 1090 must be an existing view or table.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
	internal class CreateTriggerObjectExistenceChecker : Checker
	{
		/// <summary>
		/// Acts only when the statement has exactly two direct identifier children, the trigger
		/// name followed by the target; any other count returns true with nothing done. Both names
		/// get schema "dbo" when none is written, so trigger "trg" on "Orders" is compared as
		/// dbo.trg and dbo.Orders.
		/// </summary>
		public static bool CheckTriggerName(Token token, CheckerContext context)
		{
			var names = token.AsNonterminal.FindTokensNonRecursive((int)SqlTerminalConstants.SelsaRen_ID_TAB_SYMBOLS.ID_ID);
			if (names.Count != 2) return true;

			var triggerName = ObjectName.GetObjectName(names[0]);
			triggerName.SchemaName = GetSchema(triggerName.SchemaName);

			// A database prefix on the trigger name is reported at once and the method returns
			// false, so callers skip their remaining checks.
			if (!String.IsNullOrEmpty(triggerName.DatabaseName))
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORDEFINITIONDBNAME, "CREATE/ALTER TRIGGER", names[0]));
				return false;
			}
			var targetName = ObjectName.GetObjectName(names[1]);
			targetName.SchemaName = GetSchema(targetName.SchemaName);

			string ddlQuery = String.Empty;
			// Symbol 1681 gives "alter" and 1942 gives "create" for the message; any other symbol
			// leaves the text empty.
			switch (token.Symbol.Index)
			{
				case 1681:
					ddlQuery = "alter";
					break;
				case 1942:
					ddlQuery = "create";
					break;
			}

			var err = new SyntaxError(Resource.ERRORSCHEMATRIGGER, ddlQuery, triggerName, names[0]);
			context.Highlighter.AddMetadataCheck(new DmlTriggerCheck(err, context.Highlighter.ChangesTracker.BaseLocation, triggerName, targetName)); 
			// The target becomes a data source for later checks, and it also answers to the
			// aliases inserted and deleted.
			context.TriggerAdditionalDs = new DataSource(names[1], context.MetadataHelper);
			context.TriggerAdditionalDs.AddAlias("inserted");
			context.TriggerAdditionalDs.AddAlias("deleted");

			return true;
		}

		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			if (!CheckTriggerName(token, context)) return;
			CheckTriggerExistence(token, context);
			CheckParentObjectExistence(token, context);
		}

		private static void CheckParentObjectExistence(Token token, CheckerContext context)
		{
			Token source = ParsedTreeHelper.FindToken(token.AsNonterminal, 1090).NextNonComment();
			ObjectName sourceName = ObjectName.GetObjectName(source);

			context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
				new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.View | SqlTypes.Table), sourceName.ToString(), source),
					context.Highlighter.ChangesTracker.BaseLocation, sourceName, SqlTypes.View | SqlTypes.Table));
		}

		private static void CheckTriggerExistence(Token token, CheckerContext context)
		{
			// Takes the first direct identifier child; when there is none, no check is queued.
			Token triggerNameTerminal = token.AsNonterminal.FindTokenNonRecursive((int)SqlTerminalConstants.SelsaRen_ID_TAB_SYMBOLS.ID_ID);
			if (triggerNameTerminal == null) return;

			ObjectName trigName = ObjectName.GetObjectName(triggerNameTerminal);
			context.Highlighter.AddMetadataCheck(new ObjectExistCheck(
				new SyntaxError(Resource.ERROROBJECTALREADYEXISTS, trigName.GetText(), triggerNameTerminal),
					context.Highlighter.ChangesTracker.BaseLocation, trigName, SqlTypes.Trigger));
		}

		private static string GetSchema(string currentSchemaName)
		{
			if (!String.IsNullOrEmpty(currentSchemaName))
				return currentSchemaName;

			return "dbo";
		}
	}
}
