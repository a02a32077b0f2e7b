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
    /// Refactor for DROP SIGNATURE: qualifies a module, but leaves an assembly as it is.
    /// </summary>
    internal class QualifyNameDropSignature: Refactor
    {
        public QualifyNameDropSignature(Formatting.FormattingLogger logger)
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
            Token fullObjectNameToken = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.Full_object_name);
            if (fullObjectNameToken == null)
            {
                return;
            }

            SqlTypes type;
            int containsSchema;
            ObjectName object_name = ParsedTreeHelper.ParseObject(fullObjectNameToken.AsNonterminal, out type, out containsSchema);
            // Assembly names have no schema, so they are never qualified.
            if (type == SqlTypes.Assembly)
            {
                return;
            }

            // The parsed type is discarded, and any kind of object that can hold a signature is
            // allowed to match.
            type = SqlTypes.FunctionObject | SqlTypes.Procedure | SqlTypes.Trigger | SqlTypes.Aggregate;
            object_name = refactorContextSettings.MetadataHelper.QualifyName(object_name, type);
            if (object_name != null)
            {
                // The containsSchema value from the parse keeps any existing prefix intact when
                // the name is rewritten.
                ParsedTreeHelper.ReplaceName(fullObjectNameToken.AsNonterminal, object_name, containsSchema);
            }
        }
    }
}
