using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Activation;
using SelsaRen.Activation.Classes;
using SelsaRen.Monitor.Shared;
using Xunit;

namespace Monitor.Tests
{
    // The monitor's licence is kept in the product's per-machine folder; the test removes it before and after.
    public class LicenceTests : IDisposable
    {
        private const SelsaRenProducts Product = SelsaRenProducts.Monitor2014;

        public LicenceTests()
        {
            Clean();
        }

        public void Dispose()
        {
            Clean();
        }

        private static void Clean()
        {
            var folder = LicenceManager.GetApplicationFolder(Product);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private static string TrialPath()
        {
            return Path.ChangeExtension(Path.Combine(LicenceManager.GetApplicationFolder(Product), Product.GetLicenceFileName(null)), ".trial");
        }

        // Writes the trial record as the activation library stores it, first run the given number of days ago.
        private static void StoreTrial(double firstRunDaysAgo)
        {
            var type = typeof(ActivationManager).Assembly.GetType("SelsaRen.Activation.Shared.TrialInfo");
            var trial = Activator.CreateInstance(type, true);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            type.GetProperty("TrialExpiryDate", flags).SetValue(trial, (DateTime?)DateTime.Now.AddDays(15 - firstRunDaysAgo));
            type.GetProperty("LastRun", flags).SetValue(trial, (DateTime?)DateTime.Now.AddMinutes(-1));
            var data = (byte[])type.GetMethod("EncrypAndSerializeData", flags).Invoke(trial, null);
            File.WriteAllBytes(TrialPath(), data);
        }

        private static string UnsignedActivationData(string hardwareId)
        {
            var response = new ActivationResponse
            {
                HardwareId = hardwareId, Version = "2", LicenceNumber = "5", RegistrationInfo = "Test Co", ProductKey = "KEY-1",
                TrialExpire = "01-01-0001", LicenceExpire = "12-31-2099", Signature = "bm90IHNpZ25lZA=="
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
        public void TrialRunsWithoutServerLimitUntilItEndsAndNoUnsignedCodeActivates()
        {
            var activation = MonitorActivation.Instance;
            activation.GetNumberOfRegularAndAzureServers = () => new LicenseCounter(5) { Regular = 200 };
            activation.Refresh();

            Assert.True(activation.IsRunnable);
            Assert.True(activation.CheckActivation(true));
            Assert.Equal(int.MaxValue, activation.MaximumLicenseCount);
            Assert.Equal(0, activation.HasMoreServers(1000));

            Assert.False(activation.AutomaticActivation("KEY-1"));
            Assert.False(activation.ManualActivation("KEY-1", UnsignedActivationData(activation.GetHardwareId())));
            Assert.False(string.IsNullOrEmpty(activation.LastActivationReason));

            Clean();
            Directory.CreateDirectory(LicenceManager.GetApplicationFolder(Product));
            StoreTrial(20);

            Assert.False(activation.CheckActivation());
            Assert.False(activation.IsRunnable);
            Assert.Equal(0, activation.MaximumLicenseCount);
        }
    }
}
