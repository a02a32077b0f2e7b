/*
 * Receives a progress reset with a total count, and per-object state changes.
 */
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Interfaces
{
    public interface IProgressListener
    {
        void ResetProgress(string mainObjectName, int total, ObjectType type);
        void HandleStateChanged(IObject obj);
    }
}
