/*
 * Add, update or delete a script file during synchronization.
 */
namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    public enum ScriptFileSyncAction
    {
        Add,
        Update,
        Delete,
    }
}
