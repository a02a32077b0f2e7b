/*
 * Progress-reporting contract built on named steps, with overloads that set a step by percent,
 * name or count, plus cancellation checks and single-step increments.
 */
using System.Collections.Generic;


namespace SelsaRen.SourceControl.Ssms.Model
{
    public interface ISetProgress2
    {
        IEnumerable<string> Steps { get; }

        void SetStepProgress(int currentPercent, int totalProgress, string name);
        void SetStepProgress(string stepName);
        void SetStepProgress(int currentPercent);
        void SetStepProgress(string stepName, int totalCount, bool useWaitingControl);

        bool IfCanceling();
        void SetStepWithCancellation();
        void FinishStepWithCancellation();
        void SetFinishStep();

        void Increment();
    }
}
