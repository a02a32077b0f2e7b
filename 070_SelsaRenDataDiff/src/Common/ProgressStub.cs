/*
 * Supplies an IProgressInfo that does nothing, which HtmlReporterBase uses when it is given no
 * progress object. StopNeeded always reads false and ignores writes, StartWork always returns
 * true, InitializeSteps returns a new empty list, and the counter and text methods have empty
 * bodies.
 */
using SelsaRen.Common.UI;

namespace SelsaRen.DataDiff.Common
{
    public class ProgressStub : IProgressInfo
    {
        #region IProgressInfo Members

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
        public void CancelWork()
        {
            
        }

        public System.Collections.Generic.List<string> InitializeSteps()
        {
            return new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// Unlike the other members, this property keeps whatever value is assigned to it.
        /// </summary>
        public SelsaRen.Common.UI.Controls.IProgressUpdate ProgressUpdate
        {
            get;
            set;
        }

        public bool StartWork()
        {
            return true;
        }

        public void Inc()
        {
            
        }

        public void SetMax(int maxValue)
        {
          
        }

        public void SetMin(int minValue)
        {
            
        }

        public void SetText(string text)
        {
           
        }

        public void SetTo(int value)
        {
           
        }

        #endregion
    }
}
