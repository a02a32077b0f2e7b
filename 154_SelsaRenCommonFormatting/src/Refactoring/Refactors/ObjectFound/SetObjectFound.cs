using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Create dependencies between object and set statements.
	/// </summary>
	internal class SetObjectFound : ExpressionObjectFound
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SetObjectFound"/> class.
		/// </summary>
		public SetObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// The name is recorded as a table, and the whole statement is then scanned as an
			// expression.
			Token nameToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name);
			if (nameToken != null)
			{
				AddObjectFound(token.AsNonterminal, nameToken, SqlTypes.Table);
			}
			FormatExpression(token);
		}
	}
}
