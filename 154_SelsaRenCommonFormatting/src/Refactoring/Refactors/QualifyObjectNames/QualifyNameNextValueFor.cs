using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
	/// <summary>
	/// Refactor for NEXT VALUE FOR: the name is always looked up as a sequence.
	/// </summary>
	internal class QualifyNameNextValueFor: Refactor
	{
		public QualifyNameNextValueFor(Formatting.FormattingLogger logger)
            : base(logger)
		{
		}

        /// <summary>
        /// This method is called after the AST (parse tree) for the SQL command has been generated and is
        /// used to begin the actual formatting and any other transformations that are to be done on the SQL command
        /// </summary>
        /// <param name="token">
        /// Root token
        /// </param>
        /// <param name="refactorContextSettings">
        /// Context
        /// </param>
        /// <param name="globalRefactorContext">
        /// The object that holds information that is shared between the various transformations sometimes
        /// </param>
		protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
            // The as-cast gives null when the child is not a nonterminal, and the statement is
            // then skipped.
            NonterminalToken functionObjectName = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.Full_object_name) as NonterminalToken;
            if (functionObjectName != null)
            {
                ParsedTreeHelper.QualifyObjectName(
                    functionObjectName,
                    SqlTypes.Sequence,
                    refactorContextSettings.MetadataHelper);
            }
		}
	}
}
