// Stand-in for the debugger engine: the refusal every session gets.
namespace SelsaRen.Debug
{
    internal static class EngineMissing
    {
        internal const string Message = "The T-SQL debugger engine is not available: debugging, profiling and lazy debugging cannot run.";
    }
}
