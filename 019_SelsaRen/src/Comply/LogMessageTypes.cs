/*
 * Lists the severity levels available for log messages.
 */
namespace SelsaRen.Comply
{
    public enum LogMessageTypes { Information, Warning, Error, Debug, Trace }
}
