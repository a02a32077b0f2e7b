using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void ShowQuestion_IsCaptionedWithTheProductName_AndReturnsTheAnswer()
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Diff);
            string caption = null;
            UiDriver.WhenFormOpens<Form>(box =>
            {
                caption = box.Text;
                UiDriver.FindAll<Button>(box).Single(b => b.Text.Replace("&", "") == "No").PerformClick();
            });

            DialogResult answer = Messages.ShowQuestion("Overwrite the existing file?");

            Assert.Equal(DialogResult.No, answer);
            Assert.Equal(ProductInfo.Instance.ProductName, caption);
            Assert.False(string.IsNullOrEmpty(caption));
        }
    }
}
