using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Set dependencies between objects and table_references statements.
	/// </summary>
	internal class TableReferencesObjectFound : AbstractObjectFound
	{
	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TableReferencesObjectFound"/> class.
		/// </summary>
		public TableReferencesObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// The name is passed without a null check, so the helper receives null when there is
			// no name.
			Token objectToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name);
			AddObjectFound(token.AsNonterminal, objectToken, SqlTypes.Table);
		}		
	}
}
