using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Search create(alter) object dependencies in create(alter) full text statements.
	/// </summary>
	internal class FulltextIndexObjectFound : AbstractObjectFound
	{
	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="FulltextIndexObjectFound"/> class.
		/// </summary>
		public FulltextIndexObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// The first direct name child is taken as the table or view, and an empty result would
			// throw.
			Token fulltextIndexName = token.AsNonterminal.FindTokensNonRecursive(SQLSymbols.name)[0];			
			AddObjectFound(token.AsNonterminal, fulltextIndexName, SqlTypes.View | SqlTypes.Table);
		}
	}
}
