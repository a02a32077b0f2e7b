using System;
using System.ComponentModel.Design;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Xunit;

namespace Search.Tests
{
    /// <summary>The packages SSMS 2016 and later create for the Wrapper add-ins: each hands its Addin to 033's loader.</summary>
    public class AddinPackageTests
    {
        [Theory]
        [InlineData(typeof(SelsaRen.Search.Addin.SearchPackage))]
        [InlineData(typeof(SelsaRen.Complete.Addin.CompletePackage))]
        [InlineData(typeof(SelsaRen.Refactor.Addin.RefactorPackage))]
        [InlineData(typeof(SelsaRen.Generate.Addin.GeneratePackage))]
        public void ThePackageCreatesItsAddinForTheLoader(Type packageType)
        {
            var dte = FakeHost.Of<DTE2>(f => f.Set("get_Version", "2016.0"));
            var package = (Package)Activator.CreateInstance(packageType);
            // the host's DTE, as the shell serves it once the package is sited; sited, the shell runs Initialize
            ((IServiceContainer)package).AddService(typeof(DTE), dte);
            Exception error = Record.Exception(() => packageType.GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(package, null));

            // the Addin is made, a 033 Wrapper: on Mono its type stops at 033's query window, which holds WPF fonts
            Assert.Contains("SelsaRen.Common.Extensibility.Windows.QueryWindow", error?.InnerException?.ToString());
        }

        [Fact]
        public void TheCompleteSsmsLoaderTheRegistratorNamesCreatesTheAddin()
        {
            var loader = new SelsaRen.Complete.Ssms.SsmsCommandTargetLoader();
            Array custom = new object[0];
            Exception error = Record.Exception(() => loader.OnConnection(FakeHost.Of<DTE2>(f => f.Set("get_Version", "2011.110")), Extensibility.ext_ConnectMode.ext_cm_Startup, null, ref custom));

            Assert.Contains("SelsaRen.Common.Extensibility.Windows.QueryWindow", error?.ToString());
        }
    }
}
