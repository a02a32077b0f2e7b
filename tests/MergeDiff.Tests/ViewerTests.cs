using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.UI;
using ScintillaNET;
using Xunit;

namespace MergeDiff.Tests
{
    [Collection("Viewer")]
    public class ViewerTests
    {
        private static readonly string NL = Environment.NewLine;

        // Shows the session in a form and pumps messages until the compared lines are in both viewers.
        internal static void ShowAndWait(Control control, Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        private static bool HasMarker(Scintilla scintilla, int line, int marker)
        {
            return (scintilla.Lines[line].MarkerGet() & (1u << marker)) != 0;
        }

        [Fact]
        public void CompareStrings_MarksChangedAddedAndPaddingLinesInTheViewers()
        {
            using (var form = new Form { Width = 900, Height = 600 })
            {
                var session = new MergedSessionUI { Dock = DockStyle.Fill };
                form.Controls.Add(session);
                form.Show();

                session.CompareStrings(
                    string.Join(NL, "select a", "from t", "where x = 1"),
                    string.Join(NL, "select a", "from t", "where x = 2", "order by a"));
                ShowAndWait(form, () => session.TextDifferenceUI.RightTextViewer.InputLines.Count >= 4);

                Scintilla left = session.TextDifferenceUI.LeftScintilla;
                Scintilla right = session.TextDifferenceUI.RightScintilla;

                // the text of each side, with a padding line on the left for the added line
                Assert.Equal("where x = 1", left.Lines[2].Text.TrimEnd('\r', '\n'));
                Assert.Equal("order by a", right.Lines[3].Text.TrimEnd('\r', '\n'));
                Assert.Equal(string.Empty, left.Lines[3].Text.TrimEnd('\r', '\n'));

                // equal lines carry no marker
                Assert.Equal(0u, left.Lines[0].MarkerGet());
                Assert.Equal(0u, right.Lines[1].MarkerGet());
                // the changed line is marked on both sides
                Assert.True(HasMarker(left, 2, TextViewerUI.MARKER_UPDATE));
                Assert.True(HasMarker(right, 2, TextViewerUI.MARKER_UPDATE));
                // the added line, and the padding that stands for it on the left
                Assert.True(HasMarker(right, 3, TextViewerUI.MARKER_INSERT));
                Assert.True(HasMarker(left, 3, TextViewerUI.MARKER_NULL_LINE));

                // the session's counts
                Assert.Equal(1, session.Modified);
                Assert.Equal(1, session.Additional);
                Assert.False(session.NoDifferences);
            }
        }

        [Fact]
        public void ALineThatOnlyGainedTextOnTheRightIsMarkedOnBothSidesOnScreenAndInHtml()
        {
            using (var form = new Form { Width = 900, Height = 600 })
            {
                var session = new MergedSessionUI { Dock = DockStyle.Fill };
                form.Controls.Add(session);
                form.Show();

                session.CompareStrings(string.Join(NL, "select a", "from t"), string.Join(NL, "select a, b", "from t"));
                ShowAndWait(form, () => session.TextDifferenceUI.RightTextViewer.InputLines.Count >= 2);

                Assert.True(HasMarker(session.TextDifferenceUI.RightScintilla, 0, TextViewerUI.MARKER_UPDATE));
                Assert.True(HasMarker(session.TextDifferenceUI.LeftScintilla, 0, TextViewerUI.MARKER_UPDATE));
                Assert.Equal(0u, session.TextDifferenceUI.LeftScintilla.Lines[1].MarkerGet());

                string body = session.ExportHtml().Body;
                int right = body.IndexOf("<div id=\"right\"", StringComparison.Ordinal);
                Assert.Contains("<div class=\"diffline\">", body.Substring(0, right));
                Assert.Contains("<div class=\"diffline\">", body.Substring(right));
                Assert.DoesNotContain("</br>", body);
            }
        }

        [Fact]
        public void CompareFiles_ShowsBothFilesAndExportsTheirDifferencesToHtml()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mergeview-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string leftFile = Path.Combine(dir, "left.sql");
                string rightFile = Path.Combine(dir, "right.sql");
                File.WriteAllText(leftFile, string.Join(NL, "create table t (a int)", "go", "drop table u"));
                File.WriteAllText(rightFile, string.Join(NL, "create table t (a bigint)", "go"));

                using (var form = new Form { Width = 900, Height = 600 })
                {
                    var session = new MergedSessionUI { Dock = DockStyle.Fill };
                    form.Controls.Add(session);
                    form.Show();

                    session.CompareFiles(leftFile, rightFile);
                    ShowAndWait(form, () => session.TextDifferenceUI.LeftTextViewer.InputLines.Count >= 3);

                    Scintilla left = session.TextDifferenceUI.LeftScintilla;
                    Scintilla right = session.TextDifferenceUI.RightScintilla;
                    // "big" is added to the first line on the right
                    Assert.True(HasMarker(right, 0, TextViewerUI.MARKER_UPDATE));
                    Assert.Equal(0u, left.Lines[1].MarkerGet());
                    Assert.True(HasMarker(left, 2, TextViewerUI.MARKER_DELETE));
                    Assert.True(HasMarker(right, 2, TextViewerUI.MARKER_NULL_LINE));
                    Assert.Equal(1, session.Missing);

                    var html = session.ExportHtml();
                    // each side's lines in their boxes: the changed line as a difference, the missing one as padding
                    Assert.Contains("<div id=\"left\"", html.Body);
                    Assert.Contains("<div class=\"diffline\">", html.Body);
                    Assert.Contains("<div class=\"null_line\">", html.Body);
                    string text = System.Text.RegularExpressions.Regex.Replace(html.Body, "<[^>]+>", string.Empty).Replace("&nbsp;", " ");
                    Assert.Contains("drop table u", text);
                    Assert.Contains("create table t (a bigint)", text);
                    // keywords are written in their own style
                    Assert.Contains("<span class=\"s1\">create</span>", html.Body);
                    Assert.Contains(".diffline", html.Style);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TakeAllLeftDifferences_MergedTextTakesTheLeftLines()
        {
            using (var form = new Form { Width = 900, Height = 600 })
            {
                var session = new MergedSessionUI { Dock = DockStyle.Fill };
                form.Controls.Add(session);
                form.Show();

                session.CompareStrings(
                    string.Join(NL, "select a", "from t", "where x = 1"),
                    string.Join(NL, "select a", "from t", "where x = 2", "order by a"));
                ShowAndWait(form, () => session.TextDifferenceUI.RightTextViewer.InputLines.Count >= 4);

                // showing the merge panel merges the two sides: by default the merged text is the right side
                SelsaRen.Common.MergeDiff.Configuration.Configuration.INSTANCE.IsMergePanelVisible = true;
                try
                {
                    Assert.Equal(string.Join(NL, "select a", "from t", "where x = 2", "order by a") + NL, session.GetMergeScript());

                    session.TakeAllLeftDifferences();
                    Application.DoEvents();

                    Assert.Equal(string.Join(NL, "select a", "from t", "where x = 1") + NL, session.GetMergeScript());
                }
                finally
                {
                    SelsaRen.Common.MergeDiff.Configuration.Configuration.INSTANCE.IsMergePanelVisible = false;
                }
            }
        }
    }
}
