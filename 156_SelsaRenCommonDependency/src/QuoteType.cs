/*
 * How a name is quoted: not at all, in square brackets, or in double quotes.
 */
namespace SelsaRen.Common.Dependency
{
	public enum QuoteType
	{
		None = 0,
		SquareBracket,
		DoubleQuote
	}
}
