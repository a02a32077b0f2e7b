/*
 * Orders log severities from Trace at zero up to Fatal at five.
 */
namespace SelsaRen.Common.Activation
{
    public enum LogMessageLevel
    {
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Fatal = 5
    }
}
