// Used by the comparison tab's export: picks one of the snapshots the repository lists and saves a
// copy of its file where the user chooses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Classes.Controller;

namespace SelsaRen.Manage.UI.Forms
{
    public class SelectSnapshotForm : XtraForm
    {
        private readonly ListBox m_snapshots = new ListBox { Dock = DockStyle.Fill };

        public SelectSnapshotForm()
        {
            Text = "Export snapshot";
            Width = 400;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;
            foreach (SqlServerInfo snapshot in XController.Repository?.GetAllSnapshots() ?? new List<SqlServerInfo>())
            {
                m_snapshots.Items.Add(snapshot.SnapshotName);
            }
            Controls.Add(m_snapshots);
            DialogLayout.AddButtons(this, "Export", OkClick);
        }

        private void OkClick(object sender, EventArgs e)
        {
            if (m_snapshots.SelectedItem == null)
                return;
            string name = m_snapshots.SelectedItem + ".xml";
            using (var dialog = new SaveFileDialog { Filter = "Snapshot files (*.xml)|*.xml", FileName = name })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                File.Copy(Path.Combine(Utils.SnapshotsFolder, name), dialog.FileName, true);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
