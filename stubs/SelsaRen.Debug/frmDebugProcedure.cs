// Stand-in for the debugger engine's procedure dialog (object, parameters and startup code): it tells the refusal and closes cancelled.
using System;
using System.Data;
using System.Windows.Forms;
using SelsaRen.Debug.Controls;
using SelsaRen.Debug.Interfaces;

namespace SelsaRen.Debug.Forms
{
    public class frmDebugProcedure : Form
    {
        public frmDebugProcedure(DebugConnectionInfo connection, bool profileOnly, DebugObjectType debugType)
            : this(connection, profileOnly, null, null, debugType)
        {
        }

        public frmDebugProcedure(DebugConnectionInfo connection, bool profileOnly, string schema, string procedure, DebugObjectType debugType)
        {
            Schema = schema;
            Procedure = procedure;
            DebugControl = new axDebugger();
            Parameters = new DataTable();
            Text = "SelsaRen Debug";
        }

        public string Schema { get; private set; }
        public string Procedure { get; private set; }
        public DataTable Parameters { get; private set; }
        public string StartupCode { get; private set; }
        public bool ShowLazy { get; set; }
        public bool ShowProfiler { get; set; }
        public bool ShowOnlyInitialObject { get; set; }
        public axDebugger DebugControl { get; private set; }

        public void SetUIDebug()
        {
        }

        public void SetUIProfile()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            MessageBox.Show(this, EngineMissing.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.Cancel;
        }
    }
}
