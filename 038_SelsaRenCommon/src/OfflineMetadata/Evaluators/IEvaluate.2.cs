using SelsaRen.Common.OfflineMetadata.Internal;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    /// <summary>
    /// Make make evaluations on metadata
    /// </summary>
    public interface IEvaluate
    {
        /// <summary>
        /// Result of evaluate method
        /// </summary>
        /// <returns>Result of evaluation.</returns>
        OfflineDataTable GetResult();
    }
}
