/*
 * A single query that a loader can poll for the current loading state.
 */
namespace SelsaRen.Common.SsisLoader
{
    public interface ICancelStateProvider
    {
        bool GetLoadingState();
    }
}
