using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.UI;
using SelsaRen.MergeDiffExternalView;
using Xunit;

namespace MergeDiff.Tests
{
    [Collection("Viewer")]
    public class ExternalViewTests
    {
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        // The program's window as its Main opens it: the two files the add-in passes, and a header over each.
        [Fact]
        public void ExternalMergeDiff_ShowsTheTwoFilesWithTheirHeadersAndMarkedLines()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mergeview-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string local = Path.Combine(dir, "local.sql");
                string remote = Path.Combine(dir, "remote.sql");
                File.WriteAllText(local, "create view v as select 1 as a\r\ngo\r\n");
                File.WriteAllText(remote, "create view v as select 2 as a\r\ngo\r\ngrant select on v to public\r\n");

                using (var form = new ExternalMergeDiff(local, remote, "dbo.v (local)", "dbo.v (remote)"))
                {
                    form.Show();
                    MergedSessionUI session = All(form).OfType<MergedSessionUI>().Single();
                    ViewerTests.ShowAndWait(form, () => session.TextDifferenceUI.RightTextViewer.InputLines.Count >= 3);

                    Assert.Contains(All(form), c => c.Text == "dbo.v (local)");
                    Assert.Contains(All(form), c => c.Text == "dbo.v (remote)");

                    var right = session.TextDifferenceUI.RightScintilla;
                    Assert.Equal("grant select on v to public", right.Lines[2].Text.TrimEnd('\r', '\n'));
                    Assert.NotEqual(0u, right.Lines[0].MarkerGet() & (1u << TextViewerUI.MARKER_UPDATE));
                    Assert.NotEqual(0u, right.Lines[2].MarkerGet() & (1u << TextViewerUI.MARKER_INSERT));
                    Assert.Equal(0u, right.Lines[1].MarkerGet());
                    Assert.Equal(1, session.Additional);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
