/*
 * Two join kinds, Inner and Left. As the first member, Inner has the default value 0.
 */
namespace SelsaRen.Common.OfflineMetadata.Internal.Enums
{
    public enum JoinType
    {
        Inner,
        Left
    }
}
