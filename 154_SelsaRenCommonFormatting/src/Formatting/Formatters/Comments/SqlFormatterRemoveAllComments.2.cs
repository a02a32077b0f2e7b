using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Comments
{
	/// <summary>
	/// SqlFormatterRemoveAllComments implementation
	/// </summary>
	internal class SqlFormatterRemoveAllComments : Formatter
	{
		/// <summary>
		/// Initializes an instance of the SqlFormatterRemoveAllComments class
		/// </summary>
		/// <param name="options">Instance of the FormattingOptions</param>
		/// <param name="logger">Instance of the FormattingLogger</param>
		public SqlFormatterRemoveAllComments(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{ }

		/// <summary>
		/// Formats the token using the formatter
		/// </summary>
		/// <param name="token">Token to format</param>
		/// <param name="formattingContext">Contextual information for the formatting</param>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			CommentToken commentToken = token as CommentToken;
			if (commentToken == null)
			{
				return;
			}

			if (options.CommentsRemoveLineCommentsEx && commentToken.IsSingleline || options.CommentsRemoveBlockCommentsEx && commentToken.IsBlock)
			{
				// A line comment's own line break vanishes with it, so a break is put before the
				// next token to keep that statement on its own line.
				if(commentToken.IsSingleline && commentToken.NextTerminal != null)
				{
					SqlFormatterHelper.InsertLeadingLineBreak(commentToken.NextTerminal.PrecedingGarbage);
				}
			 	// Block comments get no extra break, because the text around them already
			 	// separates the statements.
			 	ParsedTreeHelper.RemoveToken(commentToken, false);
			}
		}
	}
}
