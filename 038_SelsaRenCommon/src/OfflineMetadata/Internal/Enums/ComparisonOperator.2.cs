/*
 * Comparison kinds for predicates. The bit-test helper uses Equals to compare the masked value
 * with its key.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
    public enum ComparisonOperator
    {
        #region Constants and Fields

        Equals,

        NotEquals,

        Greater,

        Less,

        GreaterOrEquals,

        LessOrEquals

        #endregion
    }
}
