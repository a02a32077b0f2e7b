using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class MetroFormTests
    {
        /// <summary>
        /// Pressing the left button on a Metro dialog's title (to drag it) under Mono: the capture release in user32
        /// threw from the press, and the find dialog stayed as it was, open and usable.
        /// </summary>
        [Fact]
        public void PressingTheTitleOfTheFindDialogLeavesItOpen()
        {
            var editor = new SyntaxEditor { Text = "SELECT id FROM t" };
            using (var form = new FindReplaceForm(editor, new FindReplaceOptions { FindText = "id" }))
            {
                form.Show();
                Label title = UiDriver.Find<Label>(form, l => l.Name == "mftbTitle");

                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(title, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });

                Assert.True(form.Visible);
                form.Close();
            }
        }
    }
}
