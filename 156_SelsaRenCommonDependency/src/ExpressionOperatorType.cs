/*
 * Operator categories: additive, multiplicative, relational, bitwise, unary and logical.
 */
namespace SelsaRen.Common.Dependency
{
	public enum ExpressionOperatorType	
	{
		Addition,
		Multiplication,
		Relational,
		Bitwise,
		Unary,
		Logical
	}
}
