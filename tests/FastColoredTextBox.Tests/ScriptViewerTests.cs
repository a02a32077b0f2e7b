using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastColoredTextBoxNS.Controls;
using SelsaRen.Common.Editor;
using Xunit;

namespace FastColoredTextBox.Tests
{
    public class ScriptViewerTests
    {
        private const string Script = "CREATE TABLE dbo.Customers (id int)\nGO\nSELECT name\nFROM dbo.customers\nWHERE id = 1\n";

        /// <summary>Runs each step from a timer on the UI thread once its condition holds; closes every form on timeout.</summary>
        private static void Drive(params Func<bool>[] steps)
        {
            var timer = new Timer { Interval = 50 };
            int step = 0;
            DateTime until = DateTime.Now.AddSeconds(30);
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                if (step < steps.Length && steps[step]())
                    step++;
                if (step < steps.Length && DateTime.Now < until)
                {
                    timer.Start();
                    return;
                }
                timer.Dispose();
                foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                    open.Close();
            };
            timer.Start();
        }

        private static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T typed && match(typed))
                    return typed;
                T found = Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }

        [Fact]
        public void ScriptViewerShowsScriptAndFindFormFindsTextInIt()
        {
            string path = Path.Combine(Path.GetTempPath(), "fctb_" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, Script);
            var seen = new List<string>();
            try
            {
                ScriptShower viewer = null;
                TextEditor editor = null;
                Button findNext = null;
                Drive(
                    () => (viewer = OpenForm<ScriptShower>()) != null,
                    () =>
                    {
                        editor = Find<TextEditor>(viewer, c => true);
                        var ribbon = Find<Janus.Windows.Ribbon.Ribbon>(viewer, c => true);
                        return ribbon.Enabled && editor.DiskEditor.Windows.Contains(editor.DiskEditor.ActiveWindow) && editor.Document.LinesCount > 1;
                    },
                    () =>
                    {
                        seen.Add(editor.Document.Text);
                        seen.Add(Find<Label>(viewer, l => l.Name == "lblTotal").Text);
                        // Find on the ribbon opens the find form (modally; the next steps run inside it)
                        var ribbon = Find<Janus.Windows.Ribbon.Ribbon>(viewer, c => true);
                        ToolStripItem btnFind = ribbon.Items.Cast<ToolStripItem>().Single(i => i.Name == "btnFind");
                        viewer.BeginInvoke(new Action(btnFind.PerformClick));
                        return true;
                    },
                    () =>
                    {
                        var find = OpenForm<FindForm>();
                        if (find == null)
                            return false;
                        find.FindText = "customers";
                        findNext = Find<Button>(find, b => b.Name == "btnFindNext");
                        findNext.PerformClick();
                        return true;
                    },
                    () => !editor.Document.Selection.IsEmpty && findNext.Enabled,
                    () =>
                    {
                        seen.Add(editor.Document.Selection.Start.iLine + ":" + editor.Document.Selection.Text);
                        findNext.PerformClick();
                        return true;
                    },
                    () => editor.Document.Selection.Start.iLine == 3 && findNext.Enabled,
                    () =>
                    {
                        seen.Add(editor.Document.Selection.Start.iLine + ":" + editor.Document.Selection.Text);
                        return true;
                    });

                ScriptShower.ShowFile(path);
            }
            finally
            {
                File.Delete(path);
            }

            Assert.Equal(new[] { Script, "Lines: 6", "0:Customers", "3:customers" }, seen);
        }
    }
}
