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
    /// Refactor for an ALTER AUTHORIZATION statement: qualifies the first object name found, using
    /// the object type that the statement itself names.
    /// </summary>
    internal class QualifyNameAlterAuthorization : Refactor
    {
        public QualifyNameAlterAuthorization(Formatting.FormattingLogger logger)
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
            // The null check that other rules make is absent here, so this rule expects every
            // statement it receives to hold a full object name.
            Token objectToken = ParsedTreeHelper.FindToken(
                token.AsNonterminal,
                (int)SqlSymbols.Full_object_name,
                false);
            SqlTypes type;
            int containsSchema;
            // ParseObject reports both the object type written in the statement and how much of a
            // schema prefix is already present, so ReplaceName can keep that prefix intact.
            ObjectName parsedName = ParsedTreeHelper.ParseObject(objectToken.AsNonterminal, out type, out containsSchema);
            // QualifyName returns null when the metadata cannot resolve the name, and the tree is
            // then left unchanged.
            parsedName = refactorContextSettings.MetadataHelper.QualifyName(parsedName, type);
            if (parsedName != null)
            {
                ParsedTreeHelper.ReplaceName(objectToken.AsNonterminal, parsedName, containsSchema);
            }
        }
    }
}
