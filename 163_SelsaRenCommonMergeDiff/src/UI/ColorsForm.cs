using System.Drawing;
using System.Windows.Forms;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Legend of the viewer's colours: changed, added and deleted lines, each beside its label.
    /// </summary>
    public class ColorsForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly Label[] m_labels = new Label[3];
        private readonly Panel[] m_colors = new Panel[3];

        public ColorsForm()
        {
            InitializeComponent();
            SetLabelsText("Changed", "Added", "Deleted");
        }

        public void SetLabelsText(string changed, string added, string deleted)
        {
            m_labels[0].Text = changed;
            m_labels[1].Text = added;
            m_labels[2].Text = deleted;
        }

        private void InitializeComponent()
        {
            DiffLevels[] levels = { DiffLevels.Update | DiffLevels.DestinationLines, DiffLevels.Insert | DiffLevels.DestinationLines, DiffLevels.Delete | DiffLevels.DestinationLines };
            this.SuspendLayout();
            for (int i = 0; i < 3; i++)
            {
                m_colors[i] = new Panel { Location = new Point(12, 12 + i * 28), Size = new Size(20, 20), BackColor = DiffColorCollection.Instance[levels[i]].NavigationScroll };
                m_labels[i] = new Label { Location = new Point(40, 14 + i * 28), AutoSize = true };
                this.Controls.Add(m_colors[i]);
                this.Controls.Add(m_labels[i]);
            }
            // 
            // ColorsForm
            // 
            this.ClientSize = new Size(220, 100);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ColorsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Colors";
            this.ResumeLayout(false);
        }
    }
}
