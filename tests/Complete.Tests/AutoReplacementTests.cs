using System;
using System.IO;
using System.Reflection;
using System.Xml;
using SelsaRen.Complete.Helpers;
using Xunit;

namespace Complete.Tests
{
    // Auto-replace job (CPL-2): replacements added to the replacements file and read back as the integrator reads them.
    public class AutoReplacementTests
    {
        [Fact]
        public void AddedReplacementsAreStoredInTheReplacementsFile()
        {
            var field = typeof(FileHelper).GetField("s_replacementsFilePath", BindingFlags.Static | BindingFlags.NonPublic);
            object old = field.GetValue(null);
            string path = Path.Combine(Path.GetTempPath(), "Replacements-" + Guid.NewGuid().ToString("N") + ".xml");
            field.SetValue(null, path);
            try
            {
                Assert.True(SelsaRen.Complete.AutoReplacement.AutoReplacement.AddReplacement("ssf", "SELECT * FROM"));
                Assert.True(SelsaRen.Complete.AutoReplacement.AutoReplacement.AddReplacement("w1", "WHERE 1 = 1 AND <x>"));
                Assert.True(File.Exists(path));

                XmlDocument doc = SelsaRen.Complete.AutoReplacement.AutoReplacement.ReplacementDoc;
                XmlNodeList nodes = doc.SelectNodes("/SelsaRenEdit/WordReplacements/Replacement");
                Assert.Equal(2, nodes.Count);
                Assert.Equal("ssf", nodes[0].Attributes["Find"].Value);
                Assert.Equal("SELECT * FROM", nodes[0].InnerText);
                Assert.Equal("WHERE 1 = 1 AND <x>", nodes[1].InnerText);
            }
            finally
            {
                field.SetValue(null, old);
                File.Delete(path);
            }
        }

        [Fact]
        public void EditingAKeywordWithAnApostropheShowsItsReplacement()
        {
            var field = typeof(FileHelper).GetField("s_replacementsFilePath", BindingFlags.Static | BindingFlags.NonPublic);
            object old = field.GetValue(null);
            string path = Path.Combine(Path.GetTempPath(), "Replacements-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<SelsaRenEdit><WordReplacements><Replacement Find=\"o'n\"><![CDATA[ORDER BY]]></Replacement></WordReplacements></SelsaRenEdit>");
            field.SetValue(null, path);
            try
            {
                using (var edit = new SelsaRen.Complete.AutoReplacement.AssignAutoReplacements("o'n"))
                {
                    var text = (System.Windows.Forms.Control)edit.GetType().GetField("txtReplace", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(edit);
                    Assert.Equal("ORDER BY", text.Text);
                }
            }
            finally
            {
                field.SetValue(null, old);
                File.Delete(path);
            }
        }
    }
}
