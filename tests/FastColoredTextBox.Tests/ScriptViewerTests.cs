using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastColoredTextBoxNS.Forms;
using Xunit;

namespace FastColoredTextBox.Tests
{
    public class ScriptViewerTests
    {
        private const string Script = "CREATE TABLE dbo.Customers (id int)\nGO\nSELECT name\nFROM dbo.customers\nWHERE id = 1\n";

        private static string WriteScript()
        {
            string path = Path.Combine(Path.GetTempPath(), "fctb_" + System.Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, Script);
            return path;
        }

        [Fact]
        public void ViewerShowsScript()
        {
            string path = WriteScript();
            try
            {
                using (var host = new EditorHost())
                {
                    host.Open(path);
                    Assert.Equal(Script, host.Editor.Document.Text);
                    Assert.Equal(6, host.Editor.DiskEditor.TotalLinesCount);
                    Assert.False(host.Editor.Modified);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FindFormFindsTextInScript()
        {
            string path = WriteScript();
            try
            {
                using (var host = new EditorHost())
                {
                    host.Open(path);
                    var options = new FindReplaceOptions();
                    using (var find = new SelsaRen.Common.Editor.FindForm(host.Editor, options))
                    {
                        host.Editor.RegisterFindForm(find);
                        find.Show();
                        EditorHost.Pump(100);
                        find.FindText = "customers";
                        Button next = find.Controls.Find("btnFindNext", true).OfType<Button>().Single();

                        next.PerformClick();
                        EditorHost.Until(() => !host.Editor.Document.Selection.IsEmpty && next.Enabled, 10000);
                        var sel = host.Editor.Document.Selection;
                        Assert.Equal("Customers", sel.Text);
                        Assert.Equal(0, sel.Start.iLine);

                        // the next search goes on after the first match
                        next.PerformClick();
                        EditorHost.Until(() => host.Editor.Document.Selection.Start.iLine == 3 && next.Enabled, 10000);
                        Assert.Equal("customers", host.Editor.Document.Selection.Text);
                    }
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
