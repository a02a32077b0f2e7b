/*
 * Severities spaced from 0 to 200. In numeric order they run None, Unexpected, Monitorable, High,
 * Medium, Verbose, VerboseEx.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public enum TraceSeverity
    {
        None = 0,
        Unexpected = 10,
        Monitorable = 15,
        High = 20,
        Medium = 50,
        Verbose = 100,
        VerboseEx = 200
    }
}
