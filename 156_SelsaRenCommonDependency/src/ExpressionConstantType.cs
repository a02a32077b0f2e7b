/*
 * Kinds of constant an expression can hold: null, numbers, strings, money, hex and literals.
 */
namespace SelsaRen.Common.Dependency {
	/// <summary>
	/// Original "tifConstantType"
	/// </summary>
	public enum ExpressionConstantType
	{
	
		Null,
		Integer,
		Float,
		Real,
		ASCIIString,
		UnicodeString,
		Money,
		HexLiteral,
		Literal
	}
}
