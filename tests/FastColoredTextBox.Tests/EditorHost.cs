using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FastColoredTextBoxNS.Controls;

namespace FastColoredTextBox.Tests
{
    /// <summary>Shows the editor control on a form and opens files in it, pumping messages while the file is parsed.</summary>
    internal sealed class EditorHost : IDisposable
    {
        public EditorHost()
        {
            Form = new Form { Width = 800, Height = 600 };
            Editor = new TextEditor { Dock = DockStyle.Fill };
            Form.Controls.Add(Editor);
            Form.Show();
            Pump(100);
        }

        public Form Form { get; private set; }

        public TextEditor Editor { get; private set; }

        public void Open(string path)
        {
            var done = new ManualResetEvent(false);
            Editor.DiskEditor.FileInitializeCompleted += (s, e) => done.Set();
            Editor.OpenFile(path);
            Until(() => done.WaitOne(0), 60000);
            Until(() => Editor.DiskEditor.Windows.Contains(Editor.DiskEditor.ActiveWindow), 10000);
            Pump(300);
        }

        public static void Until(Func<bool> condition, int timeoutMs)
        {
            DateTime until = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Pump(int ms)
        {
            DateTime until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static string WriteLines(string name, int count, Func<int, string> line)
        {
            string path = Path.Combine(Path.GetTempPath(), "fctb_" + Guid.NewGuid().ToString("N") + "_" + name);
            var sb = new StringBuilder();
            for (int i = 1; i <= count; i++)
                sb.Append(line(i)).Append('\n');
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
            return path;
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            Pump(50);
        }
    }
}
