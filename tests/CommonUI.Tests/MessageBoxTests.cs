using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class MessageBoxTests
    {
        [Fact]
        public void TextWithALink_IsShownInTheHyperlinkBox_WithTheButtonsAsked()
        {
            string[] buttonTexts = null;
            UiDriver.WhenFormOpens<HyperlinkMessageBox>(box =>
            {
                SimpleButton[] visible = UiDriver.FindAll<SimpleButton>(box).Where(b => b.Visible).ToArray();
                buttonTexts = visible.Select(b => b.Text).OrderBy(t => t).ToArray();
                visible.Single(b => b.DialogResult == DialogResult.Retry).PerformClick();
            });

            DialogResult result = MetroMessage.Warning(null, "Could not connect. See <href=https://example.org/help>the help</href>.", MessageBoxButtons.RetryCancel);

            Assert.Equal(DialogResult.Retry, result);
            Assert.Equal(new[] { "Cancel", "Retry" }, buttonTexts);
        }
    }
}
