using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
	/// <summary>
	/// Refactor for a resource governor statement, whose only object name is a classifier function.
	/// </summary>
	internal class QualifyNameAlterResourceGovernor: Refactor
	{
		public QualifyNameAlterResourceGovernor(Formatting.FormattingLogger logger)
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
            // The recursive search is off, so only the top-level function name is qualified.
            Token functionObjectName = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlSymbols.Full_object_name, false);
            if (functionObjectName != null)
            {
                // The name is resolved only as a function; any other object type found under the
                // same name is not used.
                ParsedTreeHelper.QualifyObjectName(
                    functionObjectName.AsNonterminal,
                    SqlTypes.Function,
                    refactorContextSettings.MetadataHelper);
            }
		}
	}
}
