// Gen B's labels window (the link's labels, read by ShowLabelsViewModel, in the label list control).
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.ShowLabels
{
    public static class ShowLabelsForm
    {
        public static void ShowForm(LinkDatabaseInfo linkDatabaseInfo)
        {
            var viewModel = new ShowLabelsViewModel(linkDatabaseInfo.SourceControlConnectionInfo);

            using (var form = new Form())
            {
                var labels = new LabelListCtrl { Dock = DockStyle.Fill };
                labels.GridLabels.GridControl.DataSource = viewModel.Model;
                labels.SetGridIcons();

                form.Text = "Labels: " + linkDatabaseInfo.DatabaseInfo.CurrentSession.DatabaseName;
                form.Size = new Size(520, 360);
                form.StartPosition = FormStartPosition.CenterParent;
                form.Controls.Add(labels);
                form.ShowDialog();
            }
        }
    }
}
