/*
 * Queues a metadata check that the identifier found under the statement token names an existing
 * object of type Function, with the error anchored on that identifier.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.AlterStatements
{
	internal class AlterResourceGovernorObjectExistenceChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			Token source = ParsedTreeHelper.FindToken(token.AsNonterminal, 
				(int)SqlTerminalConstants.SelsaRen_ID_TAB_SYMBOLS.ID_ID);
			ObjectName sourceName = ObjectName.GetObjectName(source);
			// The same SqlTypes.Function value feeds both the error text and the check; changing
			// one without the other makes the message disagree with the lookup.
			context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
				new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
					SqlTypesHelper.ToString(SqlTypes.Function), sourceName.ToString(), source),
					context.Highlighter.ChangesTracker.BaseLocation, sourceName, SqlTypes.Function));
		}
	}
}
