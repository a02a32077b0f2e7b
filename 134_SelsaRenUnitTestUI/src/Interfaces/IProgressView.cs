using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.UI.Interfaces
{
    /// <summary>
    /// The progress bar the progress presenter drives
    /// </summary>
    public interface IProgressView
    {
        void ResetProgress(string mainObjectName, int total, ObjectType type);
        void ShowProgressState(State state);
        void ShowProgress(int done, int total, int failed);
    }
}
