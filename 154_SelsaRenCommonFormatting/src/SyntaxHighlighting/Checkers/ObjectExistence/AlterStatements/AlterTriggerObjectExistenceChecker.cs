/*
 * First validates the trigger name through CreateTriggerObjectExistenceChecker.CheckTriggerName,
 * then queues two existence checks: one for the view or table after the node with symbol 1090, and
 * one for the trigger itself. Nothing is queued when CheckTriggerName returns false, which happens
 * when the trigger name carries a database name.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.AlterStatements
{
	internal class AlterTriggerObjectExistenceChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			// When the statement holds exactly two direct identifiers, this call also records the
			// trigger's target as a data source in the context.
			if (!CreateTriggerObjectExistenceChecker.CheckTriggerName(token, context)) return;


			Token source = ParsedTreeHelper.FindToken(token.AsNonterminal, 1090).NextNonComment();
			ObjectName sourceName = ObjectName.GetObjectName(source);

			context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
				new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.View | SqlTypes.Table), sourceName.ToString(), source),
					context.Highlighter.ChangesTracker.BaseLocation, sourceName, SqlTypes.View | SqlTypes.Table));

			Token op = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlTerminalConstants.SelsaRen_ID_TAB_SYMBOLS.ID_ID);
			// When the identifier FindToken returns is the same token as the target already
			// checked above, no separate trigger check is queued.
			if (op != source)
			{
				ObjectName opName = ObjectName.GetObjectName(op);
				context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
					new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.Trigger), opName.ToString(), op),
						context.Highlighter.ChangesTracker.BaseLocation, opName, SqlTypes.Trigger));
			}
		}
	}
}
