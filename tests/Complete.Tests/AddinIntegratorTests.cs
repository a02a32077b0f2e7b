using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Complete.ExecutedQueries;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Types;
using Xunit;

namespace Complete.Tests
{
    // Query history job: after each execution AddinIntegrator appends the query to the day's log in the executed-queries
    // folder (XmlHelperComplete.SerializeExecutedQueries, as ExecutedQueriesAfterExecute calls it), and its query history
    // window reads the folder back. AddinIntegrator itself cannot be loaded under Mono (its fields are typed with WPF's
    // FontWeight, PresentationCore), so the test takes the integrator's two calls. Needs no SSMS and no server.
    public class AddinIntegratorTests
    {
        private static readonly BindingFlags Internal = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        [Fact]
        public void ExecutedQueriesAreLoggedAndReadBackNewestFirst()
        {
            string folder = Path.Combine(Path.GetTempPath(), "CompleteHistory-" + Guid.NewGuid().ToString("N"));
            var optionsField = typeof(CompleteOptions).GetField("s_options", Internal);
            object oldOptions = optionsField.GetValue(null);
            var options = (CompleteOptions)Activator.CreateInstance(typeof(CompleteOptions), true);
            options.ExecutedQueriesLogFolder = folder;
            optionsField.SetValue(null, options);
            try
            {
                string log = CompleteOptions.Instance.ExecutedQueriesLogFolder + "\\" + "12-15-2026" + "\\" + FileHelper.ExecutedQueriesFileName;
                XmlHelperComplete.SerializeExecutedQueries(new ExecutedQuery("srv", "Data Source=srv;Initial Catalog=Sales;User ID=sa;Password=secret", "sa",
                    new DateTime(2026, 12, 15, 9, 0, 0), "00:00:01.250", "Successful", "Sales", "SELECT * FROM dbo.Orders"), log);
                // a SQL login with an empty password
                XmlHelperComplete.SerializeExecutedQueries(new ExecutedQuery("srv", "Data Source=srv;Initial Catalog=Sales;User ID=sa;Password=", "sa",
                    new DateTime(2026, 12, 15, 10, 0, 0), "00:00:00.000", "Failed", "Sales", "DELETE FROM dbo.Orders"), log);

                using (var form = ExecutedQueriesForm.GetForm())
                {
                    var rows = form.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().ToList();
                    Assert.Equal(2, rows.Count);
                    Assert.Equal("DELETE FROM dbo.Orders", rows[0].Cells["QueryText"].Value);
                    Assert.Equal("Failed", rows[0].Cells["ExecStatus"].Value);
                    Assert.Equal("SELECT * FROM dbo.Orders", rows[1].Cells["QueryText"].Value);
                    Assert.Equal("Sales", rows[1].Cells["ExecAgainst"].Value);
                    Assert.Equal("sa", rows[1].Cells["ExecBy"].Value);
                    Assert.Equal("00:00:01.250", rows[1].Cells["QueryDuration"].Value);
                }
            }
            finally
            {
                optionsField.SetValue(null, oldOptions);
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
