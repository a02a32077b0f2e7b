/*
 * Object-level permission names in an internal enum with implicit values 0 through 13 in
 * declaration order, so reordering members renumbers them.
 */
namespace SelsaRen.Enforce.SqlServer
{
    internal enum ObjectPermissionSetValue
    {
        Alter,
        Control,
        Connect,
        Delete,
        Execute,
        Impersonate,
        Insert,
        Receive,
        References,
        Select,
        Send,
        TakeOwnership,
        Update,
        ViewDefinition
    }
}
