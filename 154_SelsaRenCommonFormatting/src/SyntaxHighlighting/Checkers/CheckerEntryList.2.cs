namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers
{
	/// <summary>
	/// Class that represents set of pairs of token checkers and handlers
	/// </summary>
	internal class CheckerEntryList : BaseCheckerEntryList<CheckerContext>
	{
	}
}
