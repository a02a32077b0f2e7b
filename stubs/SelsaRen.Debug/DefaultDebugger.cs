// Stand-in for the debugger engine's session state: no session ever runs here.
namespace SelsaRen.Debug
{
    public static class DefaultDebugger
    {
        public static bool IsDebugging
        {
            get { return false; }
        }
    }
}
