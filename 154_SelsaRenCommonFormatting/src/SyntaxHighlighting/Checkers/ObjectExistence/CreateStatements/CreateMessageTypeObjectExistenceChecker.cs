/*
 * Queues existence checks for two optional clauses: an owner user after node 210 and an XML schema
 * collection after node 308. Each check is queued only when its node is present, and each error is
 * anchored on the name token that follows the node.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
	internal class CreateMessageTypeObjectExistenceChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			ThrowIfArgumentNull(token, "token");
			ThrowIfArgumentNull(context, "context");

			//Check ownership
			Token owner = ParsedTreeHelper.FindToken(token.AsNonterminal, 210); //owner_opt_1
			if (owner != null)
			{
				// NextNonComment skips comments, so the name is found even when a comment
				// separates it from the clause.
				Token ownerNameTerminal = owner.NextNonComment();
				ObjectName ownerName = ObjectName.GetObjectName(ownerNameTerminal);

				context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
					new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.User), ownerName.ToString(),ownerNameTerminal),
					context.Highlighter.ChangesTracker.BaseLocation, ownerName, SqlTypes.User));
			}

			//Check schema
			Token xmlSchema = ParsedTreeHelper.FindToken(token.AsNonterminal, 308); //message_type_name_opt_1
			if (xmlSchema != null)
			{
				// The collection is looked up as SqlTypes.XmlSchemaCollection, and the same value
				// names the object kind in the error text.
				Token xmlNameTerminal = xmlSchema.NextNonComment();
				ObjectName xmlName = ObjectName.GetObjectName(xmlNameTerminal);

				context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
					new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
						SqlTypesHelper.ToString(SqlTypes.XmlSchemaCollection), xmlName.ToString(),xmlNameTerminal),
					context.Highlighter.ChangesTracker.BaseLocation, xmlName, SqlTypes.XmlSchemaCollection));
			}
		}
	}
}
