// The migration-script bar the add-in docks on top of a query window, used by 124 ManageMigrationScripts and MigrationScriptContent: it holds the script's name, description and deployment order for one object, and its save button asks the owner to keep the window's text.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControlUI.UI.Controls
{
    public class MigrationScripts : XtraUserControl
    {
        private readonly TextBox m_name;
        private readonly TextBox m_description;
        private readonly NumericUpDown m_order;

        public MigrationScripts(object activeDocument, IDatabaseMappingInfo databaseMappingInfo, string name, string description,
            byte deploymentOrder, string objectName, string schema, SqlObjClass type, Guid guid)
        {
            ActiveDocument = activeDocument;
            DatabaseMappingInfo = databaseMappingInfo;
            ObjectName = objectName;
            Schema = schema;
            Type = type;
            Guid = guid;

            m_name = new TextBox { Text = name, Dock = DockStyle.Left, Width = 200 };
            m_description = new TextBox { Text = description, Dock = DockStyle.Fill };
            m_order = new NumericUpDown { Minimum = 0, Maximum = byte.MaxValue, Value = deploymentOrder, Dock = DockStyle.Right, Width = 60 };
            var save = new Button { Text = "Save", Dock = DockStyle.Right };
            save.Click += (sender, e) => OnCloseQueryWindow?.Invoke(this, EventArgs.Empty);

            Height = 28;
            Controls.Add(m_description);
            Controls.Add(m_name);
            Controls.Add(m_order);
            Controls.Add(save);
        }

        public event EventHandler OnCloseQueryWindow;

        public object ActiveDocument { get; }

        public IDatabaseMappingInfo DatabaseMappingInfo { get; }

        public string MigrationScriptName
        {
            get { return m_name.Text; }
            set { m_name.Text = value; }
        }

        public string MigrationScriptDescription
        {
            get { return m_description.Text; }
            set { m_description.Text = value; }
        }

        public byte MigrationScriptDeploymentOrder
        {
            get { return (byte)m_order.Value; }
            set { m_order.Value = value; }
        }

        public string ObjectName { get; }

        public string Schema { get; }

        public SqlObjClass Type { get; }

        public Guid Guid { get; }
    }
}
