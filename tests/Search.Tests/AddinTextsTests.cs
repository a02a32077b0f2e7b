using System.Reflection;
using Xunit;

namespace Search.Tests
{
    /// <summary>The texts the add-ins read when a help key is pressed or a command can't go on (internal classes, read as their callers do).</summary>
    public class AddinTextsTests
    {
        private static string Read(Assembly assembly, string type, string name)
        {
            return (string)assembly.GetType(type, true)
                .GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null, null);
        }

        [Fact]
        public void HelpPagesSplashAndVsMessagesAreEmbedded()
        {
            // F1 in the object search window and the options form's help button (110's HelpLinks)
            Assert.EndsWith(".htm#step_2", Read(typeof(SelsaRen.Search.Forms.SearchOptionsForm).Assembly, "SelsaRen.Search.Properties.HelpLinks", "HELP_OBJECT_SEARCH"));
            Assert.EndsWith(".htm", Read(typeof(SelsaRen.Search.Forms.SearchOptionsForm).Assembly, "SelsaRen.Search.Properties.HelpLinks", "HELP_OPTIONS_FORM"));
            // the progress splash the search windows show while loading, made from its designer
            using (var splash = new SelsaRen.Search.Forms.ProgressSplashScreen())
                Assert.NotEmpty(splash.Controls);
            // the VS add-in's warning (112, which the loader 113 loads from beside itself)
            var vsAddin = Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(SelsaRen.Search.Msvs.MsvsCommandTarget).Assembly.Location), "SelsaRen.Search.Msvs.dll"));
            // when no database is selected in Server Explorer (112's GuiStrings)
            Assert.StartsWith("No database selected", Read(vsAddin, "SelsaRen.Search.Msvs.Properties.GuiStrings", "NONE_SELECTED_IN_SERVER_EXPLORER"));
        }
    }
}
