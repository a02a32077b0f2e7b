using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// The connection settings dialog of the SQL connection control: connection and execution timeouts (seconds)
    /// and whether the connection is encrypted. Cancelling keeps the values it had.
    /// </summary>
    public class SqlConnectionOptionsControl : XtraForm
    {
        private readonly SpinEdit m_connectionTimeout = new SpinEdit { Dock = DockStyle.Fill, Minimum = 0, Maximum = 3600, DecimalPlaces = 0 };
        private readonly SpinEdit m_executionTimeout = new SpinEdit { Dock = DockStyle.Fill, Minimum = 0, Maximum = 86400, DecimalPlaces = 0 };
        private readonly CheckEdit m_encrypt = new CheckEdit { Dock = DockStyle.Fill, Text = "Encrypt connection" };

        public SqlConnectionOptionsControl()
        {
            Text = "Connection settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 140);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.Controls.Add(new LabelControl { Text = "Connection timeout (s)", Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(m_connectionTimeout, 1, 0);
            layout.Controls.Add(new LabelControl { Text = "Execution timeout (s)", Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(m_executionTimeout, 1, 1);
            layout.Controls.Add(m_encrypt, 1, 2);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 3);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;

            ConnectionTimeout = 15;
            ExecutionTimeout = 30;
        }

        public int ConnectionTimeout { get; private set; }
        public int ExecutionTimeout { get; private set; }
        public bool EncryptConnection { get; private set; }

        protected override void OnShown(System.EventArgs e)
        {
            m_connectionTimeout.Value = ConnectionTimeout;
            m_executionTimeout.Value = ExecutionTimeout;
            m_encrypt.Checked = EncryptConnection;
            base.OnShown(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                ConnectionTimeout = (int)m_connectionTimeout.Value;
                ExecutionTimeout = (int)m_executionTimeout.Value;
                EncryptConnection = m_encrypt.Checked;
            }
            base.OnFormClosing(e);
        }
    }
}
