/*
 * Five change kinds with explicit values 1 to 5; 0 has no name.
 */
namespace SelsaRen.Common.SourceControl.Enums
{
    public enum DatabaseChangeType
    {
        Add = 1,
        Update = 2,
        Delete = 3,
        Rename = 4,
        Unchanged = 5
    }
}
