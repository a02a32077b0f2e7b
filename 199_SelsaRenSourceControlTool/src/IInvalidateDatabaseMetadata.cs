/*
 * Declares asynchronous metadata reloading: it exposes the running task, a concurrent map keyed by
 * QualifiedKey, and cancellation.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using SelsaRen.Common.Db;

namespace SelsaRen.SourceControlTool
{
    public interface IInvalidateDatabaseMetadata
    {
        void StartNewOrUseExisting();
        Task InvalidateMetadata();
        Task TaskReloadMetadataResult { get; }
        ConcurrentDictionary<QualifiedKey, IObjectMappingInfo> Objects { get; }

        void CancelReloadMetadata();
    }
}
