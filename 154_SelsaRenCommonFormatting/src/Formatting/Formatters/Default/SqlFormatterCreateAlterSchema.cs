/*
 * Indents the 2562 child of a CREATE/ALTER SCHEMA statement by the general indent size from the
 * statement token. A Decrement tag after the whole statement closes that indent.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	///     Formatter for CREATE/ALTER SCHEMA statement
	/// </summary>
	internal class SqlFormatterCreateAlterSchema : Formatter
	{
		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public SqlFormatterCreateAlterSchema(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}

		#endregion

		/// <summary>
		///     Format CREATE/ALTER SCHEMA statement
		/// </summary>
		/// <param name="token">Token to format</param>
		/// <param name="formattingContext">Formatting context</param>
		/// <returns></returns>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			// Only nonterminal statements are accepted. Anything else raises
			// InvalidArgumentException with the class name plus "1".
			if (!token.IsNonterminal)
				throw new InvalidArgumentException(Resource.WRONGTOKEN, token,
					GetType().Name + "1");

			var indentedUserToken = token.AsNonterminal
				.FindTokenNonRecursive(2562);

			// Without a direct 2562 child, nothing is tagged, including the closing Decrement.
			if (indentedUserToken == null)
				return;

			SqlFormatterHelper.SetIndentTag(indentedUserToken,
				new RelativeIndentTag(token, m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));

			// The Decrement is attached to the whole statement, not to the 2562 child, so the
			// indent ends after the statement.
			SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
		}
	}
}
