/*
 * Queues one metadata check that the view or table named after node 1090 exists, anchoring the
 * error on that name token.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
	internal class CreateStatisticsObjectExistenceChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			//Check source
			Token source = ParsedTreeHelper.FindToken(token.AsNonterminal, 1090).NextNonComment();
			ObjectName sourceName = ObjectName.GetObjectName(source);

			// View | Table combines flags, so either kind satisfies the lookup; the same
			// combination supplies the object kind shown in the error.
			context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
				new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.View | SqlTypes.Table), sourceName.ToString(), source),
					context.Highlighter.ChangesTracker.BaseLocation, sourceName, SqlTypes.View | SqlTypes.Table));
		}
	}
}
