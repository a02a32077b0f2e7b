/*
 * For a token without a 2616 child, queues a ColumnDefinitionCheck that holds a prepared
 * column-without-type error, the base location and the name taken from the 2398 child. The error
 * is only built here and handed to the check; it is not added to the highlighter directly. A token
 * with a 2616 child queues nothing.
 */
using System;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.TableDefinition
{
	internal class ColumnDefinitionChecker : Checker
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
			if (token.AsNonterminal.FindTokenNonRecursive(2616) != null)
			{
				return;
			}
			ObjectName objectName = ObjectName.GetObjectName(token.AsNonterminal.FindTokenNonRecursive(2398));
			ColumnDefinitionCheck item = new ColumnDefinitionCheck(new SyntaxError(Resource.ERRORDEFINITIONCOLUMNWITHOUTTYPE, objectName.Name, token), context.Highlighter.ChangesTracker.BaseLocation, objectName);
			context.Highlighter.AddMetadataCheck(item);
		}
	}
}
