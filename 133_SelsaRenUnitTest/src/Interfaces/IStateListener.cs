/*
 * Adds notices about log resets, the root object, messages, and objects added, renamed or deleted
 * to the progress callbacks.
 */
namespace SelsaRen.UnitTest.Interfaces
{
    public interface IStateListener : IProgressListener
    {
        void ResetLogState();
        void HandleRootObject(IObject obj);
        void HandleMessage(IObject source, string message);
        void HandleObjectAdded(IObject parent, IObject newObj);
        void HandleObjectRenamed(IObject oldObj, IObject newObj);
        void HandleObjectDeleted(IObject obj);
    }
}
