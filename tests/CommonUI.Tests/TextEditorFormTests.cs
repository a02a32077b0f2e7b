using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class TextEditorFormTests
    {
        [Fact]
        public void ShowFile_ShowsTheFile_AndSaveWritesTheEditedText()
        {
            string file = Path.Combine(Path.GetTempPath(), "TextEditorFormTests_" + System.Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(file, "SELECT 1\n");
            try
            {
                string shown = null, caption = null;
                UiDriver.WhenFormOpens<TextEditorForm>(form =>
                {
                    TextEditor editor = UiDriver.FindAll<TextEditor>(form).Single();
                    shown = editor.Text;
                    caption = form.Text;
                    editor.Text = "SELECT 2\n";
                    ToolStripItem save = UiDriver.FindAll<RibbonControl>(form).Single().Strip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Save");
                    var split = save as ToolStripSplitButton;
                    if (split != null)
                        split.PerformButtonClick();
                    else
                        save.PerformClick();
                    form.Close();
                });

                bool executed = TextEditorForm.ShowFile(null, file, caption: "Fix script");

                Assert.False(executed);
                Assert.Equal("SELECT 1\n", shown.Replace("\r\n", "\n"));
                Assert.Equal("Fix script", caption);
                Assert.Equal("SELECT 2\n", File.ReadAllText(file).Replace("\r\n", "\n"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
