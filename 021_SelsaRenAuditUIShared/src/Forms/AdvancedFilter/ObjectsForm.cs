/*
 * Lets the user pick database objects for an advanced-filter field and keeps the base form's
 * Values list in step with the checked objects. A server comes either from a click in the servers
 * tree or, when Server is preset, from the audited instance whose text matches it.
 * tlServers_ItemClick stores that server and lists its databases. A database click loads that
 * database's objects, pre-checking those whose names are already in Values, and each selection
 * change writes back into Values. A failed load logs the exception, empties the affected lists and
 * shows a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Audit.Shared;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.CheckList;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.Objects;
using SelsaRen.Audit.UI.Shared.Controls.ServersTree;
using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter
{
    public partial class ObjectsForm : AdvancedFilterFieldBaseForm
    {
        #region Fields

        /// <summary>
        /// Replaced on each database click; chlObjects_SettingsChanged reads its CheckList, so a
        /// database must have been clicked first.
        /// </summary>
        private ObjectsWrapper m_objectsWrapper;

        /// <summary>
        /// Set by tlServers_ItemClick; chlDatabases_ItemClick reads its ConfigurationInfo to fetch
        /// objects, so a server must be chosen first.
        /// </summary>
        private ServersTreeItemWrapper m_selectedServer;

        #endregion

        #region Constructor

        public ObjectsForm(List<object> values, string server = "", FieldType fieldType = FieldType.ObjectName)
            : base(values, server, fieldType)
        {
            InitializeComponent();

            chlDatabases.ItemsImage = Resources.Database_16;

            SetupServer();
        }

        #endregion

        #region Events

        public event Action<Exception, string> Exception;

        #endregion

        #region Event Handlers

        /// <summary>
        /// btnOk carries DialogResult.OK, so the dialog would close on its own; a pending custom
        /// entry is added instead and None keeps the dialog open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (chlObjects.IsCustomInFocus || !chlObjects.IsCustomEmpty)
            {
                chlObjects.Add();
                DialogResult = DialogResult.None;
            }
        }

        private void chlDatabases_ItemClick(CheckListItem item)
        {
            try
            {
                if (item == null) return;

                // Values is matched by ToString against object names. Entries not found in this
                // database are only left unchecked here and stay in Values; with Values "a","b"
                // and a database holding only "a", just "a" is checked.
                var objectList = AuditingFilterViewModel.GetDatabaseObjects(m_selectedServer.ConfigurationInfo, item.Text);

                var values = new List<SqlObjectName>();

                foreach (var value in Values)
                {
                    var obj = objectList.Where(a => a.Name == value.ToString()).FirstOrDefault();

                    if (obj != null)
                    {
                        values.Add(obj);
                    }
                }

                m_objectsWrapper = new ObjectsWrapper(ObjectsCondition.Include, objectList, values);

                // Setup data source
                chlObjects.SetDataSource(m_objectsWrapper);
            }
            catch (Exception ex)
            {
                // Log exception
                Logger.Exception(ex);

                // Set empty data source
                chlObjects.SetDataSource(new ObjectsWrapper());

                // Show warning
                MetroMessage.Warning(FindForm(), string.Format(GuiStrings.ErrorLoading, "objects"), MessageBoxButtons.OK);
            }
        }

        private void chlObjects_Exception(Exception ex, string message)
        {
            Exception?.Invoke(ex, message);
        }

        private void chlObjects_SettingsChanged()
        {
            // Setup items selection state
            m_objectsWrapper.CheckList.ForEach(i =>
            {
                // The Contains check stops a name that is already present from being added again.
                if (i.IsSelected && !Values.Contains(i.Name))
                {
                    Values.Add(i.Name);
                }
                else if (!i.IsSelected)
                {
                    Values.Remove(i.Name);
                }
            });
        }

        private void SetupServer()
        {
            if (string.IsNullOrWhiteSpace(Server))
            {
                // The designer already subscribes this handler; removing it first keeps a single
                // subscription, so one click loads the databases only once.
                tlServers.ItemClick -= tlServers_ItemClick;
                tlServers.ItemClick += tlServers_ItemClick;
                
                // With no preset server the wider size leaves room for the servers column; the
                // preset branch hides that column and narrows the form.
                Size = new System.Drawing.Size(1100, 560);
                lciServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            else
            {
                tlServers.ItemClick -= tlServers_ItemClick;

                Size = new System.Drawing.Size(792, 560);
                lciServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                // If no audited instance has this exact text, nothing is loaded and both lists
                // stay empty.
                var item = ServersTreeViewModel.Instance.AuditedInstances.Where(s => s.Text == Server).FirstOrDefault();

                if (item == null) return;

                tlServers_ItemClick(item);
            }
        }

        private void tlServers_ItemClick(ServersTreeItemWrapper item)
        {
            try
            {
                m_selectedServer = item;

                // Get filtered database names for selected server instance
                var databaseList = new CheckListWrapper(SelectionType.Include,
                    ServersTreeViewModel.GetInstanceData(item).Databases, new List<string>(), false);

                // Setup data source
                chlDatabases.SetDataSource(databaseList);
            }
            catch (Exception ex)
            {
                // Log exception
                Logger.Exception(ex);

                // Set empty data source
                chlDatabases.SetDataSource(new CheckListWrapper());
                // The objects list is emptied as well, so it no longer shows objects of a server
                // whose databases failed to load.
                chlObjects.SetDataSource(new ObjectsWrapper());

                // Show warning
                MetroMessage.Warning(FindForm(), string.Format(GuiStrings.ErrorLoading, "databases"), MessageBoxButtons.OK);
            }
        }

        #endregion
    }
}
