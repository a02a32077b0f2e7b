using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace SmallParts.Tests
{
    public class RegistratorTests
    {
        private static readonly XNamespace Ns = "http://schemas.microsoft.com/AutomationExtensibility";

        private static string SharedAddinFile(string fileName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Microsoft", "MSEnvShared", "AddIns", fileName);
        }

        private static string[] HostVersions(XDocument addin)
        {
            return addin.Root.Elements(Ns + "HostApplication").Select(host => (string)host.Element(Ns + "Version")).ToArray();
        }

        /// <summary>
        /// Runs a registrator that writes into the shared add-in folder and gives back the file it wrote,
        /// leaving the folder as it was.
        /// </summary>
        private static XDocument RunShared(string exeName, string arguments, string fileName)
        {
            string path = SharedAddinFile(fileName);
            string before = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                Assert.Equal(0, ProgramRunner.Run(exeName, arguments, ProgramRunner.NewTempDirectory()));
                return XDocument.Load(path);
            }
            finally
            {
                if (before != null)
                {
                    File.WriteAllText(path, before);
                }
                else if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void RefactorRegistrator_WritesAddinForChosenVisualStudioVersions()
        {
            XDocument addin = RunShared("SelsaRen.Refactor.Msvs2012Registrator.exe", "tfftf", "SelsaRen.Refactor.MsvsLoader.Addin");

            Assert.Equal(new[] { "8.0", "8.0", "11.0", "11.0" }, HostVersions(addin));
            XElement element = addin.Root.Element(Ns + "Addin");
            Assert.Equal(ProgramRunner.OutDir + "\\SelsaRen.Refactor.MsvsLoader.dll", (string)element.Element(Ns + "Assembly"));
            Assert.Equal("SelsaRen.Refactor.Msvs.MsvsCommandTarget", (string)element.Element(Ns + "FullClassName"));
        }

        [Fact]
        public void CompleteRegistrator_ForVisualStudio_ReadsVersionFlagsFromThirdCharacter()
        {
            XDocument addin = RunShared("SelsaRen.Complete.Ssms2012Registrator.exe", "vi0tt", "SelsaRen.Complete.MsvsLoader.Addin");

            Assert.Equal(new[] { "9.0", "9.0", "10.0", "10.0" }, HostVersions(addin));
            Assert.Equal("SelsaRen.Complete.Msvs.MsvsCommandTargetLoader",
                (string)addin.Root.Element(Ns + "Addin").Element(Ns + "FullClassName"));
        }

        /// <summary>
        /// A home folder whose registry (mono keeps HKCU in files under the home folder) lists the given
        /// add-in folders for SSMS 2012 and 2014.
        /// </summary>
        private static string HomeWithSsmsFolders(string[] ssms2012, string[] ssms2014)
        {
            string home = ProgramRunner.NewTempDirectory();
            WriteLookInFolders(home, "11.0_config", ssms2012);
            WriteLookInFolders(home, "12.0_config", ssms2014);
            return home;
        }

        private static void WriteLookInFolders(string home, string version, string[] folders)
        {
            string key = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "microsoft",
                "sql server management studio", version, "automationoptions", "lookinfolders");
            Directory.CreateDirectory(key);
            new XElement("values", folders.Select(folder => new XElement("value",
                new XAttribute("name", folder), new XAttribute("type", "string")))).Save(Path.Combine(key, "values.xml"));
        }

        [Fact]
        public void CompleteRegistrator_InstallsIntoEachSsmsFolderAndRecordsThem()
        {
            string work = ProgramRunner.NewTempDirectory();
            string first = Path.Combine(work, "first");
            string second = Path.Combine(work, "second");
            string home = HomeWithSsmsFolders(new[] { first, "%SMALLPARTS_UNSET%/third" }, new[] { first, second });

            Assert.Equal(0, ProgramRunner.Run("SelsaRen.Complete.Ssms2012Registrator.exe", "si", work,
                new Dictionary<string, string> { { "HOME", home } }));

            Assert.Equal(first + "\r\n" + second + "\r\n", File.ReadAllText(Path.Combine(work, "AddinFiles.txt")));
            foreach (string folder in new[] { first, second })
            {
                XDocument addin = XDocument.Load(Path.Combine(folder, "SelsaRen.Complete.SsmsLoader.Addin"));
                Assert.Equal(new[] { "*" }, HostVersions(addin));
                XElement element = addin.Root.Element(Ns + "Addin");
                Assert.Equal(ProgramRunner.OutDir + "\\SelsaRen.Complete.SsmsLoader.dll", (string)element.Element(Ns + "Assembly"));
                Assert.Equal("SelsaRen.Complete.Ssms.SsmsCommandTargetLoader", (string)element.Element(Ns + "FullClassName"));
            }
            Assert.False(Directory.Exists(Path.Combine(work, "%SMALLPARTS_UNSET%")));
        }

        [Fact]
        public void CompleteRegistrator_UninstallRemovesTheAddinOnly()
        {
            string work = ProgramRunner.NewTempDirectory();
            string folder = Directory.CreateDirectory(Path.Combine(work, "addins")).FullName;
            string addin = Path.Combine(folder, "SelsaRen.Complete.SsmsLoader.Addin");
            File.WriteAllText(addin, "<Extensibility/>");
            string home = HomeWithSsmsFolders(new[] { folder }, new string[0]);

            Assert.Equal(0, ProgramRunner.Run("SelsaRen.Complete.Ssms2012Registrator.exe", "su", work,
                new Dictionary<string, string> { { "HOME", home } }));

            Assert.False(File.Exists(addin));
            Assert.True(Directory.Exists(folder));
            Assert.False(File.Exists(Path.Combine(work, "AddinFiles.txt")));
        }
    }
}
