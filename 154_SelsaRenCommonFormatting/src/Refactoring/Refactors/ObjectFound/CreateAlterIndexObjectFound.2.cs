/*
 * Reports the table or view that an index statement targets. The object is the first non-comment
 * token after ON, and GetObjectType picks which kinds may match.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Search Create (ALTER | DROP) Index statements for object dependencies.
	/// </summary>
	internal class CreateAlterIndexObjectFound : AbstractObjectFound
	{
		#region Constructor

        /// <summary>
		/// Initializes a new instance of the <see cref="CreateAlterIndexObjectFound"/> class.
		/// </summary>
		public CreateAlterIndexObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		protected override void InternalFormat(Token token,
			RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			Token objectToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.On).NextNonComment();

			// Only a name token is recorded, so a different token after ON adds nothing.
			if (objectToken != null && objectToken.Symbol.Index == SQLSymbols.name)
			{
				AddObjectFound(token.AsNonterminal, objectToken, GetObjectType(token));
			}
		}

		/// <summary>
		/// Chooses the allowed kinds from the statement symbol.
		/// </summary>
		private static SqlTypes GetObjectType(Token token)
		{
			// A rebuild_statement is reported as targeting a table only.
			if (token.Symbol.Index == SQLSymbols.rebuild_statement)
			{
				return SqlTypes.Table;
			}
			// Every other index statement may target either a view or a table, because indexes can
			// exist on both.
			return SqlTypes.View | SqlTypes.Table;
		}
	}
}
