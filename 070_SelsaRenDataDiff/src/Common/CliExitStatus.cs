namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// Exit codes the command line gets through CliException; the values follow the POSIX
    /// sysexits numbers.
    /// </summary>
    internal static class CliExitStatus
    {
        public const int WriteAccessDenied = 77;
    }
}
