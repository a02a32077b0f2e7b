/*
 * Queues existence checks for two optional clauses: the filegroup named after node 729 and the
 * user named after node 210. Either clause may be absent, so each check is queued only when its
 * node is found.
 */
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
	internal class CreateFulltextCatalogObjectExistenceChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			//Check filegroup
			Token filegroup = ParsedTreeHelper.FindToken(token.AsNonterminal, 729); //fulltext_stoplist_and_file_group_opt_2
			if (filegroup != null)
			{
				// The name is the first non-comment token after the clause node, so a comment
				// between the keyword and the name does not hide it; the error is anchored on that
				// name token.
				Token filegroupNameTerminal = filegroup.NextNonComment();
				ObjectName filegroupName = ObjectName.GetObjectName(filegroupNameTerminal);

				context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
					new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.Filegroup), filegroupName.ToString(),filegroupNameTerminal),
					context.Highlighter.ChangesTracker.BaseLocation, filegroupName, SqlTypes.Filegroup));
			}

			//Check ownership
			Token owner = ParsedTreeHelper.FindToken(token.AsNonterminal, 210); //owner_opt_1
			if (owner != null)
			{
				// Owner names are looked up as SqlTypes.User, independently of the filegroup check
				// above.
				Token ownerNameTerminal = owner.NextNonComment();
				ObjectName ownerName = ObjectName.GetObjectName(ownerNameTerminal);

				context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
					new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.User), ownerName.ToString(),ownerNameTerminal),
					context.Highlighter.ChangesTracker.BaseLocation, ownerName, SqlTypes.User));
			}
		}
	}
}
