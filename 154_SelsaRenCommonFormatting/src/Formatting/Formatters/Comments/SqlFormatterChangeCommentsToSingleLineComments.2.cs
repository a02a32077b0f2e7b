/*
 * Turns a block comment into a run of line comments within its parent's token list when the
 * matching option is on. The parent's children are copied into a new array with the comment
 * swapped for one new CommentToken per non-blank body line. Whitespace is then moved onto the new
 * tokens, and ParsedTreeHelper.ReplaceTokens installs the array.
 */
using System;
using System.IO;
using System.Text;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Comments
{
	/// <summary>
	///     SqlFormatterChangeCommentsToSingleLineComments implementation
	/// </summary>
	internal class SqlFormatterChangeCommentsToSingleLineComments : Formatter
	{
		/// <summary>
		///     Initializes an instance of the SqlFormatterChangeCommentsToSingleLineComments class
		/// </summary>
		/// <param name="options">Instance of the FormattingOptions</param>
		/// <param name="logger">Instance of the FormattingLogger</param>
		public SqlFormatterChangeCommentsToSingleLineComments(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{ }

		/// <summary>
		///     Formats the token using the formatter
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

			NonterminalToken parent = commentToken.Parent;
			if (parent == null)
			{
				return;
			}

			if (!options.CommentsAllCommentsToLineEx || !commentToken.IsBlock)
			{
				return;
			}

			SimpleArray<Token> oldTokens = parent.Tokens;
			SimpleArray<Token> newTokens = new SimpleArray<Token>(parent.Tokens.Length);
			for (int i = 0; i < oldTokens.Length; i++)
			{
				Token oldToken = oldTokens[i];
				if (oldToken != commentToken)
				{
					newTokens.Add(oldToken);
					continue;
				}

				// Processing of block comment
				CommentToken lastNewToken = null;
				// Drops two characters from each end and trims trailing whitespace, so trailing
				// blank lines in the body produce no tokens.
				using (StringReader reader = new StringReader(oldToken.Text.Substring(2, oldToken.Text.Length - 4).TrimEnd(SqlFormatterHelper.WhitespaceChars)))
				{
					// The original preceding garbage goes to the first new token; later ones get
					// only the line breaks gathered since the previous one.
					StringBuilder precedingGarbage = new StringBuilder(commentToken.PrecedingGarbageText);
					string line = reader.ReadLine();
					while (line != null)
					{
						line = line.TrimEnd(SqlFormatterHelper.WhitespaceChars);
						if (string.IsNullOrEmpty(line))
						{
							// Leading blank lines are dropped and later ones are kept as breaks:
							// lines "a", "", "b" give "--a", then "--b" preceded by one break.
							if (lastNewToken != null)
							{
								precedingGarbage.AppendLine();
							}
						}
						else
						{
							// Only trailing whitespace was trimmed, so indentation after the
							// dashes stays, and the text ends in its own line break.
							StringBuilder newTokenText = new StringBuilder("--").AppendLine(line);
							lastNewToken = new CommentToken(new Symbol(4, "internal_Comment_Line", SymbolType.Fragment), newTokenText.ToString(), new Location(), new GarbageContainer(precedingGarbage.ToString()));
							precedingGarbage.Length = 0;
							newTokens.Add(lastNewToken);
						}

						line = reader.ReadLine();
					}
				}

				// New tokens end in a line break, so a leading break in the following garbage
				// would double it.
				if (lastNewToken != null)
				{
					SqlFormatterHelper.RemoveLeadingLineBreak(commentToken.FollowingGarbage);
				}

				if (commentToken.IsLastToken)
				{
					// An all-whitespace body yields no token, so the trailing garbage then moves
					// to the previous terminal.
					TerminalToken tokenToSetFollowingGarbage = lastNewToken ?? commentToken.PreviousTerminal;
					if (tokenToSetFollowingGarbage != null)
					{
						tokenToSetFollowingGarbage.SetFollowingGarbage(commentToken.FollowingGarbage);
					}
				}
			}

			// Change contents of the parent token
			ParsedTreeHelper.ReplaceTokens(parent, newTokens);
		}
	}
}
