using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Engine.Helper
{
    // progress info should increment up to the actual progress info max. fake max is the total amount of increments
    internal class RelativeProgressInfo : IProgressInfo
    {
        #region Constructors

        public RelativeProgressInfo(IProgressInfo progressInfo, int max)
        {
            baseProgressInfo = progressInfo;
            actualMax = max;
        }

        #endregion

        #region Private variables

        // the base info for the diff
        private readonly IProgressInfo baseProgressInfo;
        private readonly int actualMax;
        private int actualCurrent;
        private int fakeCurrent;
        private int fakeMax;
        #endregion

        #region IProgressInfo interface implementation

        public void SetText(string text)
        {
            baseProgressInfo.SetText(text);
        }

        /// <summary>
        /// The step range always starts at zero, so a minimum is not needed.
        /// </summary>
        public void SetMin(int minValue)
        {
        }

        public void SetMax(int maxValue)
        {
            fakeMax = maxValue;
        }

        public void SetTo(int value)
        {
            if (fakeMax > 0)
            {
                fakeCurrent = value;
                // Scales the counted steps onto the real range, e.g. 30 of 120 steps with a max of
                // 40 gives 10; the value passed in becomes the new step count.
                actualCurrent = fakeCurrent * actualMax / fakeMax;
                // because the next diff will start from 0 again it's ok if it exceeds here
                if (actualCurrent <= actualMax)
                {
                    baseProgressInfo.SetTo(actualCurrent);
                }
            }
        }

        public void Inc()
        {
            fakeCurrent++;

            if (fakeMax > 0 && actualMax > 0)
            {
                // Advances the real bar until its fraction catches up with the step fraction, e.g.
                // max 10 over 3 steps moves 4, 3, then 3 ticks.
                while (fakeCurrent / (double)fakeMax > actualCurrent / (double)actualMax)
                {
                    // Stops at the real max so steps beyond the step max never push the bar
                    // further.
                    if(actualCurrent >= actualMax)
                        break;
                    baseProgressInfo.Inc(); // field can shrink during diff, so we cant use SetTo
                    actualCurrent++;
                }
            }
        }

        public bool StopNeeded
        {
            get { return baseProgressInfo.StopNeeded; }
            set { baseProgressInfo.StopNeeded = value; }
        }

        #endregion
    }
}
