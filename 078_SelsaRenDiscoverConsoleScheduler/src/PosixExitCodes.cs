namespace SelsaRen.Discover.ConsoleScheduler
{
    /// <summary>
    /// Process exit codes in the POSIX sense: 0 means the run succeeded.
    /// </summary>
    public enum PosixExitCodes
    {
        OK = 0
    }
}
