using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using HtmlAgilityPack;
using SelsaRen.Common.HtmlToMarkdownConverter;
using SelsaRen.Common.HtmlToMarkdownConverter.Elements;
using Xunit;

namespace SmallParts.Tests
{
    public class HtmlToMarkdownConverterTests
    {
        private static readonly string NL = Environment.NewLine;

        [Fact]
        public void Convert_TurnsDocumentationFolderIntoMarkdown()
        {
            string directory = ProgramRunner.NewTempDirectory();
            string tables = Directory.CreateDirectory(Path.Combine(directory, "tables")).FullName;
            File.WriteAllText(Path.Combine(directory, "apexdoc.htm"),
                "<html><body><div id=\"pagebody\"><ul><li><a href=\"index.htm\">Server</a></li>" +
                "<ul><li><a href=\"tables\\Orders.htm\">Orders</a></li></ul></ul></div></body></html>");
            File.WriteAllText(Path.Combine(directory, "index.htm"), "<html><body><p>start</p></body></html>");
            File.WriteAllText(Path.Combine(tables, "Orders.htm"),
                "<html><body>" +
                "<div id=\"pagetop\"><p class=\"apexdoc-header\">Orders [dbo]</p></div>" +
                "<div id=\"apexdoc-section-header\"><h2><span>Columns</span></h2></div>" +
                "<div class=\"section\"><p>Holds&nbsp;orders, see http://example</p>" +
                "<table class=\"property-table\"><tr><td>Name</td><td>Type</td></tr><tr><td>Id</td><td></td></tr></table></div>" +
                "</body></html>");
            File.WriteAllBytes(Path.Combine(tables, "logo.png"), new byte[] { 1 });
            File.WriteAllText(Path.Combine(directory, "readme.txt"), "x");

            Assert.True(MarkdownConverter.Convert(directory));

            string orders = Path.Combine(tables, "Orders.md");
            WaitFor(orders);
            Assert.Equal(
                "## Table of contents" + NL + "**Table of contents**" + NL + NL + "---" + NL +
                "* [Server](index.md)  \n" +
                "\t* [Orders](tables/Orders.md)  \n",
                File.ReadAllText(Path.Combine(directory, "index.md")));
            Assert.Equal(
                "## Orders \\[dbo\\]" + NL +
                "[Table of contents](../index.md) > [Server](../index.md) > **Orders**" + NL + NL +
                "---" + NL + "### Columns" + NL +
                "Holds orders, see http&#58;//example" + NL + NL +
                "|Name|Type|" + NL + "|-|-|" + NL + "|Id|&#xfeff;|" + NL + NL,
                File.ReadAllText(orders));
            Assert.Empty(Directory.GetFiles(directory, "*.htm", SearchOption.AllDirectories));
            Assert.False(File.Exists(Path.Combine(directory, "readme.txt")));
            Assert.True(File.Exists(Path.Combine(tables, "logo.png")));
        }

        [Fact]
        public void Convert_WithoutNavigationPage_Fails()
        {
            string directory = ProgramRunner.NewTempDirectory();
            File.WriteAllText(Path.Combine(directory, "index.htm"), "<html><body><p>start</p></body></html>");

            Assert.False(MarkdownConverter.Convert(directory));
            Assert.False(File.Exists(Path.Combine(directory, "index.md")));
        }

        [Fact]
        public void SectionBody_ConvertsDdlAndNestedLinks()
        {
            var document = new HtmlDocument();
            document.LoadHtml(
                "<div class=\"section\">" +
                "<table class=\"ddl\"><tr><td><pre><span>CREATE TABLE t</span><span> (id int)</span></pre></td></tr></table>" +
                "<div class=\"inner-colapsible-section\"><p>See <a href=\"tables\\My Table.htm\">My Table</a></p></div>" +
                "</div>");

            string markdown = new SectionBody(document.DocumentNode.SelectSingleNode("//div[@class='section']").ChildNodes).ToString();

            Assert.Equal(
                "~~~SQL\nCREATE TABLE t (id int)  \n~~~\n" + NL +
                "&nbsp;&nbsp;&nbsp;&nbsp;See [My Table](tables/My%20Table.md)" + NL + NL,
                markdown);
        }

        [Fact]
        public void Table_KeepsTheRowAfterBareCells()
        {
            var document = new HtmlDocument();
            document.LoadHtml("<table><td>a</td><td>b</td><tr><td>c</td><td>d</td></tr></table>");

            string markdown = new Table(document.DocumentNode.SelectSingleNode("//table").ChildNodes).ToString();

            Assert.Equal("|a|b|" + NL + "|c|d|" + NL + "|-|-|" + NL + NL, markdown);
        }

        private static void WaitFor(string path)
        {
            var watch = Stopwatch.StartNew();
            while (!File.Exists(path) && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
            }
            Thread.Sleep(200);
        }
    }
}
