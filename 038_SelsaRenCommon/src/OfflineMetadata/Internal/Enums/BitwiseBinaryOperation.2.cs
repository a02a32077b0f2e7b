/*
 * Chooses And or Or for BitwiseBinaryExpression, applied to operands widened to long.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
    public enum BitwiseBinaryOperation
    {
        #region Constants and Fields

        And,

        Or,

        #endregion
    }
}
