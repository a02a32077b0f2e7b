using System;
using System.Data.Entity;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Edits the console's settings (general and the repository's shared ones) through <see cref="SettingsViewModel"/>.
    /// </summary>
    public class OptionsForm : XtraForm
    {
        private readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private SettingsViewModel m_settings;

        public OptionsForm()
        {
            Text = "Options";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 520);
            var ok = new SimpleButton { Text = "OK", Dock = DockStyle.Right };
            var cancel = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            ok.Click += btnOk_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(m_grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            using (var db = Program.Services.DataContextFactory.Create())
                m_settings = new SettingsViewModel(await db.Settings.ToArrayAsync());
            m_grid.SelectedObject = m_settings;
        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            if (m_settings == null)
                return;
            try
            {
                using (var db = Program.Services.DataContextFactory.Create())
                {
                    await m_settings.SaveGeneralSettingsAsync(db, CancellationToken.None);
                    await m_settings.SaveSharedSettingsAsync(db, CancellationToken.None);
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
