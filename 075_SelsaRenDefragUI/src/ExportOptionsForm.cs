using System;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Edits the export settings of one format at a time (PDF, image, HTML) through <see cref="ExportSettingsViewModel"/>.
    /// </summary>
    public class ExportOptionsForm : XtraForm
    {
        private readonly ComboBox m_type = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private ExportSettingsViewModel m_settings;

        public ExportOptionsForm()
        {
            Text = "Export options";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 520);
            foreach (ExportSettingsType type in Enum.GetValues(typeof(ExportSettingsType)))
                m_type.Items.Add(type);
            m_type.SelectedIndexChanged += (sender, e) => ShowSettings((ExportSettingsType)m_type.SelectedItem);
            var ok = new SimpleButton { Text = "OK", Dock = DockStyle.Right };
            var cancel = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            ok.Click += btnOk_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(m_grid);
            Controls.Add(m_type);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            m_type.SelectedIndex = 0;
        }

        private async void ShowSettings(ExportSettingsType type)
        {
            if (m_settings != null)
                await m_settings.SaveSettings(m_settings.Type);
            m_settings = new ExportSettingsViewModel(type);
            m_grid.SelectedObject = m_settings;
        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            await m_settings.SaveSettings(m_settings.Type);
            DialogResult = DialogResult.OK;
        }
    }
}
