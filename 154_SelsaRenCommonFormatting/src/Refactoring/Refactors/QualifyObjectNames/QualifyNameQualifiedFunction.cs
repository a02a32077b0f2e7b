using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// The class that qualifies the names in function calls
    /// </summary>
    internal class QualifyNameQualifiedFunction: Refactor
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="logger">The global class object to do the logging</param>
        public QualifyNameQualifiedFunction(Formatting.FormattingLogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Does the processing of this specific refactor class
        /// </summary>
        /// <param name="token">
        /// The parse tree root
        /// </param>
        /// <param name="refactorContextSettings">
        /// The user settings for this refactor
        /// </param>
        /// <param name="globalRefactorContext">
        /// An object that can be used to share resources between the refactor classes
        /// </param>
        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // A table hint list means that this call syntax is a table with hints rather than a
            // function call, so it is left unchanged.
            Token tableHintList = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.Table_hint_list);
            if (tableHintList != null && RefactorHelper.IsTableHintList(tableHintList))
            {
                return;
            }

            Token fullObjectName = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.Full_object_name);
            if (fullObjectName != null)
            {
                ObjectName object_name = ObjectName.GetObjectName(fullObjectName);
                // Built-in functions are never looked up in the metadata, so they never receive a
                // schema prefix.
                if (RefactorHelper.IsInternalFunction(object_name))
                {
                    return;
                }

                // The result goes into a new variable, so the original name stays available; a
                // null result leaves the text as written.
                ObjectName new_object_name = refactorContextSettings.MetadataHelper.QualifyName(object_name, SqlTypes.Function);
                if (new_object_name != null)
                {
                    ParsedTreeHelper.ReplaceName(fullObjectName.AsNonterminal, new_object_name);
                }
            }
        }
    }
}
