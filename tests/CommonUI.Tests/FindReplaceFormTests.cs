using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraEditors;
using Janus.Windows.EditControls;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class FindReplaceFormTests
    {
        [Fact]
        public void ReplaceAll_ReplacesTheWholeWords_WithTheFormsOptions_AndKeepsThemForTheNextOpening()
        {
            var editor = new SyntaxEditor { Text = "SELECT id FROM t WHERE idx = 1 OR ID = 2" };
            var options = new FindReplaceOptions { FindText = "old" };
            string message = null;
            using (var form = new FindReplaceForm(editor, options))
            {
                form.Show();
                UiDriver.FindAll<TextBox>(form).Single(b => b.Name == "findEditBox").Text = "id";
                UiDriver.FindAll<TextBox>(form).Single(b => b.Name == "replaceEditBox").Text = "code";
                UiDriver.FindAll<UICheckBox>(form).Single(c => c.Name == "matchWholeWordCheckBox").Checked = true;
                UiDriver.WhenFormOpens<XtraMessageBox.MessageBoxForm>(box =>
                {
                    message = box.MessageLabel.Text;
                    box.Buttons.First().PerformClick();
                });

                UiDriver.Find<Button>(form, b => b.Text == "Replace all").PerformClick();

                Assert.Equal("SELECT code FROM t WHERE idx = 1 OR code = 2", editor.Text);
                Assert.Contains("2" + FindReplaceMessages.ReplacedCount, message);
                Assert.Equal("id", options.FindText);
                Assert.True(options.MatchWholeWord);
                form.Close();
            }
        }
    }
}
