// Missing from the first commit (SelsaRen.Search.ToolWindow exists nowhere): the tool-window control the search
// windows implement, written from its callers: the window is set up when made and cleaned up when returned to the pool.
namespace SelsaRen.Search.ToolWindow
{
    public interface IApexToolWindow
    {
        void Init();

        void Cleanup();
    }
}
