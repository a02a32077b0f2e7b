using SelsaRen.Generate.Addin.Properties;
using Xunit;

namespace Debug.Tests
{
    public class GenerateMenuTests
    {
        // GEN: the add-in's menu initialisation (Addin.InitializeMenuInternal) takes its Resources and Help captions
        // from the add-in's strings; the menu itself needs the IDE's WPF types, which Mono lacks, so the captions are
        // read through the strings class the menu reads.
        [Fact]
        public void The_menu_captions_the_addin_reads_are_embedded()
        {
            Assert.Equal("&Resources", Strings.Resources);
            Assert.Equal("Help", Strings.Help);
        }
    }
}
