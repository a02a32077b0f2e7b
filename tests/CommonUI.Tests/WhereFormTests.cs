using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class WhereFormTests
    {
        [Fact]
        public void TheClauseEditedInTheSqlEditor_IsTheWhereClauseOnOk_AndTheEditorHoldsTheSqlLanguage()
        {
            using (var form = new WhereForm(false) { CheckWhereClause = false, WhereClause = "id = 1", FullQualifiedName = "dbo.Orders" })
            {
                string language = null;
                string shown = null;
                UiDriver.WhenFormOpens<WhereForm>(where =>
                {
                    SyntaxEditor editor = UiDriver.Find<SyntaxEditor>(where, e => e.Name == "sqlEditor");
                    language = editor.Document.Language.Key;
                    shown = editor.Document.Text;
                    editor.Document.Text = "name LIKE 'a%' -- open\r\nAND id IN (1, 2)";
                    UiDriver.Find<Button>(where, b => b.Name == "btnOK").PerformClick();
                });

                DialogResult result = form.ShowDialog();

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("SQL", language);
                Assert.Equal("id = 1", shown);
                Assert.Equal("name LIKE 'a%' -- open\r\nAND id IN (1, 2)", form.WhereClause);
            }
        }

        [Fact]
        public void WithOneObject_ItsEditorTakesTheFormsWidth()
        {
            using (var form = new WhereForm(false) { CheckWhereClause = false, WhereClause = "id = 1", FullQualifiedName = "dbo.Orders" })
            {
                int editorWidth = 0;
                int layoutWidth = 0;
                UiDriver.WhenFormOpens<WhereForm>(where =>
                {
                    SyntaxEditor editor = UiDriver.Find<SyntaxEditor>(where, e => e.Name == "sqlEditor");
                    editorWidth = editor.Width;
                    layoutWidth = editor.Parent.ClientSize.Width;
                    where.Close();
                });

                form.ShowDialog();

                Assert.True(editorWidth > layoutWidth / 2, editorWidth + " of " + layoutWidth);
            }
        }
    }
}
