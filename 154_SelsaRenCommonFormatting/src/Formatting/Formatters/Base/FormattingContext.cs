namespace SelsaRen.Common.Formatting.Formatting.Formatters.Base
{
	/// <summary>
	/// Carries per-run state that formatters read; it is immutable once built.
	/// </summary>
	internal class FormattingContext
	{
		internal FormattingContext(bool isFirstStatementLocal)
		{
			this.IsFirstStatementLocal = isFirstStatementLocal;
		}

		// Gets an indication of the first declare statement in a block of local variables
		internal bool IsFirstStatementLocal { get; }
	}
}
