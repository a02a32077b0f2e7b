using System;
using System.IO;
using System.Reflection;
using SelsaRen.Activation;
using SelsaRen.Activation.Classes;
using SelsaRen.Comply.Processor.Central;
using Xunit;

namespace Comply.Tests
{
    // The central processor's licence check, which caps the audited instances a console may add; the product's licence
    // folder is removed before and after.
    public class LicenceCapTests : IDisposable
    {
        private const SelsaRenProducts Product = SelsaRenProducts.Comply2014;

        public LicenceCapTests()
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

        // Writes the trial record as the activation library stores it, first run the given number of days ago.
        private static void StoreTrial(double firstRunDaysAgo)
        {
            var type = typeof(ActivationManager).Assembly.GetType("SelsaRen.Activation.Shared.TrialInfo");
            var trial = Activator.CreateInstance(type, true);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            type.GetProperty("TrialExpiryDate", flags).SetValue(trial, (DateTime?)DateTime.Now.AddDays(15 - firstRunDaysAgo));
            type.GetProperty("LastRun", flags).SetValue(trial, (DateTime?)DateTime.Now.AddMinutes(-1));
            var data = (byte[])type.GetMethod("EncrypAndSerializeData", flags).Invoke(trial, null);
            Directory.CreateDirectory(LicenceManager.GetApplicationFolder(Product));
            File.WriteAllBytes(Path.ChangeExtension(Path.Combine(LicenceManager.GetApplicationFolder(Product), Product.GetLicenceFileName(null)), ".trial"), data);
        }

        // During the trial auditing runs and the instances are not capped; once it has ended auditing stops and no
        // instance may be added.
        [Fact]
        public void TrialAuditsWithoutACapUntilItEndsThenNoInstanceIsAllowed()
        {
            Assert.True(ComplyActivationHelper.IsActivated());
            Assert.Equal(int.MaxValue, ComplyActivationHelper.MaximumComplyInstatncesAllowed());

            Clean();
            StoreTrial(20);

            Assert.False(ComplyActivationHelper.IsActivated());
            Assert.Equal(0, ComplyActivationHelper.MaximumComplyInstatncesAllowed());
        }
    }
}
