/*
 * Lets code that expects ISetProgress drive an ISetProgress2 by forwarding each call:
 * StartStepProgress goes to the three-argument SetStepProgress overload, and IncrementSubStep goes
 * to Increment.
 */
using SelsaRen.SourceControl.StaticData;

namespace SelsaRen.SourceControl.Ssms.Model
{
    //NOTE: Used to wrap the ISetProgress2 interface to provide the functionality shared
    //      by ISetProgress.
    public class SetProgressAdapter : ISetProgress
    {
        private readonly ISetProgress2 _setProgress2;

        public SetProgressAdapter(ISetProgress2 setProgress2)
        {
            _setProgress2 = setProgress2;
        }

        public void SetStepProgress(string stepName)
        {
            _setProgress2.SetStepProgress(stepName);
        }

        public void StartStepProgress(string stepName, int totalCount, bool useWaitingControl)
        {
            _setProgress2.SetStepProgress(stepName, totalCount, useWaitingControl);
        }

        public void IncrementSubStep()
        {
            _setProgress2.Increment();
        }
    }
}
