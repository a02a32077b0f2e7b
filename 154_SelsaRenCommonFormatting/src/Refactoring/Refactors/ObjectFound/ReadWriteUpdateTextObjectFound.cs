using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Search Raad, Write and Update text statements for object dependencies.
	/// </summary>
	internal class ReadWriteUpdateTextObjectFound : AbstractObjectFound
	{
	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ReadWriteUpdateTextObjectFound"/> class.
		/// </summary>
		public ReadWriteUpdateTextObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		/// <summary>
		/// Public method for searching the tokens and determining object dependencies.
		/// </summary>
		/// <param name="token">Token.</param>     
		/// <param name="refactorContextSettings">Context settings</param>
		/// <param name="globalRefactorContext">Global refactor context</param>
		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// The direct name child, which is the table.column text pointer target, is recorded as
			// a column reference on a table.
			Token objectToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name);
			if (objectToken != null)
			{
				AddColumnFound(token.AsNonterminal, objectToken, SqlTypes.Table, null);
			}
		}
	}
}
