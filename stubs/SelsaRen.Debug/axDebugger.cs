// Stand-in for the debugger engine's debugging control: it shows the refusal and refuses to start a session.
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SelsaRen.Debug.Interfaces;

namespace SelsaRen.Debug.Controls
{
    public class axDebugger : UserControl
    {
        public axDebugger()
        {
            Controls.Add(new Label { Text = EngineMissing.Message, Dock = DockStyle.Fill });
        }

        public bool SilentFinish { get; set; }

        public Dictionary<string, string> Scripts { get; } = new Dictionary<string, string>();

        public List<DebugStep> DebuggingSteps { get; } = new List<DebugStep>();

        public List<DebugStep> DebuggingStepsDetail { get; } = new List<DebugStep>();

        public bool Initialize(DebugConnectionInfo connection, bool profileOnly, string schema, string procedure, DataTable parameters,
            string startupSqlCode, DebugObjectType debugType)
        {
            return false;
        }

        public void FinishDebug(bool force)
        {
        }
    }
}
