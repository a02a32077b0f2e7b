/*
 * Picks ArithmeticUnaryExpression's action: Negative negates, and any other value returns the
 * absolute value.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
    public enum ArithmeticUnaryOperation
    {
        #region Constants and Fields

        Positive,

        Negative,

        #endregion
    }
}
