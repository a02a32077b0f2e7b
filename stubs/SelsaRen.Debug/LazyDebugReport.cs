// Stand-in for the debugger engine's "lazy debug" report: it shows the refusal and the steps it is given (none, as no session runs).
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Debug.Controls
{
    public class LazyDebugReport : UserControl
    {
        private readonly ListBox m_steps = new ListBox { Dock = DockStyle.Fill };

        public LazyDebugReport()
        {
            Controls.Add(m_steps);
            Controls.Add(new Label { Text = EngineMissing.Message, Dock = DockStyle.Top });
        }

        public void InitReport(string server, string database, string schema, string procedure, bool allObjects, List<DebugStep> steps)
        {
            m_steps.Items.Clear();
            foreach (DebugStep step in steps)
                m_steps.Items.Add(string.Format("{0} {1}: {2}", step.ObjectName, step.Line, step.Statement));
        }
    }
}
