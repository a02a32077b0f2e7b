using System.Collections.Generic;

namespace SelsaRen.DataDiff.Engine
{
    public partial class EngineProgress
    {
        public List<string> InitializeSteps()
        {
            return BaseProgress != null ? BaseProgress.InitializeSteps() : new List<string>();
        }

        public bool StartWork()
        {
            return BaseProgress == null || BaseProgress.StartWork();
        }

        public void CancelWork()
        {
            StopNeeded = true;
            if (BaseProgress != null)
                BaseProgress.CancelWork();
        }
    }
}
