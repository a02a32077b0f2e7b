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
    /// The class that processes the ALTER SCHEMA statement
    /// </summary>
    internal class QualifyNameAlterSchema: Refactor
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="logger">Gets and stores the global logger object</param>
        internal QualifyNameAlterSchema(Formatting.FormattingLogger logger)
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
            // Only a direct child of the statement is taken; when no object name is present, the
            // statement is skipped.
            Token fullObjectNameToken = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.Full_object_name);
            if (fullObjectNameToken == null)
            {
                return;
            }

            // The transferred object is resolved with table metadata only, so other kinds of
            // securable keep their original text.
            ObjectName object_name = ObjectName.GetObjectName(fullObjectNameToken);
            // When the table is unknown, QualifyName returns null and nothing is replaced.
            object_name = refactorContextSettings.MetadataHelper.QualifyName(object_name, SqlTypes.Table);
            if (object_name != null)
            {
                ParsedTreeHelper.ReplaceName(fullObjectNameToken.AsNonterminal, object_name);
            }
        }
    }
}
