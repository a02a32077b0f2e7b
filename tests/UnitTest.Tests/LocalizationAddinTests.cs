using System;
using Microsoft.VisualStudio.Shell.Interop;
using SelsaRen.UnitTest.WrapperLocalization;
using Xunit;

namespace SelsaRen.UnitTest.Tests
{
    public class LocalizationAddinTests
    {
        // Test double of the host shell: answers the string table of one package.
        private class FakeShell : IVsShell
        {
            public Guid AskedPackage;
            public uint AskedId;

            public int LoadPackageString(ref Guid guidPackage, uint resid, out string pbstrOut)
            {
                AskedPackage = guidPackage;
                AskedId = resid;
                pbstrOut = "&Extras";
                return 0;
            }

            public int GetPackageEnum(out IEnumPackages ppenum) => throw new NotSupportedException();
            public int GetProperty(int propid, out object pvar) => throw new NotSupportedException();
            public int SetProperty(int propid, object var) => throw new NotSupportedException();
            public int AdviseBroadcastMessages(IVsBroadcastMessageEvents pSink, out uint pdwCookie) => throw new NotSupportedException();
            public int UnadviseBroadcastMessages(uint dwCookie) => throw new NotSupportedException();
            public int AdviseShellPropertyChanges(IVsShellPropertyEvents pSink, out uint pdwCookie) => throw new NotSupportedException();
            public int UnadviseShellPropertyChanges(uint dwCookie) => throw new NotSupportedException();
            public int LoadPackage(ref Guid guidPackage, out IVsPackage ppPackage) => throw new NotSupportedException();
            public int LoadUILibrary(ref Guid guidPackage, uint dwExFlags, out IntPtr phinstOut) => throw new NotSupportedException();
            public int IsPackageInstalled(ref Guid guidPackage, out int pfInstalled) => throw new NotSupportedException();
            public int IsPackageLoaded(ref Guid guidPackage, out IVsPackage ppPackage) => throw new NotSupportedException();
        }

        [Fact]
        public void TestMethod_reads_the_localized_menu_name_from_the_shell_string_table()
        {
            var shell = new FakeShell();

            string text = new LocalizationAddin().TestMethod(null, shell);

            Assert.Equal("&Extras", text);
            Assert.Equal(new Guid("DA9FB551-C724-11d0-AE1F-00A0C90FFFC3"), shell.AskedPackage);
            Assert.Equal(13018u, shell.AskedId);
        }
    }
}
