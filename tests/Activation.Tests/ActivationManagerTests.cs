using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Activation;
using SelsaRen.Activation.Classes;
using Xunit;

namespace Activation.Tests
{
    // The licence and trial files live in the product's fixed per-machine folder; each test uses its own product
    // and removes that folder before and after.
    [Collection("licence files")]
    public class ActivationManagerTests : IDisposable
    {
        private static readonly SelsaRenProducts[] Products =
        {
            SelsaRenProducts.Recover2014, SelsaRenProducts.Doc2014, SelsaRenProducts.Clean2014,
            SelsaRenProducts.Build2014, SelsaRenProducts.Script2014, SelsaRenProducts.Restore2014,
            SelsaRenProducts.Profile2014, SelsaRenProducts.Audit2014, SelsaRenProducts.SourceControl2014,
            SelsaRenProducts.Log2014, SelsaRenProducts.DataDiff2014, SelsaRenProducts.Monitor2014,
            SelsaRenProducts.DiffAPI2014, SelsaRenProducts.AuditViewer2014
        };

        public ActivationManagerTests()
        {
            Clean();
        }

        public void Dispose()
        {
            Clean();
        }

        private static void Clean()
        {
            var company = Path.GetDirectoryName(LicenceManager.GetApplicationFolder(Products[0]));

            foreach (var product in Products)
                Directory.Delete(LicenceManager.GetApplicationFolder(product), true);

            if (Directory.GetFileSystemEntries(company).Length == 0)
                Directory.Delete(company);
        }

        private static string LicencePath(SelsaRenProducts product)
        {
            return Path.Combine(LicenceManager.GetApplicationFolder(product), product.GetLicenceFileName(null));
        }

        private static string TrialPath(SelsaRenProducts product)
        {
            return Path.ChangeExtension(LicencePath(product), ".trial");
        }

        // Writes the trial record as the product stores it, with a first run the given number of days ago.
        private static void StoreTrial(SelsaRenProducts product, double firstRunDaysAgo, DateTime lastRun)
        {
            var type = typeof(ActivationManager).Assembly.GetType("SelsaRen.Activation.Shared.TrialInfo");
            var trial = Activator.CreateInstance(type, true);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            type.GetProperty("TrialExpiryDate", flags).SetValue(trial, (DateTime?)DateTime.Now.AddDays(15 - firstRunDaysAgo));
            type.GetProperty("LastRun", flags).SetValue(trial, (DateTime?)lastRun);
            var data = (byte[])type.GetMethod("EncrypAndSerializeData", flags).Invoke(trial, null);
            File.WriteAllBytes(TrialPath(product), data);
        }

