using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Controls;
using Xunit;

namespace CommonUI.Tests
{
    public class SaveAsBatchTests
    {
        [Fact]
        public void SaveAsBatch_WritesTheCommandLineWithTheTickedSwitches_AsBatchOrPowerShell()
        {
            using (var form = new Form { Width = 640, Height = 400 })
            {
                var control = new AxSaveAsBatch { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                control.LoadOptions(@"C:\Tools\tool.com", "/project:\"nightly.xml\"", string.Empty);
                CheckEdit force = UiDriver.FindAll<CheckEdit>(control).Single(c => c.Text == "Force");
                CheckEdit verbose = UiDriver.FindAll<CheckEdit>(control).Single(c => c.Text == "Verbose");
                force.Checked = true;
                verbose.Checked = true;
                Application.DoEvents();

                Assert.Contains("\"C:\\Tools\\tool.com\" /project:\"nightly.xml\" /verbose /force", control.BatchText);

                CheckEdit powerShell = UiDriver.FindAll<CheckEdit>(control).Single(c => c.Text == "PowerShell");
                powerShell.Checked = true;
                Application.DoEvents();

                Assert.Contains("$args = '/project:\"nightly.xml\" /verbose /force'", control.BatchText);
                Assert.Contains("\"&'C:\\Tools\\tool.com' $args\" | Invoke-Expression", control.BatchText);
            }
        }

        [Fact]
        public void BatchEditor_ColoursACommentedOutLineAsAComment_OverItsStringSwitchAndVariable()
        {
            using (var form = new Form { Width = 640, Height = 400 })
            {
                var editor = new BatchEditor { Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                form.Show();
                editor.InitializeSyntaxHighlighter<SelsaRen.Common.UI.Classes.SyntaxHighlight.BatchSyntaxHighlightService>();
                editor.Text = "rem copy \"a b\" /y %TEMP%";
                Application.DoEvents();

                RichTextBox box = UiDriver.FindAll<RichTextBox>(editor).Single();
                System.Func<int, System.Drawing.Color> colourAt = i => { box.Select(i, 1); return box.SelectionColor; };
                // "rem" starts the comment; the string, the switch and the variable inside it take its colour.
                Assert.Equal(colourAt(0), colourAt(10));
                Assert.Equal(colourAt(0), colourAt(16));
                Assert.Equal(colourAt(0), colourAt(20));
            }
        }
    }
}
