/*
 * None is zero, and the four policy roles follow implicitly as 1 to 4.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum PolicyRoleType
    {
        None = 0,
        DenyAll,
        DenyWrite,
        FullRead,
        FullControl
    }
}
