/*
 * Finds the object named in an ALTER AUTHORIZATION statement and reports it as a dependency
 * through AddObjectFound. It takes the first name child and strips the OBJECT:: prefix with the
 * helper shared with GRANT, DENY and REVOKE.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Search code object references in ALTER Authorization statement.
	/// </summary>
	internal class AlterAuthorizationObjectFound : AbstractObjectFound
	{
	
		public AlterAuthorizationObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			Token secObjectNameToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name);
			// ExtractNameOfObject returns null when the securable is not an OBJECT:: form, such as
			// a schema or type, so nothing is recorded.
			secObjectNameToken = GrantDenyRevokeObjectFound.ExtractNameOfObject(secObjectNameToken);
			if (secObjectNameToken != null)
			{
				// The mask allows every object kind an authorization can target, so the helper can
				// match whichever kind exists.
				AddObjectFound(token.AsNonterminal, secObjectNameToken, SqlTypes.FunctionObject |
					SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Synonym | SqlTypes.Queue
					| SqlTypes.Aggregate);
			}
		}
	}
}
