using SelsaRen.Common.SC;
using SelsaRen.Common.Db;

namespace SelsaRen.SourceControlTool.Framework
{
    /// <summary>
    /// Where and on which server the framework objects are stored.
    /// </summary>
    public interface IFrameworkStorageInfo
    {
        /// <summary>
        /// Connection information for first database which will be linked with source control.
        /// </summary>
        IDatabaseInfo Session { get; }

        /// <summary>
        /// Dedicated or Shared
        /// </summary>
        DatabaseModel DevelopmentModel { get; }
        /// <summary>
        /// Database that holds the framework objects; upgraded databases point their system objects
        /// at it.
        /// </summary>
        string TargetDatabase { get; set; }
        int DatabaseId { get; set; }
        int DatabaseVersion { get; }
        int ServerVersion { get; }
        /// <summary>
        /// Azure targets use their own trigger script.
        /// </summary>
        bool IsAzure { get; }

        void AbortLinking();
    }
}
