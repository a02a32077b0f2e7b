/*
 * Selects the operator ArithmeticBinaryExpression applies after widening both operands to double.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
    public enum ArithmeticBinaryOperation
    {
        #region Constants and Fields

        Addition,

        Subtraction,

        Multiplication,

        Division,

        #endregion
    }
}
