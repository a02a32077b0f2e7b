/*
 * Lets a host refresh a given CodeStructureView on demand or automatically.
 */
namespace SelsaRen.Complete.Types
{
    public interface ICodeStructureViewerProvider
    {
        void RefreshCodeStructure(CodeStructureView codeStructureView);

        void AutoRefreshCodeStructure(CodeStructureView codeStructureView);
    }
}
