// Stand-in for the debugger engine's kinds of debugged object.
namespace SelsaRen.Debug.Interfaces
{
    public enum DebugObjectType
    {
        StoredProcedure,
        UserDefinedFunction
    }
}
