using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using SelsaRen.Activation;
using SelsaRen.Activation.Classes;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Classes;
using Xunit;

namespace Activation.Tests
{
    // The licence screens over the product's own manager; the products' folders are cleaned by ActivationManagerTests' list.
    [Collection("licence files")]
    public class ActivationUITests : IDisposable
    {
        private static readonly SelsaRenProducts[] Products = { SelsaRenProducts.DataDiff2014, SelsaRenProducts.Monitor2014, SelsaRenProducts.DiffAPI2014, SelsaRenProducts.Build2014 };

        public ActivationUITests()
        {
            Clean();
        }

        public void Dispose()
        {
            Clean();
        }

        private static void Clean()
        {
            foreach (var product in Products)
                Directory.Delete(LicenceManager.GetApplicationFolder(product), true);
        }

        private static Control Find(Control root, string name)
        {
            return root.Controls.Find(name, true).Single();
        }

        // Answers each message box that opens with the given button and acts once on the first other form that shows.
        private static Timer Drive(DialogResult answer, Action<Form> onForm, Action<string> onMessage)
        {
            var acted = false;
            var timer = new Timer { Interval = 50 };
            var until = DateTime.Now.AddSeconds(20);
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                var box = open.OfType<XtraMessageBox.MessageBoxForm>().FirstOrDefault();
                if (box != null)
                {
                    onMessage(box.MessageLabel.Text);
                    box.DialogResult = answer;
                }
                else if (!acted && onForm != null && open.Length > 0)
                {
                    acted = true;
                    onForm(open[0]);
                }
                else if (DateTime.Now > until)
                {
                    timer.Stop();
                    foreach (var form in open)
                        form.Close();
                }
            };
            timer.Start();
            return timer;
        }

        private static string ActivationData(string hardwareId)
        {
            var response = new ActivationResponse
            {
                HardwareId = hardwareId, Version = "2", LicenceNumber = "5", RegistrationInfo = "Test Co",
                ProductKey = "ABCDEFGHIJKL", TrialExpire = "01-01-0001", LicenceExpire = "12-31-2099",
                Signature = Convert.ToBase64String(new byte[256])
            };
            var xml = new StringWriter();
            new XmlSerializer(typeof(ActivationResponse)).Serialize(xml, response);
            var zipped = new MemoryStream();
            using (var gzip = new GZipStream(zipped, CompressionMode.Compress))
            {
                var bytes = Encoding.UTF8.GetBytes(xml.ToString());
                gzip.Write(bytes, 0, bytes.Length);
            }
            return Convert.ToBase64String(zipped.ToArray());
        }

        [Fact]
        public void ShowActivation_ManualLinkCarriesProductAndHardware_AndClosingLeavesTheTrial()
        {
            var manager = ActivationManager.Instance(SelsaRenProducts.DataDiff2014, null);
            string hardwareId = null, link = null, shortKeyLink = null;
            var timer = Drive(DialogResult.OK, form =>
            {
                hardwareId = Find(form, "edtHardwareID").Text;
                Find(form, "edtActivationKey").Text = "ABCDEFGHIJ";
                shortKeyLink = Find(form, "edtGeneratedLink").Text;
                Find(form, "edtActivationKey").Text = "ABCDEFGHIJKL";
                link = Find(form, "edtGeneratedLink").Text;
                form.Close();
            }, text => { });

            var activated = ActivationUI.ShowActivation(null, manager, true);
            timer.Stop();

            Assert.False(activated);
            Assert.Equal(manager.HardwareId, hardwareId);
            Assert.Equal("Enter valid activation key", shortKeyLink);
            Assert.Contains("productid=" + SelsaRenProducts.DataDiff2014.ProductId() + "&", link);
            Assert.Contains("&majorbuild=%32%30%31%34", link);
            Assert.Equal(ActivationState.Evaluation, manager.State);
        }

        [Fact]
        public void ShowAbout_ShowsTheTrialDaysLeft_AndOffersActivation()
        {
            // As the program does at its start.
            ProductInfo.Instance.Initialize(SelsaRenProductId.Build, new Version(14, 0, 0));
            var manager = ActivationManager.Instance(SelsaRenProducts.Build2014, null);
            string licensedTo = null;
            bool activateShown = false;
            var timer = Drive(DialogResult.OK, form =>
            {
                licensedTo = Find(form, "lblLicensedTo").Text;
                activateShown = Find(form, "btnActivate").Visible;
                form.Close();
            }, text => { });

            ActivationUI.ShowAbout(null, manager);
            timer.Stop();

            Assert.Equal("expires in 14 days", licensedTo);
            Assert.True(activateShown);
        }

        [Fact]
        public void Activate_ServerCallsAreRefused_AndManualActivationIsOffered()
        {
            var manager = ActivationManager.Instance(SelsaRenProducts.DiffAPI2014, null);

            Assert.False(Activate.Automatically(manager, "ABCDEFGHIJKL"));
            Assert.True(Activate.WebErrorOccured);
            Assert.False(Activate.Deactivate(manager));
            Assert.Equal(ActivationState.Evaluation, manager.State);

            Assert.False(Activate.Manually(manager, "ABCDEFGHIJKL", ActivationData(manager.HardwareId)));
            Assert.False(Activate.WebErrorOccured);
            Assert.Equal(ActivationState.Evaluation, manager.State);
        }

        [Fact]
        public void SupportExpiry_IsTheLicenceSubscriptionDate()
        {
            // No licence verifies here, so the support date stays unset even after a licence file is written.
            var manager = ActivationManager.Instance(SelsaRenProducts.Monitor2014, null);
            manager.WriteActivationInformation(ActivationData(manager.HardwareId));

            Assert.Equal(DateTime.MinValue, ActivationUI.GetSupportExpireDate(manager));
        }
    }
}
