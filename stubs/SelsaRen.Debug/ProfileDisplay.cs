// Stand-in for the debugger engine's profiler display: it shows the refusal and the steps it is given (none, as no session runs).
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Debug.Controls
{
    public class ProfileDisplay : UserControl
    {
        private readonly ListBox m_steps = new ListBox { Dock = DockStyle.Fill };

        public ProfileDisplay(Form owner)
        {
            Controls.Add(m_steps);
            Controls.Add(new Label { Text = EngineMissing.Message, Dock = DockStyle.Top });
        }

        public void InitDisplay(string server, string database, string objectName, Dictionary<string, string> scripts, List<DebugStep> steps)
        {
            m_steps.Items.Clear();
            foreach (DebugStep step in steps)
                m_steps.Items.Add(string.Format("{0} {1}: {2}", step.ObjectName, step.Line, step.Statement));
        }
    }
}
