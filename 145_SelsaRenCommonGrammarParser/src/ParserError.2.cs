/*
 * Pairs a parse error message with its Location and formats both through a resource template.
 */
using SelsaRen.Common.GrammarParser.Properties;
using System.Globalization;

namespace SelsaRen.Common.GrammarParser
{
	public class ParserError
	{
		private readonly string m_message;
		private readonly Location m_location;

		public ParserError(string message, Location location)
		{
			m_message = message;
			m_location = location;
		}

		public string Message => m_message;

		public int Position => m_location.Position;

		public int Line => m_location.Line + 1;

		public int Column => m_location.Column + 1;

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture,
				Resources.PARSERMESSAGEPRINT, m_message, m_location);
		}
	}
}
