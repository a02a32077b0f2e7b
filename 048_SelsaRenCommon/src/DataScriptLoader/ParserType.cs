namespace SelsaRen.Common.DataScriptLoader
{
	/// <summary>Specify the kind of the data prosess in SyntaxParser.ProcessText()</summary>
	public enum ParserType
	{
		/// <value>Argument 1 - Quick search; Searching a string into the T-SQL scripts.</value>
		QuickSearch,
		/// <value>Argument 2 - Full Parser; Using two-dimensional State Machine for specified SQL Language core keywords.</value>
		FullParser
	}
}
