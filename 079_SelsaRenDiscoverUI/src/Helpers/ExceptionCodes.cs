namespace SelsaRen.Discover.UI.Helpers
{
    /// <summary>
    /// SQL Server error numbers that ServerInstanceHelper maps to a server status.
    /// </summary>
    public static class ExceptionCodes
    {
        public const int UnableToConnect = 53;
        public const int LoginRejected = 18456;
    }
}
