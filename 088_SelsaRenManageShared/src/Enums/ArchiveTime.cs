/*
 * Time units numbered by default, from Hours 0 through Years 3.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum ArchiveTime
    {
        Hours,
        Days,
        Months,
        Years
    }
}
