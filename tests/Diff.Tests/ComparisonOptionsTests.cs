using SelsaRen.DiffEngine.UI.Controls;
using Xunit;

namespace Diff.Tests
{
    /// <summary>
    /// The comparison options panel edits the engine's options through its option editors.
    /// </summary>
    public class ComparisonOptionsTests
    {
        [Fact]
        public void DefaultsAreWrittenBackIntoTheOptions()
        {
            var options = new SelsaRen.Diff.Engine.Options.Options();
            options.StructureSynchronization.AddWithEncryption = true;
            options.StructureSynchronization.ScriptUseForDatabase = false;

            using (var panel = new ComparisonOptions(options))
            {
                panel.LoadOptions();
                panel.SetDefaults();
                panel.SaveOptions();
            }

            Assert.False(options.StructureSynchronization.AddWithEncryption);
            Assert.True(options.StructureSynchronization.ScriptUseForDatabase);
        }
    }
}
