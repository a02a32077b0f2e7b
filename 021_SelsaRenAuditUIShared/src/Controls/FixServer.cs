/*
 * A user control showing a warning hyperlink whose text is replaced after InitializeComponent;
 * clicking the link raises OnFixClick, which does nothing when no handler is attached.
 */
using SelsaRen.Audit.UI.Shared.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;

namespace SelsaRen.Audit.UI.Shared.Controls
{
    public partial class FixServer : XtraUserControl
    {
        public FixServer()
        {
            InitializeComponent();
            hlFixServer.Text = GuiStrings.ServerNotConnectableFix;
        }

        public event Action OnFixClick;

        private void hlFixServer_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            OnFixClick?.Invoke();
        }
    }
}
