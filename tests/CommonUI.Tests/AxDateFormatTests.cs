using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;
using SelsaRen.Common.UI.Controls;
using Xunit;

namespace CommonUI.Tests
{
    public class AxDateFormatTests
    {
        private sealed class Options : AxDateFormat.IDateFormat
        {
            public string CurrentFormat { get; set; }
            public string[] AvailableFormats { get; } = { "yyyy-MM-dd", "MM/dd/yyyy HH:mm" };
        }

        [Fact]
        public void AFormatPickedFromTheList_IsWhatTheOptionsSave_AndMarksThemChanged()
        {
            var options = new Options { CurrentFormat = "yyyy-MM-dd" };
            using (var form = new Form())
            {
                var editor = new AxDateFormat();
                form.Controls.Add(editor);
                form.Show();
                int changes = 0;
                editor.LoadOptions(options);
                editor.OptionsChanged += () => changes++;
                var combo = UiDriver.Find<MultiColumnCombo>(editor, c => true);

                combo.SelectedIndex = 1;
                editor.SaveOptions(options);

                Assert.Equal("MM/dd/yyyy HH:mm", options.CurrentFormat);
                Assert.Equal(1, changes);
                Assert.True(editor.CheckCorrectness());
                form.Close();
            }
        }
    }
}
