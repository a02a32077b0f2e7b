using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Forms;
using Xunit;

namespace AuditUI.Tests
{
    public class PleaseWaitTests
    {
        [Fact]
        public void TheWaitMessageShowsOverTheMainWindow_KeepsOneFormAcrossShows_AndClosesOnHide()
        {
            using (var main = new Form { Text = "main" })
            {
                main.Show();
                PleaseWait.Initialize(main);

                PleaseWait.Show("Applying before-after configuration", "Please wait");
                PleaseWait.Show("Reloading before-after configuration", null);

                var dialogs = Application.OpenForms.OfType<WaitDialog>().Where(f => f.Visible).ToList();
                Assert.Single(dialogs);
                var panel = dialogs[0].Controls.OfType<ProgressPanel>().Single();
                Assert.Equal("Reloading before-after configuration", panel.Caption);
                Assert.Equal("", panel.Description);

                PleaseWait.Hide();
                Application.DoEvents();

                Assert.Empty(Application.OpenForms.OfType<WaitDialog>().Where(f => f.Visible));
            }
        }
    }
}
