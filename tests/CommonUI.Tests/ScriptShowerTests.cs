using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class ScriptShowerTests
    {
        private const string Script = "CREATE TABLE dbo.Orders (Id int)\nGO\nSELECT Id FROM dbo.Orders\n";

        [Fact]
        public void ShowString_ShowsTheScript_UnderTheCaption()
        {
            string shown = null, caption = null;
            UiDriver.WhenFormOpens<ScriptShower>(form =>
            {
                shown = UiDriver.FindAll<SqlEditor>(form).Single().Text;
                caption = form.Text;
                form.Close();
            });

            ScriptShower.ShowString(null, Script, caption: "Orders script");

            Assert.Equal(Script, shown.Replace("\r\n", "\n"));
            Assert.Equal("Orders script", caption);
        }

        [Fact]
        public void TheFindPanel_SelectsTheNextMatch_FromTheCaret()
        {
            using (var form = new ScriptShower(Script, caption: "Orders"))
            {
                form.Show();
                SqlEditor editor = UiDriver.FindAll<SqlEditor>(form).Single();
                RibbonControl ribbon = UiDriver.FindAll<RibbonControl>(form).Single();
                ribbon.Strip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Find").PerformClick();
                SqlEditorFind find = UiDriver.FindAll<SqlEditorFind>(form).Single();
                Assert.True(find.Visible);
                UiDriver.Find<TextEdit>(find, t => t.Name == "txtFind").Text = "orders";
                SimpleButton findNext = UiDriver.Find<SimpleButton>(find, b => b.Name == "btnFindNext");

                editor.Select(0, 0);
                findNext.PerformClick();
                Assert.Equal(Script.IndexOf("Orders"), editor.SelectionStart);

                findNext.PerformClick();
                Assert.Equal(Script.LastIndexOf("Orders"), editor.SelectionStart);
                Assert.Equal("Orders", editor.SelectedText);
                form.Close();
            }
        }

        [Fact]
        public void ReplaceAll_ReplacesEveryMatch_AndGoToLineMovesTheCaret()
        {
            using (var form = new ScriptShower(Script))
            {
                form.Show();
                SqlEditor editor = UiDriver.FindAll<SqlEditor>(form).Single();

                int count = editor.ReplaceAll("orders", "Sales", true, false, true, false, false);
                editor.GoToLine(3);

                Assert.Equal(2, count);
                Assert.Equal(Script.Replace("Orders", "Sales"), form.ScriptText.Replace("\r\n", "\n"));
                Assert.Equal(2, editor.SelectedLine);
                form.Close();
            }
        }
    }
}
