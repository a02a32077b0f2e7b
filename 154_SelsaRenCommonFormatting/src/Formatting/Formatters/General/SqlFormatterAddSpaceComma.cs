using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	/// <summary>
	/// Add space after comma.
	/// </summary>
	internal class SqlFormatterAddSpaceComma : Formatter
	{
		internal SqlFormatterAddSpaceComma(FormattingOptions options, FormattingLogger logger)
			: base(options, logger) { }

		/// <summary>
		/// Format - add space before and after comma.
		/// </summary>
		/// <param name="token">The comma token.</param>
		/// <param name="formattingContext">The formatting context.</param>
		public override void Format(Token token, FormattingContext formattingContext)
		{
            // Line breaks before the comma survive, and only the other whitespace becomes one
            // space.
            if (m_options.GeneralAddSpacesBeforeCommas)
                SqlFormatterHelper.InitializeGarbageExceptLine(token.PrecedingGarbage, " ", false);

		    if (m_options.GeneralAddSpacesAfterCommas)
		    {
		        // A comma that ends a line keeps its break, so the next item is not pulled up onto
		        // that line.
		        if (token.FollowingGarbage.IsContainLineBreak())
		            return;
		        token.FollowingGarbage.Initialize(" ");
		    }
		}
	}
}
