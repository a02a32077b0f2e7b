/*
 * Reports the table or view that a DML trigger is attached to. It takes the first non-comment
 * token after ON and records it only when it is a name.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Formatting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Search DML (ALTER | CREATE) TRIGGGER object dependencies.
	/// </summary>
	internal class DmlTriggerObjectFound : AbstractObjectFound
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DmlTriggerObjectFound"/> class.
		/// </summary>
		public DmlTriggerObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		#region AbstractObjectFound

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// The trigger's target follows ON, for example CREATE TRIGGER tr ON dbo.T.
			Token objectToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.On).NextNonComment();

			if (objectToken != null && objectToken.Symbol.Index == SQLSymbols.name)
			{
				// A DML trigger may sit on a table or a view, so both kinds are allowed.
				AddObjectFound(token.AsNonterminal, objectToken, SqlTypes.View | SqlTypes.Table);
			}
		}

		#endregion //AbstractObjectFound
	}
}
