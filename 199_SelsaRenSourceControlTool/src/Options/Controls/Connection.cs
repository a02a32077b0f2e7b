using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.SourceControlTool.Properties;

namespace SelsaRen.SourceControlTool.Options.Controls
{
    /// <summary>
    /// The server and database pickers above an options page, each with its info tip.
    /// </summary>
    public class Connection : XtraUserControl
    {
        private readonly LabelControl m_lblServer = new LabelControl();
        private readonly LabelControl m_lblDatabase = new LabelControl();
        private readonly axInfoTip m_serverTip = new axInfoTip();
        private readonly axInfoTip m_databaseTip = new axInfoTip();

        public Connection()
        {
            ServerComboBox = new ComboBoxEdit();
            DatabseComboBox = new ComboBoxEdit();
            ServerComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            DatabseComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;

            m_lblServer.Text = Resources.CHOOSE_SERVER;
            m_lblDatabase.Text = Resources.CHOOSE_DATABASE;
            m_lblServer.Location = new Point(0, 4);
            m_lblDatabase.Location = new Point(0, 29);
            ServerComboBox.Location = new Point(110, 0);
            DatabseComboBox.Location = new Point(110, 25);
            ServerComboBox.Size = DatabseComboBox.Size = new Size(320, 20);
            m_serverTip.Location = new Point(435, 2);
            m_databaseTip.Location = new Point(435, 27);
            m_serverTip.Size = m_databaseTip.Size = new Size(16, 16);

            Controls.AddRange(new Control[] { m_lblServer, ServerComboBox, m_serverTip, m_lblDatabase, DatabseComboBox, m_databaseTip });
            Size = new Size(469, 51);
        }

        public ComboBoxEdit ServerComboBox { get; }

        /// <summary>
        /// The database picker (the callers' spelling).
        /// </summary>
        public ComboBoxEdit DatabseComboBox { get; }

        public string ServerTooltipDescription
        {
            get { return m_serverTip.Description; }
            set { m_serverTip.Description = value; }
        }

        public string DatabaseTooltipDescription
        {
            get { return m_databaseTip.Description; }
            set { m_databaseTip.Description = value; }
        }
    }
}
