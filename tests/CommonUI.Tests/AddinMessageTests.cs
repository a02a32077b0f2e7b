using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class AddinMessageTests
    {
        [Fact]
        public void AButtonWhoseTagHoldsAReason_IsRefused_AndTheReasonIsShownUnderTheAddinsName()
        {
            var shown = new List<string>();
            MetroMessageInternal.OnShowMessage = (owner, text, caption, buttons, icon, uac) =>
            {
                shown.Add(caption + ": " + text);
                return DialogResult.OK;
            };
            try
            {
                var message = new AddinMessage("Search add-in");
                using (var form = new Form())
                {
                    var blocked = new Button { Tag = "Connect to a server first." };
                    var free = new Button();
                    form.Controls.Add(blocked);
                    form.Controls.Add(free);

                    Assert.False(message.IsBtnActionAllowed(blocked));
                    Assert.True(message.IsBtnActionAllowed(free));
                }

                Assert.Equal(new[] { "Search add-in: Connect to a server first." }, shown);
            }
            finally
            {
                MetroMessageInternal.OnShowMessage = null;
            }
        }
    }
}
