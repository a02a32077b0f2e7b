/*
 * Queues one metadata check on the identifier found under the statement: the data type it names is
 * checked with ERROR_OBJECT_EXISTS, and the error is anchored on that token.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
	internal class CreateTypeChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			//Check source
			Token source = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlTerminalConstants.SelsaRen_ID_TAB_SYMBOLS.ID_ID);
			ObjectName sourceName = ObjectName.GetObjectName(source);

			// The looked-up kind is SqlTypes.DataType, and the same value names that kind in the
			// message.
			context.Highlighter.AddMetadataCheck(new ObjectExistCheck(
				new SyntaxError(Resource.ERROR_OBJECT_EXISTS,
						SqlTypesHelper.ToString(SqlTypes.DataType), sourceName.ToString(), source),
					context.Highlighter.ChangesTracker.BaseLocation, sourceName, SqlTypes.DataType));
		}
	}
}
