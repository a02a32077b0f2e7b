using System;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Sets the fill factor of the selected indexes (0 or 100: the server's default) and chooses an offline or online
    /// rebuild. On OK the value is stored on the indexes in the repository, where the agent's rebuild with fill
    /// factor reads it, and on the view models.
    /// </summary>
    public class SetFillFactorForm : XtraForm
    {
        private readonly IndexViewModel[] m_indexes;
        private readonly SpinEdit m_fillFactor;
        private readonly CheckEdit m_offline;
        private readonly CheckEdit m_online;

        public SetFillFactorForm(IndexViewModel[] indexes)
        {
            m_indexes = indexes ?? new IndexViewModel[0];

            Text = "Set fill factor";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 150);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Padding = new Padding(8) };
            layout.Controls.Add(new LabelControl { Text = "Fill factor (%)", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            m_fillFactor = new SpinEdit();
            m_fillFactor.Properties.MinValue = 0;
            m_fillFactor.Properties.MaxValue = 100;
            m_fillFactor.EditValue = m_indexes.Length > 0 ? m_indexes[0].FillFactor : 0;
            layout.Controls.Add(m_fillFactor, 1, 0);
            m_offline = new CheckEdit { Text = "Rebuild offline", Checked = true, AutoSize = true };
            m_online = new CheckEdit { Text = "Rebuild online", AutoSize = true };
            m_offline.CheckedChanged += (s, e) => m_online.Checked = !m_offline.Checked;
            m_online.CheckedChanged += (s, e) => m_offline.Checked = !m_online.Checked;
            layout.Controls.Add(m_offline, 0, 1);
            layout.Controls.Add(m_online, 1, 1);
            var ok = new SimpleButton { Text = "OK" };
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += btnOk_Click;
            layout.Controls.Add(ok, 0, 3);
            layout.Controls.Add(cancel, 1, 3);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The chosen fill factor.</summary>
        public int FillFactor => Convert.ToInt32(m_fillFactor.EditValue);

        /// <summary>Rebuild offline (else online).</summary>
        public bool OfflineRebuild => m_offline.Checked;

        private async void btnOk_Click(object sender, EventArgs e)
        {
            var fillFactor = FillFactor;
            var ids = m_indexes.Select(i => i.Id).ToArray();
            using (var db = Program.Services.DataContextFactory.Create())
            {
                foreach (var index in db.Indices.Where(i => ids.Contains(i.Id)))
                    index.FillFactor = fillFactor;
                await db.SaveChangesAsync();
            }
            foreach (var index in m_indexes)
                index.FillFactor = fillFactor;
            DialogResult = DialogResult.OK;
        }
    }
}
