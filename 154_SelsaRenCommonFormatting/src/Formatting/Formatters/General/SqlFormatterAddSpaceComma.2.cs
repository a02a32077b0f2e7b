/*
 * Sets the whitespace around a comma token according to the two comma-spacing options.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
	internal class SqlFormatterAddSpaceComma : Formatter
	{
		internal SqlFormatterAddSpaceComma(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			if (options.GeneralAddSpacesBeforeCommas)
			{
				SqlFormatterHelper.InitializeGarbageExceptLine(token.PrecedingGarbage, " ", false);
			}
			if (options.GeneralAddSpacesAfterCommas)
			{
				// A line break after the comma is kept, so wrapped lists stay wrapped. Otherwise
				// the following whitespace becomes one space.
				if (token.FollowingGarbage.IsContainLineBreak())
				{
					return;
				}
				token.FollowingGarbage.Initialize(" ");
			}
		}
	}
}
