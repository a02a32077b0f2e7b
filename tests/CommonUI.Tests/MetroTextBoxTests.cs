using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Metro.UI.Controls;
using Xunit;

namespace CommonUI.Tests
{
    public class MetroTextBoxTests
    {
        [Fact]
        public void MetroTextBox_ShowsItsOwnScrollBarOverTheLinesOfLongText_AndNoneForShortText()
        {
            using (var form = new Form { Width = 300, Height = 200 })
            {
                var box = new AxMetroTextBox { Dock = DockStyle.Fill, AcceptsReturn = true };
                form.Controls.Add(box);
                form.Show();
                box.Text = string.Join("\r\n", Enumerable.Range(1, 200).Select(i => "line " + i));
                Application.DoEvents();

                AxMetroScrollBar bar = UiDriver.Find<AxMetroScrollBar>(box, b => true);
                Assert.True(bar.Visible);
                Assert.Equal(199, bar.Maximum);

                box.Text = "one line";
                Application.DoEvents();
                Assert.False(bar.Visible);
            }
        }
    }
}
