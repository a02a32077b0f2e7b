/*
 * Holds two permission strings, one for shared linking and one for dedicated linking.
 */
namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    internal class LinkingPermissions
    {
        public string PermissionsShared { get; set; }
        public string PermissionsDedicated { get; set; }
    }
}
