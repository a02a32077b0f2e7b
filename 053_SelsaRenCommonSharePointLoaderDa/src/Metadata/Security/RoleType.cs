/*
 * Roles numbered 0 to 6, with None as the default. Editor (6) comes after Administrator.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public enum RoleType
    {
        None = 0,
        Guest = 1,
        Reader = 2,
        Contributor = 3,
        WebDesigner = 4,
        Administrator = 5,
        Editor = 6
    }
}
