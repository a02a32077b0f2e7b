/*
 * Queues a metadata check on the identifier found under the statement token. The expected object
 * type comes from what ParsedTreeHelper.ParseObject derives from that identifier, not from a fixed
 * value.
 */
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.AlterStatements
{
	internal class AlterAuthorizationObjectExistenceChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			Token source = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlTerminalConstants.SelsaRen_ID_TAB_SYMBOLS.ID_ID, false);
			SqlTypes type; int rec;
			// The parsed type goes into both the error text and the check, so the message names
			// the same kind of object that is looked up.
			ObjectName sourceName = ParsedTreeHelper.ParseObject(source.AsNonterminal, out type, out rec);
			context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
				new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
					SqlTypesHelper.ToString(type), sourceName.ToString(), source),
					context.Highlighter.ChangesTracker.BaseLocation, sourceName, type));
		}
	}
}
