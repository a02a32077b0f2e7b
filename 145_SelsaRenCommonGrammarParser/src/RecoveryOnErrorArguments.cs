/*
 * Bundles the flags and text buffers passed between error-recovery steps; it holds no logic, so
 * every value comes from its callers.
 */
using System.Text;

namespace SelsaRen.Common.GrammarParser
{
    internal class RecoveryOnErrorArguments
    {
        #region Properties

        internal StringBuilder ErrorStatementText { get; set; }

        internal bool IsEnableSmartRecovery { get; set; }

        internal bool IsInternalRecovered { get; set; }

        internal bool IsRecovered { get; set; }

        internal bool RecoveryOnLexicalError { get; set; }

        internal StringBuilder TokenGarbage { get; set; }

        #endregion
    }
}
