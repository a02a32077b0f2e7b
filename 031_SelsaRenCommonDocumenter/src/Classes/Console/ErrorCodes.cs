namespace SelsaRen.Common.Documenter.Classes.Console
{
    /// <summary>
    /// Error codes used by the Documenter.
    /// </summary>
    // ReSharper disable once UnusedType.Global
    public class ErrorCodes : Cli.ErrorCodes
    {
        /// <summary>
        ///     Error code for a compilation timeout.
        /// </summary>
        public const int CompilationTimeout = 100;
    }
}
