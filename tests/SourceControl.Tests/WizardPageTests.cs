using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.SourceControl.UI.Forms;
using Xunit;

namespace SourceControl.Tests
{
    public class WizardPageTests
    {
        [Fact]
        public void AWizardPageWhoseHandleIsRecreatedKeepsTheSharedModelsDatabase()
        {
            var scripter = new Scripting();
            var model = new Model(null, null) { Scripter = scripter };
            using (var page = new FilterPage(model))
            {
                page.CreateControl();
                typeof(Control).GetMethod("RecreateHandle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);

                Assert.True(page.IsHandleCreated);
                Assert.Same(scripter, model.Scripter);
            }
        }
    }
}
