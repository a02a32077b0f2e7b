/*
 * Bundles the flags and text buffers used by one recovery-on-error call into a single object of
 * settable properties, with no logic of its own.
 */
using System.Text;

namespace SelsaRen.Common.GrammarParser
{
	/// <summary>
	/// Encapsulates parameters of Parser.RecoveryOnError method.  
	/// </summary>
	internal class RecoveryOnErrorArguments
	{
		internal bool IsEnableSmartRecovery { get; set; }
		internal StringBuilder ErrorStatementText { get; set; }
		internal bool IsRecovered { get; set; }
		internal bool IsInternalRecovered { get; set; }
		internal StringBuilder TokenGarbage { get; set; }
		internal bool RecoveryOnLexicalError { get; set; }
	}
}
