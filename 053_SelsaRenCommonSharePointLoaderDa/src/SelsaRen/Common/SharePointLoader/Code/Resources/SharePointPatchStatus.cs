/*
 * Patch install-state labels, held as static fields rather than constants, so a switch can't use
 * them as case labels.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
    public static class SharePointPatchStatus
    {
        public static string Installed = "Installed";
        public static string MissingOptional = "Missing Optional";
        public static string MissingRequired = "Missing Required";
        public static string Superseded = "Superseded";
    }
}
