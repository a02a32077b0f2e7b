// The tool-window control the search windows implement: the window is set up when made and cleaned up when returned to
// the pool.
namespace SelsaRen.Search.ToolWindow
{
    public interface IApexToolWindow
    {
        void Init();

        void Cleanup();
    }
}
