using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Discovery;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Controls;
using Xunit;

namespace Manage.Tests
{
    public class FixSqlTests
    {
        [Fact]
        public void AScriptThatCannotBeWrittenIsReportedAndTheOldFileIsNotOpened()
        {
            string dir = Path.Combine(Path.GetTempPath(), "manage-fixsql-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "FixSQL.txt");
            File.WriteAllText(file, "SELECT 'old script'");
            string before = Directory.GetCurrentDirectory();

            var server = new SqlServerInfo
            {
                Address = new SqlInstanceAddressInfo("srv1", null),
                DiscoveryParams = new DiscoveryParams(new ServerInstance { IP = "srv1" })
            };
            Type controller = typeof(DocumentationFiltersControl).Assembly.GetType("SelsaRen.Manage.UI.Classes.Controller.FixSQLController");
            object instance = controller.GetProperty("Instance").GetValue(null);

            bool editorOpened = false;
            var closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                foreach (TextEditorForm form in Application.OpenForms.OfType<TextEditorForm>().ToArray())
                {
                    editorOpened = true;
                    form.Close();
                }
            };
            closer.Start();
            try
            {
                Directory.SetCurrentDirectory(dir);
                // The old script is held open, so the new one cannot be written over it.
                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var result = (Tuple<string, bool>)controller.GetMethod("PerformFixSql").Invoke(instance,
                        new object[] { new List<SqlServerInfo> { server }, "srv1", "SELECT 'new script'" });

                    Assert.False(editorOpened);
                    Assert.False(result.Item2);
                    Assert.NotEqual(string.Empty, result.Item1);
                }
            }
            finally
            {
                closer.Dispose();
                Directory.SetCurrentDirectory(before);
            }
        }
    }
}
