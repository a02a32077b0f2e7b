/*
 * Reports the table or view named in CREATE STATISTICS and UPDATE STATISTICS statements. The
 * object token is located differently for each statement, and one shared check then records it as
 * a view or table.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Formatting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Search object dependencies in create update object statistics statement.
	/// </summary>
	internal class CreateUpdateStatisticsObjectFound : AbstractObjectFound
	{
	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateUpdateStatisticsObjectFound"/> class.
		/// </summary>
		public CreateUpdateStatisticsObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		#endregion //Constructor

		#region AbstractObjectFound

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			Token objectToken = null;
			// Each statement symbol has its own place for the object name; any other symbol leaves
			// objectToken null.
			switch (token.Symbol.Index)
			{
				case SQLSymbols.create_statistics_stmt:
					// CREATE STATISTICS names its object after ON, for example ON dbo.T (Col).
					objectToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.On).
						NextNonComment();
					break;
				case SQLSymbols.update_statsitics_stmt:
					// UPDATE STATISTICS names its object directly as the first name child.
					objectToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name);
					break;
			}

			// A null token or a non-name token records nothing, which covers an unmatched
			// statement symbol.
			if (objectToken != null && objectToken.Symbol.Index == SQLSymbols.name)
			{
				AddObjectFound(token.AsNonterminal, objectToken, SqlTypes.View | SqlTypes.Table);
			}
		}

		#endregion //AbstractObjectFound
	}
}
