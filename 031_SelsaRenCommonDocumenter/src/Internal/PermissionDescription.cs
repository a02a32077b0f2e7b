/*
 * Pairs a permission name with its display caption, both fixed when the object is built.
 */
namespace SelsaRen.Common.Documenter.Internal
{
    internal class PermissionDescription
    {
        public PermissionDescription(string permission, string caption)
        {
            Permission = permission;
            Caption = caption;
        }

        public string Caption { get; }

        public string Permission { get; }
    }
}
