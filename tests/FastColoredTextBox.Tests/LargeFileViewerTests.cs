using System.IO;
using System.Linq;
using Xunit;

namespace FastColoredTextBox.Tests
{
    public class LargeFileViewerTests
    {
        private static string LineText(int i)
        {
            return "line " + i.ToString("000000") + " select * from dbo.Customers where id = " + i;
        }

        [Fact]
        public void LargeFileIsPagedThroughWindows()
        {
            string path = EditorHost.WriteLines("big.sql", 60000, LineText);
            try
            {
                using (var host = new EditorHost())
                {
                    host.Open(path);
                    var disk = host.Editor.DiskEditor;

                    Assert.True(disk.Windows.Count >= 3, "windows: " + disk.Windows.Count);
                    Assert.Equal(60001, disk.TotalLinesCount);
                    // the windows follow each other without gaps
                    for (int w = 1; w < disk.Windows.Count; w++)
                        Assert.Equal(disk.Windows[w - 1].LineNumberStartValue + disk.Windows[w - 1].LinesCount, disk.Windows[w].LineNumberStartValue);

                    host.Editor.GoToLine(50000);
                    EditorHost.Pump(100);
                    var active = disk.ActiveWindow;
                    Assert.NotSame(disk.Windows[0], active);
                    Assert.InRange(50000, active.LineNumberStartValue, active.LineNumberStartValue + active.LinesCount);
                    Assert.Equal(LineText(50000), host.Editor.Document[(int)(50000 - active.LineNumberStartValue)].Text);

                    // a line of a window not shown is read from the file
                    Assert.Equal(LineText(6), disk.GetLine(5).Text);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void EditInLaterWindowIsSavedWithTheWholeFile()
        {
            string path = EditorHost.WriteLines("edit.sql", 40000, LineText);
            string saved = path + ".out.sql";
            try
            {
                using (var host = new EditorHost())
                {
                    host.Open(path);
                    var disk = host.Editor.DiskEditor;
                    Assert.True(disk.Windows.Count >= 2);

                    host.Editor.GoToLineWithCarret(35001);
                    EditorHost.Pump(100);
                    host.Editor.Document.InsertText("-- edited\n");
                    Assert.True(host.Editor.Modified);

                    host.Editor.SaveFile(saved, false);
                }

                string[] lines = File.ReadAllLines(saved);
                Assert.Equal(40001, lines.Length);
                Assert.Equal(LineText(35000), lines[34999]);
                Assert.Equal("-- edited", lines[35000]);
                Assert.Equal(LineText(35001), lines[35001]);
                Assert.Equal(LineText(1), lines[0]);
                Assert.Equal(LineText(40000), lines[40000]);
            }
            finally
            {
                File.Delete(path);
                File.Delete(saved);
            }
        }
    }
}
