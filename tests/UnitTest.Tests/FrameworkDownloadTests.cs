using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using SelsaRen.UnitTest.Data.Providers;
using SelsaRen.UnitTest.Data.Web;
using Xunit;

namespace SelsaRen.UnitTest.Tests
{
    public class FrameworkDownloadTests
    {
        private static void AddEntry(ZipOutputStream zip, string name, string text)
        {
            zip.PutNextEntry(new ZipEntry(name));
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            zip.Write(bytes, 0, bytes.Length);
            zip.CloseEntry();
        }

        [Fact]
        public void ReadZipData_takes_the_scripts_and_the_release_notes_of_its_own_version()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            try
            {
                using (var zip = new ZipOutputStream(File.Create(path)))
                {
                    AddEntry(zip, "Example.sql", "SELECT 1;");
                    AddEntry(zip, "tSQLt.class.sql", "CREATE SCHEMA tSQLt;");
                    AddEntry(zip, "SetClrEnabled.sql", "EXEC sp_configure 'clr enabled', 1;");
                    AddEntry(zip, "ReleaseNotes.txt", "Release notes\n---------------------------\nRelease: V1.0.7\nfaster fakes\n"
                        + "---------------------------\nRelease: V1.0.6\nnew asserts\n");
                }
                var info = new FrameworkInformation { Version = "1.0.6" };

                new WebDataProvider(null, null).ReadZipData(info, path);

                Assert.Equal("CREATE SCHEMA tSQLt;", info.Framework);
                Assert.Equal("EXEC sp_configure 'clr enabled', 1;", info.SetClrEnabled);
                Assert.Contains("new asserts", info.Details);
                Assert.DoesNotContain("faster fakes", info.Details);
                Assert.NotNull(info.LastUpdatedUTC);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
