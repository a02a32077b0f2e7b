using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Activation;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.AddIns
{
    /// <summary>
    /// Lists the add-ins that the add-in manager knows, and registers or removes them through it.
    /// </summary>
    public class AddInManagerControl : UserControl
    {
        private readonly ListView m_list;
        private readonly Button m_btnAdd;
        private readonly Button m_btnRemove;
        private IAddInManager m_addInManager;
        private ActivationManager m_activationManager;

        public AddInManagerControl()
        {
            m_list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            m_list.Columns.Add("Add-in", 160);
            m_list.Columns.Add("Version", 70);
            m_list.Columns.Add("Description", 200);
            m_list.SelectedIndexChanged += (s, e) => UpdateButtons();

            m_btnAdd = new Button { Text = "Add...", Width = 75 };
            m_btnAdd.Click += OnAdd;
            m_btnRemove = new Button { Text = "Remove", Width = 75 };
            m_btnRemove.Click += OnRemove;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            buttons.Controls.Add(m_btnAdd);
            buttons.Controls.Add(m_btnRemove);

            Controls.Add(m_list);
            Controls.Add(buttons);
            UpdateButtons();
        }

        public IAddInManager AddIn
        {
            get { return m_addInManager; }
            set
            {
                m_addInManager = value;
                FillList();
            }
        }

        public Icon Icon { get; set; }

        public Image LogoImage { get; set; }

        public void SetActivationManager(ActivationManager manager)
        {
            m_activationManager = manager;
        }

        private void FillList()
        {
            m_list.Items.Clear();
            if (m_addInManager != null)
            {
                foreach (IAddIn addIn in m_addInManager.AvailableAddIns)
                {
                    var item = new ListViewItem(new[] { addIn.Name, Convert.ToString(addIn.Version), addIn.Description }) { Tag = addIn };
                    m_list.Items.Add(item);
                }
            }
            UpdateButtons();
        }

        private IAddIn SelectedAddIn
        {
            get { return m_list.SelectedItems.Count == 0 ? null : (IAddIn)m_list.SelectedItems[0].Tag; }
        }

        private void UpdateButtons()
        {
            m_btnAdd.Enabled = m_addInManager != null;
            m_btnRemove.Enabled = m_addInManager != null && SelectedAddIn != null && SelectedAddIn.IsRemovable;
        }

        private void OnAdd(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = m_addInManager.DefaultDirectory;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                bool restartRequired;
                string error;
                m_addInManager.RegisterAddIn(dialog.FileName, out restartRequired, out error);
                ShowOutcome(restartRequired, error);
            }
        }

        private void OnRemove(object sender, EventArgs e)
        {
            IAddIn addIn = SelectedAddIn;
            if (addIn == null)
            {
                return;
            }
            bool restartRequired;
            string error;
            m_addInManager.RemoveAddIn(addIn, out restartRequired, out error);
            ShowOutcome(restartRequired, error);
        }

        private void ShowOutcome(bool restartRequired, string error)
        {
            if (!string.IsNullOrEmpty(error))
            {
                MetroMessage.Warning(this, error);
            }
            else if (restartRequired)
            {
                MetroMessage.Info(this, "The change takes effect when the application is restarted.");
            }
            FillList();
        }
    }
}
