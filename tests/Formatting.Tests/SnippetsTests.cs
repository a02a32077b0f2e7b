using System;
using System.IO;
using SelsaRen.Common.Formatting.Snippets;
using Xunit;

namespace Formatting.Tests
{
    public class SnippetsTests
    {
        [Fact]
        public void OptionsFile_SnippetsImportedOnceByNameAndTakenOutOfTheFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fmt-snippets-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string optionsFile = Path.Combine(folder, "Options.xml");
            File.WriteAllText(optionsFile,
                "<SelsaRenComplete><SnippetsOptions>" +
                "<Snippets><Item Id=\"Name\" Value=\"ssf\" /><Item Id=\"Description\" Value=\"select all from\" /><Item Id=\"Text\" Value=\"SELECT * FROM \" /></Snippets>" +
                "<Snippets><Item Id=\"Name\" Value=\"SSF\" /><Item Id=\"Text\" Value=\"second with the same name\" /></Snippets>" +
                "</SnippetsOptions></SelsaRenComplete>");
            try
            {
                var manager = new SnippetsManager();
                manager.LoadSnippetsFromOptionFile(folder);

                Assert.Single(manager.Snippets);
                Snippet snippet = manager.GetSnippet("Ssf");
                Assert.Equal("SELECT * FROM ", snippet.Text);
                Assert.Equal("select all from", snippet.Description);
                Assert.DoesNotContain("SnippetsOptions", File.ReadAllText(optionsFile));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
