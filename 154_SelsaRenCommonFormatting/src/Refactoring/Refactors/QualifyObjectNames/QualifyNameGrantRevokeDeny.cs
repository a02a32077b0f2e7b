using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for GRANT, REVOKE and DENY: qualifies the securable named in the ON part.
    /// </summary>
    internal class QualifyNameGrantRevokeDeny:Refactor
    {
        public QualifyNameGrantRevokeDeny(Formatting.FormattingLogger logger)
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
            // The grant node holds the ON clause; a statement without it grants permissions that
            // have no object, and nothing is done.
            Token onToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlSymbols.grant, false);
            if (onToken == null)
            {
                return;
            }

            // The search is recursive here, because the name sits deeper inside the ON part.
            Token objectNameToken = ParsedTreeHelper.FindToken(onToken.AsNonterminal, (int)SqlSymbols.Full_object_name, true);
            if (objectNameToken == null)
            {
                return;
            }

            SqlTypes type;
            int containsSchema;
            // The type comes from a class prefix such as OBJECT:: in the statement, so the lookup
            // matches the kind of securable that was written.
            ObjectName objectName = ParsedTreeHelper.ParseObject(objectNameToken.AsNonterminal, out type, out containsSchema);
            objectName = refactorContextSettings.MetadataHelper.QualifyName(objectName, type);
            if (objectName != null)
            {
                ParsedTreeHelper.ReplaceName(objectNameToken.AsNonterminal, objectName, containsSchema);
            }
        }
    }
}
