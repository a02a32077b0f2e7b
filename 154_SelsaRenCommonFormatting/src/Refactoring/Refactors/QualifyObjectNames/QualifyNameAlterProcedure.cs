/*
 * Qualifies one procedure name. The first direct Full_object_name child is read into an ObjectName
 * and passed to the metadata helper as a Procedure. The qualified result is then written back into
 * that same node.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    internal class QualifyNameAlterProcedure:Refactor
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="logger">Gets and stores the global logger object</param>
        internal QualifyNameAlterProcedure(Formatting.FormattingLogger logger)
            :base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Searches only the node's direct children, so a Full_object_name nested deeper is
            // left alone.
            Token fullObjectNameToken = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.Full_object_name);
            if (fullObjectNameToken == null)
            {
                return;
            }

            ObjectName object_name = ObjectName.GetObjectName(fullObjectNameToken);
            object_name = refactorContextSettings.MetadataHelper.QualifyName(object_name, SqlTypes.Procedure);
            // A null result means no qualified name was produced, and the parse tree stays
            // unchanged.
            if (object_name != null)
            {
                ParsedTreeHelper.ReplaceName(fullObjectNameToken.AsNonterminal, object_name);
            }
        }
    }
}
