using SelsaRen.Common.Cli;

namespace SelsaRen.Common.Documenter.Classes.Console
{
    /// <summary>
    /// The result of a DocProcess.
    /// </summary>
    public sealed class DocProcessResult : Cli.ErrorCodes
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocProcessResult"/> class.
        /// </summary>
        DocProcessResult()
        {
        }
    }
}
