using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.UI.Interfaces;
using SelsaRen.UnitTest.UI.Mtms;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Picks where the framework is installed from (built in, a file, the web) and loads its script
    /// </summary>
    public class UpdateForm : Form
    {
        private readonly IFrameworkProvider[] m_providers;
        private readonly ComboBox m_cmbProvider = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly Panel m_pnlProvider = new Panel { Dock = DockStyle.Top, Height = 32 };
        private readonly Button m_btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom };

        public UpdateForm(IMappedObject databaseObject, UpdateMode mode, int defaultProviderIndex, IFrameworkProvider[] providers)
            : this(databaseObject, mode, defaultProviderIndex, providers, false)
        {
        }

        public UpdateForm(IMappedObject databaseObject, UpdateMode mode, int defaultProviderIndex, IFrameworkProvider[] providers, bool removeClasses)
        {
            m_providers = providers;

            m_cmbProvider.Items.AddRange(providers.Select(p => (object)p.Description).ToArray());
            m_cmbProvider.SelectedIndexChanged += ProviderOnSelectedIndexChanged;
            m_btnOk.Click += OkOnClick;
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };

            Controls.Add(btnCancel);
            Controls.Add(m_btnOk);
            if (removeClasses)
                Controls.Add(new Label { Text = "All test classes will be removed.", Dock = DockStyle.Top });
            Controls.Add(m_pnlProvider);
            Controls.Add(m_cmbProvider);
            Controls.Add(new Label { Text = "Install the framework from:", Dock = DockStyle.Top });
            AcceptButton = m_btnOk;
            CancelButton = btnCancel;
            Text = mode + " tSQLt framework in " + databaseObject.Database;
            ClientSize = new Size(420, 180);
            StartPosition = FormStartPosition.CenterParent;

            foreach (IFrameworkProvider provider in providers)
                provider.InternalBusyListener = busy => m_btnOk.Enabled = !busy;
            m_cmbProvider.SelectedIndex = defaultProviderIndex;
        }

        public IFrameworkProvider FrameworkProvider { get; private set; }

        private IFrameworkProvider Selected
        {
            get { return m_providers[m_cmbProvider.SelectedIndex]; }
        }

        private void ProviderOnSelectedIndexChanged(object sender, EventArgs e)
        {
            m_pnlProvider.Controls.Clear();
            var container = Selected as IControlsContainer;
            if (container != null)
            {
                container.Control.Dock = DockStyle.Fill;
                m_pnlProvider.Controls.Add(container.Control);
            }
            ExecResult init = Selected.Init();
            if (!init.Success)
                MetroMessagesUnitTest.Warning(this, init.Data, MessageBoxButtons.OK);
        }

        private void OkOnClick(object sender, EventArgs e)
        {
            ExecResult result = Selected.Verify();
            if (result.Success)
                result = Selected.LoadFrameworkSql();
            if (!result.Success)
            {
                MetroMessagesUnitTest.Warning(this, result.Data, MessageBoxButtons.OK);
                return;
            }
            FrameworkProvider = Selected;
            DialogResult = DialogResult.OK;
        }
    }
}
