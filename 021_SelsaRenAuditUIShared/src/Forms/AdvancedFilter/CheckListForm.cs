/*
 * Lets the user pick the values of one advanced filter field from a check list, keeping the picks
 * in the base form's Values list. The constructor calls SetupServer, which picks the layout. Items
 * come from a custom list, from the audited server names, or from one server's applications,
 * databases or logins, loaded when a server is clicked in the tree or loaded at once when a server
 * name was passed in. The Shown handler sets the icon and title and binds the custom or
 * server-name list. Ticking items updates Values as it happens. OK then drops any value that is
 * not in the current list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.CheckList;


namespace SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter
{
    public partial class CheckListForm : AdvancedFilterFieldBaseForm
    {
        #region Fields

        /// <summary>
        /// When not null, items come from the caller: the server tree is hidden and
        /// tlServers_ItemClick returns without loading.
        /// </summary>
        private IEnumerable<string> m_customDataSource = null;
        /// <summary>
        /// The wrapper currently bound to chlMain; it stays null until one of the loading paths
        /// assigns it, and both the OK and SettingsChanged handlers read it.
        /// </summary>
        private CheckListWrapper m_dataSource;

        #endregion

        #region Constructor

        /// <summary>
        /// Empty values, no server and the ServerName field type, so SetupServer takes the path
        /// with the tree hidden.
        /// </summary>
        public CheckListForm()
            : this(new List<object> {}, "", FieldType.ServerName)
        {
            
        }

        public CheckListForm(List<object> values, string server = "", FieldType fieldType = FieldType.ApplicationName, IEnumerable<string> customDataSource = null)
            : base(values, server, fieldType)
        {
            InitializeComponent();
            // Must be set before SetupServer, since SetupServer and tlServers_ItemClick both test
            // it, and SetupServer may load items from inside this constructor.
            m_customDataSource = customDataSource;
            SetupServer();
        }
        #endregion

        #region Events

        public event Action<Exception, string> Exception;

        #endregion

        #region Private

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A pending custom entry (focused, or with text typed) is added instead of closing;
            // setting None overrides the designer's OK result so the dialog stays open.
            if (chlMain.IsCustomInFocus || !chlMain.IsCustomEmpty)
            {
                chlMain.Add();
                this.DialogResult = DialogResult.None;
            }
            else if (m_dataSource != null)
            {
                // Values are collected first and removed afterwards, because removing inside the
                // foreach would break the enumeration. Example: Values {"A","X"} with list texts
                // {"A","B"} removes "X".
                var removeItems = new List<object>();
                foreach (var item in Values)
                {
                    if (!m_dataSource.CheckList.Select(s=>s.Text).Contains(item.ToString()))
                        removeItems.Add(item);
                }
                removeItems.ForEach(o => Values.Remove(o));
            }
        }


        private void CheckListForm_Shown(object sender, EventArgs e)
        {
            switch (FieldType)
            {
                case FieldType.ApplicationName:
                    chlMain.ItemsImage = Properties.Resources.Window_16;
                    this.Text = Properties.GuiStrings.Applications;
                    break;
                case FieldType.DatabaseName:
                    chlMain.ItemsImage = Properties.Resources.Database_16;
                    chlMain.IsDatabasesInList = true;
                    this.Text = Properties.GuiStrings.Databases;
                    break;
                // These field types keep the designer's title "Applications" and no item image.
                case FieldType.DatabaseOperation:
                    break;
                case FieldType.EventSource:
                    break;
                case FieldType.EventTypeId:
                    break;
                case FieldType.LoginName:
                    chlMain.ItemsImage = Properties.Resources.Login_16;
                    this.Text = Properties.GuiStrings.Logins;
                    break;
                case FieldType.ObjectName:
                    chlMain.ItemsImage = Properties.Resources.Objects_16;
                    this.Text = Properties.GuiStrings.Objects;
                    break;
                case FieldType.ObjectType:
                    break;
                case FieldType.SchemaName:
                    chlMain.ItemsImage = Properties.Resources.AuditEventSchemaName_16;
                    this.Text = Properties.GuiStrings.Schemas;
                    break;
                case FieldType.ServerName:
                    chlMain.ItemsImage = Properties.Resources.Server_16;
                    this.Text = Properties.GuiStrings.Servers;
                    break;
            }

            if (m_customDataSource != null)
            {
                // Current Values are passed as the preselected items.
                m_dataSource = new CheckListWrapper(SelectionType.Include, m_customDataSource.ToList(), Values.Select(i => i.ToString()).ToList(), true);
                chlMain.SetDataSource(m_dataSource);
            }

            // Runs after the custom branch, so for ServerName it replaces any custom list. Central
            // instances and non-server items are left out.
            if (FieldType == FieldType.ServerName)
            {
                m_dataSource = new CheckListWrapper(SelectionType.Include,
                    ServersTreeViewModel.Instance.AuditedInstances.Where(s => !s.IsCentral && s.Type == ServerItemType.Server).Select(n => n.Text).ToList(),
                    Values.Select(i => i.ToString()).ToList(), true);
                chlMain.SetDataSource(m_dataSource);
            }
        }


        private void chlMain_Exception(Exception ex, string message)
        {
            Exception?.Invoke(ex, message);
        }

        private void chlMain_SettingsChanged()
        {
            // Mirrors each item's tick into Values: ticked texts are added once, unticked ones
            // removed, compared as strings against the object entries.
            m_dataSource.CheckList.ForEach(i =>
            {
                if (i.IsSelected)
                {
                    if (!Values.Contains(i.Text))
                        Values.Add(i.Text);
                }
                else if (!i.IsSelected)
                    Values.Remove(i.Text);
            });
        }

        private void SetupServer()
        {
            // Custom lists and server names need no server choice, so the form shrinks to the
            // single 336-wide pane and adding entries is hidden.
            if (m_customDataSource != null || FieldType == FieldType.ServerName)
            {
                tlServers.ItemClick -= tlServers_ItemClick;
                this.MinimumSize = new System.Drawing.Size(336, 560);
                this.Size = new System.Drawing.Size(336, 560);
                lciServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                chlMain.ShowAdd = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                return;
            }

            if (string.IsNullOrWhiteSpace(Server))
            {
                // Unsubscribing first keeps the handler from being attached twice if this runs
                // again.
                tlServers.ItemClick -= tlServers_ItemClick;
                tlServers.ItemClick += tlServers_ItemClick;
                // The wider 644 size makes room for the server tree beside the list.
                this.MinimumSize = new System.Drawing.Size(644, 560);
                this.Size = new System.Drawing.Size(644, 560);
                lciServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            else
            {
                tlServers.ItemClick -= tlServers_ItemClick;
                this.MinimumSize = new System.Drawing.Size(336, 560);
                this.Size = new System.Drawing.Size(336, 560);
                lciServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                // A server name that matches no audited instance leaves the list unloaded.
                var cs = ServersTreeViewModel.Instance.AuditedInstances.Where(s => s.Text == Server).FirstOrDefault();

                if (cs != null)
                    tlServers_ItemClick(cs);
            }
        }


        private void tlServers_ItemClick(Classes.ViewModel.ServersTreeItemWrapper item)
        {
            try
            {
                if (m_customDataSource != null)
                    return;
                switch (FieldType)
                {
                    case FieldType.ApplicationName:
                        m_dataSource = new CheckListWrapper(SelectionType.Include,
                            ServersTreeViewModel.GetInstanceData(item).Applications,
                            Values.Select(i => i.ToString()).ToList(), true);
                        break;
                    case FieldType.DatabaseName:
                        // Unlike applications and logins, databases pass false as the last wrapper
                        // argument.
                        m_dataSource = new CheckListWrapper(SelectionType.Include,
                            ServersTreeViewModel.GetInstanceData(item).Databases,
                            Values.Select(i => i.ToString()).ToList(), false);
                        break;
                    case FieldType.LoginName:
                        m_dataSource = new CheckListWrapper(SelectionType.Include,
                            ServersTreeViewModel.GetInstanceData(item).Logins,
                            Values.Select(i=>i.ToString()).ToList(), true);
                        break;
                }

                // Field types without a case keep the previous wrapper, which may still be null,
                // and it is bound again.
                chlMain.SetDataSource(m_dataSource);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                // On a load failure the list is emptied and a warning shows, with the kind of item
                // placed into the ErrorLoading format; for other field types that word is an empty
                // string.
                chlMain.SetDataSource(new CheckListWrapper());
                var type = "";
                switch (FieldType)
                {
                    case FieldType.ApplicationName:
                        type = "applications";
                        break;
                    case FieldType.DatabaseName:
                        type = "databases";
                        break;
                    case FieldType.LoginName:
                        type = "logins";
                        break;
                }

                SelsaRen.Common.UI.Forms.MetroMessage.Warning(FindForm(),
                    string.Format(Properties.GuiStrings.ErrorLoading, type), MessageBoxButtons.OK);
            }
        }
        #endregion
    }
}
