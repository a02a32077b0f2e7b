using System.IO;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using Xunit;

namespace Plan.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void Options_saved_to_a_new_folder_load_back()
        {
            var path = Path.Combine(Path.GetTempPath(), "PlanTests-" + System.Guid.NewGuid().ToString("N"), "options.xml");
            var options = new QueryExecutionOptions { QueryTraceOn = true, WordWrap = true, ShowSystemProcedures = true };

            Assert.Equal(string.Empty, OptionsSerializer.Save(options, path));
            var loaded = OptionsSerializer.Load<QueryExecutionOptions>(path);

            Assert.True(loaded.QueryTraceOn);
            Assert.True(loaded.WordWrap);
            Assert.True(loaded.ShowSystemProcedures);
            Assert.False(loaded.ShowExecutionResults);
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        [Fact]
        public void A_missing_or_broken_options_file_gives_null()
        {
            Assert.Null(OptionsSerializer.Load<QueryExecutionOptions>(Path.Combine(Path.GetTempPath(), "no-such-dir", "none.xml")));
            Assert.Null(OptionsSerializer.Deserialize<QueryExecutionOptions>("<QueryExecutionOptions><broken"));
        }
    }
}
