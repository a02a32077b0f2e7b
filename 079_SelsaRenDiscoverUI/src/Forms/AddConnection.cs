using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Discover.UI.Classes;

namespace SelsaRen.Discover.UI.Forms
{
    /// <summary>
    /// Lists the instances a scan found; the checked ones are added to the server list, asking for credentials when
    /// AskForCredential is set.
    /// </summary>
    public class AddConnection : XtraForm
    {
        private readonly List<ServerInstance> m_found;
        private readonly CheckedListBox m_list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly CheckBox m_askForCredential = new CheckBox { Text = "Ask for credentials", Dock = DockStyle.Bottom };

        public AddConnection(List<ServerInstance> found)
        {
            m_found = found;
            Text = "Add servers";
            Width = 500;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "Add", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(m_list);
            Controls.Add(m_askForCredential);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public bool AskForCredential => m_askForCredential.Checked;

        public List<ServerInstance> InstanceToAdd => m_list.CheckedItems.Cast<Item>().Select(i => i.Instance).ToList();

        public void InitGrid()
        {
            m_list.Items.Clear();
            foreach (ServerInstance instance in m_found)
                m_list.Items.Add(new Item(instance), true);
        }

        private class Item
        {
            public Item(ServerInstance instance)
            {
                Instance = instance;
            }

            public ServerInstance Instance { get; }

            public override string ToString()
            {
                return Instance.ServerName + "  (" + Instance.Type + " " + Instance.Version + ")";
            }
        }
    }
}
