/*
 * Severity levels for engine exceptions, declared from critical error down to information.
 */
namespace SelsaRen.Common.SsisLoader
{
    public enum ExceptionSeverity
    {
        CriticalError,

        Error,

        Warning,

        Information
    }
}
