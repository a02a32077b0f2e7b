/*
 * Two logical connectives, And and Or. As the first member, And has the default value 0.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
    public enum LogicalOperation
    {
        #region Constants and Fields

        And,

        Or

        #endregion
    }
}
