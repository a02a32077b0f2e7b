namespace SelsaRen.UnitTest.Data.Common
{
    /// <summary>
    /// Error codes of results converted from SQL Server errors.
    /// </summary>
    public static class SqlResultCode
    {
        public const int Failure = 1;
        public const int Timeout = 2;
        public const int NotAvailable = 3;
    }
}
