namespace SelsaRen.UnitTest.Data.Generic
{
    /// <summary>
    /// Represents state of execution operation
    /// </summary>
    public enum ExecResultState
    {
        Error,
        /// <summary>
        /// Cancelled is neither Success nor Error, so both Success and Fail are false for it.
        /// </summary>
        Cancelled,
        Success
    }
}
