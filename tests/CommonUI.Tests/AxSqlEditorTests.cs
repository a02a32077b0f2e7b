using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;
using Xunit;

namespace CommonUI.Tests
{
    public class AxSqlEditorTests
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_CHAR = 0x0102;

        // a key typed into the control: its window message handled as the message loop hands it over (SendKeys types nothing under Xvfb)
        private static void Send(Control control, int message, int key)
        {
            object[] args = { Message.Create(control.Handle, message, (System.IntPtr)key, System.IntPtr.Zero) };
            typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, args);
        }

        [Fact]
        public void TypingABrace_ListsTheTemplateTags_AndTheChosenOneIsCompletedInTheText()
        {
            using (var host = new Form())
            {
                var editor = new AxSqlEditor { Dock = DockStyle.Fill };
                host.Controls.Add(editor);
                editor.SetPatternTags(new[] { "{id}", "{name}" });
                host.Show();
                Application.DoEvents();
                TextBox box = UiDriver.FindAll<TextBox>(editor).First();
                box.Focus();

                Send(box, WM_CHAR, '{');
                Application.DoEvents();
                ListBox list = UiDriver.FindAll<ListBox>(editor).Single();
                string[] listed = list.Items.Cast<object>().Select(x => x.ToString()).ToArray();
                bool shown = list.Visible;
                list.SelectedIndex = 1;
                Send(list, WM_KEYDOWN, (int)Keys.Enter);
                Application.DoEvents();

                Assert.Equal(new[] { "id", "name" }, listed);
                Assert.True(shown);
                Assert.Equal("{name}", editor.Text);
                Assert.True(editor.IsTextModified);
                host.Close();
            }
        }
    }
}
