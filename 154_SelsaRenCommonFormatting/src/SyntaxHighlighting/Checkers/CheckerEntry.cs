namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers
{
	/// <summary>
	/// Class that represents pair of token checker and handler
	/// </summary>
	internal class CheckerEntry : BaseCheckerEntry<CheckerContext>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CheckerEntry"/> class.
		/// </summary>
		/// <param name="tokenIndex">Index of the token.</param>
		/// <param name="checker">The checker.</param>
		internal CheckerEntry(int tokenIndex, Checker checker)
			: base(tokenIndex, checker)
		{
		}
	}
}
