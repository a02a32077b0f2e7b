// Stand-in for the debugger engine's routines namespace, which the add-in's windows import: nothing of it is called.
namespace SelsaRen.Debug.Routines
{
    public static class RoutinesNamespace
    {
    }
}
