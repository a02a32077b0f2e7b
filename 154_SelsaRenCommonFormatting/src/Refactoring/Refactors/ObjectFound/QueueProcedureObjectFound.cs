/*
 * Reports the activation procedure named in a queue statement as a procedure dependency. The first
 * name child is taken.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Create object dependencies in Queue procedures.
	/// </summary>
	internal class QueueProcedureObjectFound : AbstractObjectFound
	{
	
		public QueueProcedureObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }
		

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			Token nameToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name);
			// Queue statements without a name child record nothing.
			if (nameToken != null)
			{
				AddObjectFound(token.AsNonterminal, nameToken, SqlTypes.Procedure);
			}
		}
	}
}
