// Missing from the first commit: the add-in's action center, with the members its callers use (AddinTheming sets the skin it is drawn with).
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControlUI.UI.Controls
{
    public partial class ActionCenter : XtraUserControl
    {
        private readonly Label m_loadingMessage = new Label { Dock = DockStyle.Top };
        private readonly ProgressBar m_progressBar = new ProgressBar { Dock = DockStyle.Top };

        public ActionCenter()
        {
            Controls.Add(m_progressBar);
            Controls.Add(m_loadingMessage);
        }

        public static string Skin { get; set; }

        /// <summary>
        /// The database mapping whose objects the page compares.
        /// </summary>
        public IDatabaseMappingInfo Dmi { get; set; }

        public void SetLoadingMessage(string message)
        {
            OnUi(() => m_loadingMessage.Text = message);
        }

        public void SetProgressBarMaximum(int maximum)
        {
            OnUi(() =>
            {
                m_progressBar.Value = 0;
                m_progressBar.Maximum = maximum;
            });
        }

        public void FillProgressBar(int value)
        {
            OnUi(() => m_progressBar.Value = System.Math.Min(value, m_progressBar.Maximum));
        }

        private void OnUi(System.Action action)
        {
            if (InvokeRequired && IsHandleCreated)
                BeginInvoke(action);
            else
                action();
        }
    }
}
