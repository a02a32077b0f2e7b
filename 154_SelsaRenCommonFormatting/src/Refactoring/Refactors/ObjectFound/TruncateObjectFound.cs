using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Create object dependencies for truncate statement.
	/// </summary>
	internal class TruncateObjectFound : AbstractObjectFound
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TruncateObjectFound"/> class.
		/// </summary>
		public TruncateObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// There is no null check, and the helper receives whatever name lookup returns.
			Token nameToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name);

			AddObjectFound(token.AsNonterminal, nameToken, SqlTypes.Table);
		}		
	}
}
