namespace SelsaRen.Log
{
    /// <summary>
    /// The log client's audit view of an operation.
    /// </summary>
    public static class LocalAuditorForLogClient
    {
        /// <summary>
        /// The columns an export can carry about each operation, besides its row values.
        /// </summary>
        public enum Column
        {
            Operation,
            Schema,
            Object,
            TransactionState,
            BeginTime,
            UserName,
            Key,
        }
    }
}