        private static string ActivationData(ActivationResponse response)
        {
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

        private static ActivationResponse Response(string hardwareId, string signature)
        {
            return new ActivationResponse
            {
                HardwareId = hardwareId,
                Version = "2",
                LicenceNumber = "5",
                RegistrationInfo = "Test Co",
                ProductKey = "ABCDEFGHIJKL",
                TrialExpire = "01-01-0001",
                LicenceExpire = "12-31-2099",
                Signature = signature
            };
        }

        [Fact]
        public void NoLicenceFile_StartsTrialAndKeepsItsFirstRunDate()
        {
            var product = SelsaRenProducts.Recover2014;

            var manager = DllActivationManager<Recover2014ActivationManager>.Instance;

            Assert.Equal(ActivationState.Evaluation, manager.State);
            Assert.True(manager.IsRunnable);
            Assert.False(manager.ActivationCodeIsValid);
            Assert.Equal(14, manager.TrialDaysLeft);
            Assert.False(string.IsNullOrEmpty(manager.HardwareId));
            Assert.True(File.Exists(TrialPath(product)));

            var again = new ActivationManager(product);

            Assert.Equal(manager.ExpirationDate, again.ExpirationDate);
        }

        [Fact]
        public void StoredFirstRun_GivesDaysLeftOrExpiry()
        {
            StoreTrial(SelsaRenProducts.Doc2014, 5, DateTime.Now.AddDays(-1));
            StoreTrial(SelsaRenProducts.Clean2014, 20, DateTime.Now.AddDays(-1));

            var running = new ActivationManager(SelsaRenProducts.Doc2014);
            var expired = new ActivationManager(SelsaRenProducts.Clean2014);

            Assert.Equal(ActivationState.Evaluation, running.State);
            Assert.Equal(9, running.TrialDaysLeft);
            Assert.Equal(ActivationState.EvaluationEnded, expired.State);
            Assert.False(expired.IsRunnable);
            Assert.Equal(0, expired.TrialDaysLeft);
        }

        [Fact]
        public void DeletedTrialRecord_OfEndedTrial_StaysEnded()
        {
            var product = SelsaRenProducts.AuditViewer2014;
            Assert.False(new ActivationManager(product).ActivationDataWasDeleted);
            StoreTrial(product, 20, DateTime.Now.AddDays(-1));
            Assert.False(new ActivationManager(product).IsRunnable);

            File.Delete(TrialPath(product));
            var manager = new ActivationManager(product);

            Assert.True(manager.ActivationDataWasDeleted);
            Assert.Equal(ActivationState.EvaluationEnded, manager.State);
            Assert.False(File.Exists(TrialPath(product)));
            Assert.False(new ActivationManager(product).IsRunnable);
        }

        [Fact]
        public void TamperedTrial_EndsEvaluation()
        {
            // A clock set back before the last run, and a trial record that cannot be read.
            StoreTrial(SelsaRenProducts.Build2014, 1, DateTime.Now.AddDays(3));
            File.WriteAllBytes(TrialPath(SelsaRenProducts.Script2014), new byte[] { 1, 2, 3, 4 });

            Assert.False(new ActivationManager(SelsaRenProducts.Build2014).IsRunnable);
            Assert.False(new ActivationManager(SelsaRenProducts.Script2014).IsRunnable);

            // Both records were written without the started mark; deleted, they start no new trial.
            File.Delete(TrialPath(SelsaRenProducts.Build2014));
            File.Delete(TrialPath(SelsaRenProducts.Script2014));
            Assert.Equal(ActivationState.EvaluationEnded, new ActivationManager(SelsaRenProducts.Build2014).State);
            Assert.Equal(ActivationState.EvaluationEnded, new ActivationManager(SelsaRenProducts.Script2014).State);
        }

        [Fact]
        public void WriteActivationInformation_UnverifiedLicenceIsSavedButRefused()
        {
            var product = SelsaRenProducts.Restore2014;
            var manager = new ActivationManager(product);
            var signature = Convert.ToBase64String(new byte[256]);

            manager.WriteActivationInformation(ActivationData(Response(manager.HardwareId, signature)));

            Assert.True(File.Exists(LicencePath(product)));
            Assert.Equal(ActivationState.Evaluation, manager.State);
            Assert.False(manager.ActivationCodeIsValid);
            Assert.Equal(0, manager.NumberOfLicenses);
            Assert.Equal(14, manager.TrialDaysLeft);
        }

        [Fact]
        public void LicenceSignedTrial_DoesNotReplaceStoredTrial()
        {
            // A licence file claiming to be a trial that ends in 2099 is not verified: the stored first run rules.
            var product = SelsaRenProducts.Profile2014;
            StoreTrial(product, 20, DateTime.Now.AddDays(-1));
            var manager = new ActivationManager(product);
            var response = Response(manager.HardwareId, "Trial");
            response.TrialExpire = "12-31-2099";

            manager.WriteActivationInformation(ActivationData(response));

            Assert.Equal(ActivationState.EvaluationEnded, manager.State);
            Assert.False(manager.IsRunnable);
        }

        [Fact]
        public void MalformedActivationData_IsRejected()
        {
            var manager = new ActivationManager(SelsaRenProducts.Audit2014);

            Assert.ThrowsAny<Exception>(() => manager.WriteActivationInformation("not activation data"));
            Assert.False(File.Exists(LicencePath(SelsaRenProducts.Audit2014)));
        }

        private sealed class GivenInfoManager : ActivationManager
        {
            private readonly ActivationInfo mInfo;

            public GivenInfoManager(ActivationInfo info) : base(SelsaRenProducts.Comply2014, true)
            {
                mInfo = info;
                Refresh();
            }

            public override ActivationInfo GetActivationInfo()
            {
                return mInfo;
            }
        }

        [Fact]
        public void Refresh_LicenceStateFollowsSubscriptionAndKeyDates()
        {
            // An empty record, as remote managers return when the service cannot be reached, does not run.
            Assert.Equal(ActivationState.EvaluationEnded, new GivenInfoManager(new ActivationInfo()).State);

            var covered = new GivenInfoManager(new ActivationInfo { LicenseSubscriptionExpiryDate = new DateTime(2015, 6, 1), NumberOfLicenses = 3 });
            Assert.Equal(ActivationState.Activated, covered.State);
            Assert.True(covered.ActivationCodeIsValid);
            Assert.Equal(3, covered.NumberOfLicenses);

            var beforeRelease = new GivenInfoManager(new ActivationInfo { LicenseSubscriptionExpiryDate = new DateTime(2013, 12, 31) });
            Assert.Equal(ActivationState.EvaluationEnded, beforeRelease.State);

            var extendedKeyEnded = new GivenInfoManager(new ActivationInfo { TrialExpiryDate = DateTime.Now.AddDays(-1) });
            Assert.False(extendedKeyEnded.IsRunnable);
        }

        [Fact]
        public void ProductCode_SplitsIntoIdVersionAndLicenceFileName()
        {
            var product = SelsaRenProducts.Recover2014;

            Assert.Equal(300100681, product.ProductId());
            Assert.Equal(2014, product.MajorBuildVersion());
            Assert.Equal("SelsaRen Recover", product.ProductName());
            Assert.Equal("SelsaRenRecover2014SRV_INST.license", product.GetLicenceFileName("SRV/INST"));
        }
            // Calls ActivationManager.Instance(null) from an assembly of the given name, as a product's own code does.
        private static ActivationManager InstanceCalledFrom(string assemblyName)
        {
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(assemblyName), AssemblyBuilderAccess.Run);
            var type = assembly.DefineDynamicModule(assemblyName).DefineType("Caller", TypeAttributes.Public);
            var method = type.DefineMethod("Get", MethodAttributes.Public | MethodAttributes.Static, typeof(ActivationManager), Type.EmptyTypes);
            var il = method.GetILGenerator();
            il.Emit(OpCodes.Ldnull);
            il.Emit(OpCodes.Call, typeof(ActivationManager).GetMethod("Instance", new[] { typeof(string) }));
            il.Emit(OpCodes.Ret);
            try
            {
                return (ActivationManager)type.CreateType().GetMethod("Get").Invoke(null, null);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        [Fact]
        public void Instance_ReturnsTheCallingProductsManager()
        {
            var manager = InstanceCalledFrom("SelsaRen.SourceControl.Presentation");

            Assert.Equal(SelsaRenProducts.SourceControl2014.ProductId(), manager.ProductId);
            Assert.Same(manager, ActivationManager.Instance(SelsaRenProducts.SourceControl2014, null));
            Assert.Equal(ActivationState.Evaluation, manager.State);

            // "SelsaRen Log API" is the longer name that the caller's name starts with.
            Assert.Equal(SelsaRenProducts.LogAPI2014.ProductId(), InstanceCalledFrom("SelsaRen.LogAPI.Reader").ProductId);

            // A program no product is named after gets no manager, and so no trial either.
            Assert.Throws<InvalidOperationException>(() => InstanceCalledFrom("SelsaRen.Unknown"));
            Assert.Throws<InvalidOperationException>(() => ActivationManager.Instance());
        }

        [Fact]
        public void Instance_StateFollowsTrialAndLicenceChecks()
        {
            StoreTrial(SelsaRenProducts.Log2014, 20, DateTime.Now.AddDays(-1));

            var manager = ActivationManager.Instance(SelsaRenProducts.Log2014, null);

            Assert.Equal(ActivationState.Expired, manager.State);
            Assert.False(manager.IsRunnable);

            // A licence that does not verify leaves it expired.
            manager.WriteActivationInformation(ActivationData(Response(manager.HardwareId, Convert.ToBase64String(new byte[256]))));

            Assert.Equal(ActivationState.Expired, manager.State);
            Assert.Equal(0, manager.NumberOfLicenses);
        }

        [Fact]
        public void CommonActivationManagers_RunOn001sManagerOfTheProductTheirNameNames()
        {
            StoreTrial(SelsaRenProducts.DataDiff2014, 20, DateTime.Now.AddDays(-1));
            StoreTrial(SelsaRenProducts.DiffAPI2014, 5, DateTime.Now.AddDays(-1));

            var ended = SelsaRen.Common.Activation.DataDiff2010ActivationManager.Instance;
            var running = SelsaRen.Common.Activation.DiffApi2008ActivationManager.Instance;

            Assert.Equal(new ActivationManager(SelsaRenProducts.DataDiff2014).ProductId, ended.ProductId);
            Assert.Equal(SelsaRen.Common.Activation.ActivationState.EvaluationEnded, ended.State);
            Assert.False(ended.IsRunnable);
            Assert.Equal(new ActivationManager(SelsaRenProducts.DiffAPI2014).ProductId, running.ProductId);
            Assert.Equal(SelsaRen.Common.Activation.ActivationState.Evaluation, running.State);
            Assert.Equal(9, running.TrialDaysLeft);

            // a key with a code is not how 001 activates; a product 001 does not hold gets no manager
            Assert.Throws<SelsaRen.Common.Activation.ActivationException>(() => ended.WriteActivationInformation("ABCDEFGHIJKL", "1234"));
            Assert.Throws<InvalidOperationException>(() => SelsaRen.Common.Activation.ReportActivationManager.Instance);
        }
    }
}
