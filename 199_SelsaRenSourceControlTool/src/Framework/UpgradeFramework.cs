// The base of the framework upgrades, as UpgradeSharedDatabases and its caller (124 SSMSManager) use it, on the progress contract its executors use.
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.SourceControlTool.Framework
{
    public abstract class UpgradeFramework : IProgressInfo
    {
        protected const string UpgradingFramework = "Upgrading framework";

        protected List<string> Steps { get; } = new List<string>();

        protected ProgressForm ProgressForm { get; private set; }

        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// Databases whose upgrade failed; the add-in stays off for them.
        /// </summary>
        public Dictionary<string, bool> AddinDisabledForDatabase { get; } = new Dictionary<string, bool>();

        public string StatusMessage { get; set; }

        public virtual List<string> InitializeSteps()
        {
            return Steps;
        }

        public abstract bool StartWork();

        public virtual void CancelWork()
        {
        }

        public void Show(IWin32Window parentForm)
        {
            using (ProgressForm = new ProgressForm(this, false))
            {
                ProgressForm.ShowDialog(parentForm);
            }
        }
    }
}
