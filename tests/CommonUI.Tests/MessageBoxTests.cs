using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class MessageBoxTests
    {
        private sealed class Product : IProductInfo
        {
            public override string AdditionalInformation => string.Empty;
            public override string ProductName => "Test product";
            public override Version Version => new Version(1, 0);
        }

        private static void Press(DialogResult button)
        {
            UiDriver.WhenFormOpens<XtraMessageBox.MessageBoxForm>(box => box.Buttons.Single(b => b.DialogResult == button).PerformClick());
        }

        [Fact]
        public void PlainBoxWithAnIcon_ReturnsTheButtonPressed()
        {
            Press(DialogResult.No);
            Assert.Equal(DialogResult.No, MetroMessage.Question(null, "Save the changes?"));

            Press(DialogResult.Retry);
            Assert.Equal(DialogResult.Retry, new MetroMessageBase(new Product()).Warning(null, "Could not connect.", MessageBoxButtons.RetryCancel));
        }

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
