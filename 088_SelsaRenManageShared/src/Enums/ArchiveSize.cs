/*
 * Size units MB, GB and TB, numbered 0, 1 and 2 by default.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum ArchiveSize
    {
        MB,
        GB,
        TB
    }
}
