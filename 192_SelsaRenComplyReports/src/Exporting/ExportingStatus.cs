/*
 * States an export can have: Pending while its thread runs, Done otherwise.
 */
namespace SelsaRen.Comply.Reports.Exporting
{
    public enum ExportingStatus
    {
        Pending = 0,
        Done
    }
}
