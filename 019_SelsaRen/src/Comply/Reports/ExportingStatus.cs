/*
 * Gives an export's state, with explicit values 0 for pending and 1 for done.
 */
namespace SelsaRen.Comply.Reports
{
    public enum ExportingStatus
    {
        Pending = 0,
        Done = 1
    }
}
