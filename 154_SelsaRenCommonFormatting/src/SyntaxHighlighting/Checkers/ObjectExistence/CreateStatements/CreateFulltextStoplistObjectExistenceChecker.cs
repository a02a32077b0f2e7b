/*
 * Queues existence checks for an optional owner user and an optional source full-text stoplist.
 * The owner is the name after node 210; the source is the first non-comment token after node 775.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
	internal class CreateFulltextStoplistObjectExistenceChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			//Check ownership
			Token owner = ParsedTreeHelper.FindToken(token.AsNonterminal, 210); //owner_opt_1
			if (owner != null)
			{
				// The name comes from the first non-comment token after the owner node, which is
				// also where the error is shown.
				Token ownerNameTerminal = owner.NextNonComment();
				ObjectName ownerName = ObjectName.GetObjectName(ownerNameTerminal);

				context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
					new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.User), ownerName.ToString(),ownerNameTerminal),
					context.Highlighter.ChangesTracker.BaseLocation, ownerName, SqlTypes.User));
			}

			//Check source
			Token source = ParsedTreeHelper.FindToken(token.AsNonterminal, 775)?.NextNonComment();
			// The null-conditional operators let a missing node 775 fall through without error.
			// The stoplist check runs only when the token after that node is an identifier, so any
			// other token there queues nothing.
			if (source?.Symbol.Index == (int)SqlTerminalConstants.SelsaRen_ID_TAB_SYMBOLS.ID_ID)
			{
				ObjectName sourceName = ObjectName.GetObjectName(source);

				context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
					new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.FulltextStoplist), sourceName.ToString(),source),
					context.Highlighter.ChangesTracker.BaseLocation, sourceName, SqlTypes.FulltextStoplist));
			}
		}
	}
}
