namespace SelsaRen.Common.SyncScriptBuilder.Exceptions.Data
{
    /// <summary>
    /// Represents a single error that occured during parsing
    /// </summary>
    public interface IParseError
    {
        /// <summary>
        /// Gets error message
        /// </summary>
        string Message { get; }
    }
}
