using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Discover.UI.Forms
{
    /// <summary>
    /// The application options kept in the settings: start-up checks, telemetry and the export header fields.
    /// </summary>
    public class OptionsForm : XtraForm
    {
        private readonly CheckBox m_checkUpdates = new CheckBox { Text = "Check for updates at start-up", AutoSize = true };
        private readonly CheckBox m_checkXml = new CheckBox { Text = "Check for a new SQL Server version list at start-up", AutoSize = true };
        private readonly CheckBox m_telemetry = new CheckBox { Text = "Send anonymous usage data", AutoSize = true };
        private readonly CheckBox m_exportAuthor = new CheckBox { Text = "Author in exports", AutoSize = true };
        private readonly TextBox m_author = new TextBox { Width = 260 };
        private readonly CheckBox m_exportLegal = new CheckBox { Text = "Legal notice in exports", AutoSize = true };
        private readonly TextBox m_legal = new TextBox { Width = 260 };
        private readonly CheckBox m_exportDate = new CheckBox { Text = "Date and time in exports", AutoSize = true };

        public OptionsForm()
        {
            Text = "Options";
            Width = 460;
            Height = 340;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Settings settings = Settings.Instance;
            m_checkUpdates.Checked = settings.CheckForUpdatesAtStartup;
            m_checkXml.Checked = settings.CheckXmlFileUpdateAtStartup;
            m_telemetry.Checked = settings.TelemetryOn;
            if (settings.OptionsExport != null)
            {
                m_exportAuthor.Checked = settings.OptionsExport.ExportAuthor;
                m_author.Text = settings.OptionsExport.Author;
                m_exportLegal.Checked = settings.OptionsExport.ExportLegal;
                m_legal.Text = settings.OptionsExport.Legal;
                m_exportDate.Checked = settings.OptionsExport.ExportDateTime;
            }

            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10), WrapContents = false };
            panel.Controls.AddRange(new Control[] { m_checkUpdates, m_checkXml, m_telemetry, m_exportAuthor, m_author, m_exportLegal, m_legal, m_exportDate });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            ok.Click += OkClick;
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(panel);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void OkClick(object sender, EventArgs e)
        {
            Settings settings = Settings.Instance;
            settings.CheckForUpdatesAtStartup = m_checkUpdates.Checked;
            settings.CheckXmlFileUpdateAtStartup = m_checkXml.Checked;
            settings.TelemetryOn = m_telemetry.Checked;
            if (settings.OptionsExport != null)
            {
                settings.OptionsExport.ExportAuthor = m_exportAuthor.Checked;
                settings.OptionsExport.Author = m_author.Text;
                settings.OptionsExport.ExportLegal = m_exportLegal.Checked;
                settings.OptionsExport.Legal = m_legal.Text;
                settings.OptionsExport.ExportDateTime = m_exportDate.Checked;
            }
            settings.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
