// Gen B's migration script editor (name, description, deployment order and the script of one object's migration
// script; save and close, open in a query window, save as). 200's editor is gen A's, over the SSMS document and gen
// A's mapping info.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.Presentation.MigrationScripts
{
    public class MigrationScripts : XtraUserControl
    {
        private readonly TextBox m_name = new TextBox { Width = 240 };
        private readonly TextBox m_description = new TextBox { Width = 240 };
        private readonly NumericUpDown m_order = new NumericUpDown { Minimum = 0, Maximum = byte.MaxValue, Width = 60 };
        private readonly TextBox m_script = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Height = 200 };

        public MigrationScripts(string name, string description, string script, byte deploymentOrder, string objectName,
            string schema, SqlObjClass type, Guid guid, string oldObjectName)
        {
            m_name.Text = name;
            m_description.Text = description;
            m_order.Value = deploymentOrder;
            m_script.Text = script;
            OldMigrationScriptName = name;
            ObjectName = objectName;
            Schema = schema;
            Type = type;
            Guid = guid;
            OldObjectName = oldObjectName;

            var fields = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            fields.Controls.Add(new Label { Text = "Name", AutoSize = true });
            fields.Controls.Add(m_name);
            fields.Controls.Add(new Label { Text = "Description", AutoSize = true });
            fields.Controls.Add(m_description);
            fields.Controls.Add(new Label { Text = "Order", AutoSize = true });
            fields.Controls.Add(m_order);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(Button("Save and close", () => OnCloseQueryWindow));
            buttons.Controls.Add(Button("Open in a query window", () => OnOpenNewQueryWindow));
            buttons.Controls.Add(Button("Save as...", () => OnSaveScriptAs));

            Height = 320;
            Controls.Add(m_script);
            Controls.Add(fields);
            Controls.Add(buttons);
        }

        public event EventHandler OnCloseQueryWindow;
        public event EventHandler OnOpenNewQueryWindow;
        public event EventHandler OnSaveScriptAs;

        public string MigrationScriptName => m_name.Text;

        /// <summary>
        /// The name the script had when the editor opened.
        /// </summary>
        public string OldMigrationScriptName { get; }

        public string MigrationScriptDescription => m_description.Text;

        public byte MigrationScriptDeploymentOrder => (byte)m_order.Value;

        public string MigrationScriptText => m_script.Text;

        public string ObjectName { get; }

        public string Schema { get; }

        public SqlObjClass Type { get; }

        public Guid Guid { get; }

        public string OldObjectName { get; }

        private SimpleButton Button(string text, Func<EventHandler> handler)
        {
            var button = new SimpleButton { Text = text, AutoSize = true };
            button.Click += (s, e) => handler()?.Invoke(this, EventArgs.Empty);
            return button;
        }
    }
}
