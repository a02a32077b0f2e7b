using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	/// SqlFormatterDeleteStatement
	/// </summary>
    internal class SqlFormatterDeleteStatement : Formatter
	{
		#region Constants

		private const int FilterDataSetSymbol = 2327;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlFormatterDeleteStatement"/> class.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <param name="logger">The logger.</param>
		public SqlFormatterDeleteStatement(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		#endregion

		#region Formatting

		public override void Format(
			[SuppressMessage("SonarQube", "S2479: Whitespace and control characters in string and char literals need to be explicit",
				Justification = "GARBAGE is considered a string control character.")]Token token,
			FormattingContext formattingContext)
		{
			//set line brake after filter clause start
			Token whereToken = token.AsNonterminal.FindTokenNonRecursive(FilterDataSetSymbol);

			if (whereToken != null)
			{
				// The token after the filter clause start goes on a new line.
				SqlFormatterHelper.ShiftTokenOnNewLine(whereToken.NextNonComment());
			}
		}

		#endregion
	}
}
