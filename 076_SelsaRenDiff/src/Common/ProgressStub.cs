/*
 * Implements IProgressInfo with no effect: every setter and Inc are empty, and StopNeeded always
 * reads false and ignores writes, so callers run without reporting progress and are never asked to
 * stop.
 */
using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Common
{
    class ProgressStub : IProgressInfo
    {
        #region IProgressInfo Members

        public void SetText(string text)
        {
        }

        public void SetMin(int minValue)
        {
        }

        public void SetMax(int maxValue)
        {
        }

        public void SetTo(int value)
        {
        }

        public void Inc()
        {
        }

        public bool StopNeeded
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        #endregion
    }
}
