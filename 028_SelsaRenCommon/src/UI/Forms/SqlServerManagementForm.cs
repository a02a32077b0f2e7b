/*
 * Lists SQL Server instances in two lists and reports the one the user picks. Local instances come
 * synchronously from SqlCommon.GetLocalSQLServers. Network instances come from
 * SqlDataSourceEnumerator on a thread-pool thread, and the result is passed back to the UI thread
 * through BeginInvoke. Two flat buttons stand in for the hidden tab strip. The first switch to the
 * network page starts a search, and Refresh reruns the lookup for whichever page is showing. The
 * worker thread writes m_dtNetworkServers, and OnSearchCompleted reads it and then clears it.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Settings;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.UI.Forms
{
    internal partial class SqlServerManagementForm : MetroForm
    {
        #region Constants

        /// <summary>
        /// These placeholder texts go in as grayed items with no Tag, so SelectedServer returns
        /// null when one of them is selected.
        /// </summary>
        private const string Searching = "Searching...";
        private const string NoServersDetected = "No servers detected";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Help link to use for F1 fast help popup
        /// </summary>
        private static string s_helpLink = String.Empty;

        /// <summary>
        /// Network servers
        /// </summary>
        DataTable m_dtNetworkServers = null;

        readonly SqlServerList m_listServers = new SqlServerList();


        /// <summary>
        /// Indicate did network SQL server search need to be done
        /// </summary>
        bool m_needSearchForNetworkServers = true;

        #endregion Fields

        #region Ctor

        /// <summary>
        /// Creates an instance of SqlServerManagementForm.
        /// </summary>
        public SqlServerManagementForm()
        {
            // HelpLink is read only here, so a value set after construction does not reach an
            // existing form.
            InitializeComponent();

            // We don't want the lowest tabs.
            tabServers.ShowTabs = false;

            //This needs to be set early on for the popup to be able to handle the F1 key
            this.KeyPreview = true;

            //Set up the help link if needed
            if (!String.IsNullOrEmpty(HelpLink))
            {
                //Set the main help topic link
                this.HelpTopicLink = HelpLink;
            }

            //Kick off the initial display by selecting the initial tab
            btnLocalServers_Click(this, null);
        }

        #endregion //Ctor

        #region Properties

        /// <summary>
        /// Help link to use for F1 fast help popup
        /// </summary>
        public static string HelpLink
        {
            // Static, so one value is shared by every instance of the form.
            get { return SqlServerManagementForm.s_helpLink; }
            set { SqlServerManagementForm.s_helpLink = value; }
        }

        /// <summary>
        /// Gets selected server.
        /// </summary>
        public ServerInfo2 SelectedServer
        {
            get
            {
                // Any page other than tpNetwork falls back to the local list.
                ListView list = (tabServers.SelectedTab == tpNetwork) ? lvNetworkServers : lvLocalServers;

                if (list.SelectedIndices.Count == 0)
                    return null;

                // Placeholder items have no LocatedServer in their Tag, so this cast yields null
                // for them.
                LocatedServer server = list.Items[list.SelectedIndices[0]].Tag as LocatedServer;
                if (server == null)
                    return null;

                // Only Name is passed on; the version shown in DisplayName is not kept.
                return new ServerInfo2(server.Name);
            }
        }

        #endregion Properties

        #region Class LocatedServer

        /// <summary>
        /// Holds the name used for selection together with the text shown in the list, and is
        /// stored in each item's Tag.
        /// </summary>
        private class LocatedServer
        {
            /// <summary>
            /// Creates a new instance of LocatedServer from the specified values.
            /// </summary>
            public LocatedServer(string name, string version, bool local)
            {
                Name = name;
                Local = local;

                // For example, name "SRV\INST" with version "10.50" displays as "SRV\INST
                // (10.50)"; an empty version displays just the name.
                DisplayName = (string.IsNullOrEmpty(version)) ? name : string.Format("{0} ({1})", name, version);
            }

            /// <summary>
            /// Creates a new instance of LocatedServer from the specified values.
            /// </summary>
            public LocatedServer(string name, bool local)
            {
                // Used for local servers, where no version is known, so the display text is the
                // plain name.
                Name = name;
                DisplayName = name;
                Local = local;
            }

            /// <summary>
            /// Gets if it is local.
            /// </summary>
            public bool Local { get; private set; }

            /// <summary>
            /// Gets display name.
            /// </summary>
            public string DisplayName { get; private set; }

            /// <summary>
            /// Gets name.
            /// </summary>
            public string Name { get; private set; }
        }

        #endregion Class LocatedServer

        #region Methods

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skips the server lookup when the form is hosted in the designer.
            if (DesignMode)
                return;

            RefreshLocalServers();
        }

        private static void AddGrayedItem(string text, ListView list)
        {
            ListViewItem item = new ListViewItem(text);
            item.ForeColor = SystemColors.GrayText;
            list.Items.Add(item);
        }

        private static void CheckIfListIsEmpty(ListView listView)
        {
            if (listView.Items.Count == 0)
                AddGrayedItem(NoServersDetected, listView);
        }

        private void AddServerToList(ListView listView, LocatedServer server)
        {
            // Image index 0 is the only image in ilServer, which both lists share.
            ListViewItem item = new ListViewItem(server.DisplayName, 0);
            item.Tag = server;
            listView.Items.Add(item);
        }

        /// <summary>
        /// Acts only on the page currently showing, so the other list keeps its old contents.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (tabServers.SelectedTab == tpLocal)
                RefreshLocalServers();
            else
                StartSearch();
        }

        private void FindNetworkServers(object state)
        {
            // Runs on a thread-pool thread because GetDataSources blocks while it queries the
            // network; the result is left in the field for OnSearchCompleted.
            m_dtNetworkServers = SqlDataSourceEnumerator.Instance.GetDataSources();

            // The form may have been closed during the search, and BeginInvoke needs a live window
            // handle.
            if (Disposing || IsDisposed || !IsHandleCreated)
                return;

            // Moves the list update onto the UI thread, since controls must not be touched from
            // this worker thread.
            BeginInvoke(new MethodInvoker(OnSearchCompleted));
        }

        private void OnSearchCompleted()
        {
            // Removes the "Searching..." placeholder added by StartSearch.
            lvNetworkServers.Items.Clear();

            if (m_dtNetworkServers != null)
            {
                foreach (DataRow dr in m_dtNetworkServers.Rows)
                {
                    string external_name = dr["ServerName"].ToString();
                    string instance = dr["InstanceName"].ToString();
                    string version = dr["Version"].ToString();

                    // A named instance is joined to its host, for example "SRV" and "INST" become
                    // "SRV\INST"; the default instance keeps the host name alone.
                    string name = (string.IsNullOrEmpty(instance)) ? external_name :
                        string.Format("{0}\\{1}", external_name, instance);

                    LocatedServer server = new LocatedServer(name, version, false);
                    AddServerToList(lvNetworkServers, server);
                }

                // Cleared so a later completion does not list these rows again.
                m_dtNetworkServers = null;
            }

            // Re-enables the button that StartSearch disabled for the duration of the search.
            btnRefresh.Enabled = true;

            CheckIfListIsEmpty(lvNetworkServers);
        }

        private void pnlBorder_Paint(object sender, PaintEventArgs e)
        {
            // Premium border rectangle.
            Rectangle rect = new Rectangle(0, 0, pnlBorder.Width - 1, pnlBorder.Height - 1);
            // Width and height are reduced by one so the right and bottom edges fall inside the
            // panel.
            e.Graphics.DrawRectangle(new Pen(MetroColorScheme.ComponentBorder, 1f), rect);
        }

        private void RefreshLocalServers()
        {
            // The using block ends the WaitingOperation even if the lookup throws.
            using (new WaitingOperation(this))
            {
                lvLocalServers.Items.Clear();

                string[] local_servers = SqlCommon.GetLocalSQLServers();
                foreach (string sName in local_servers)
                {
                    LocatedServer server = new LocatedServer(sName, true);
                    AddServerToList(lvLocalServers, server);
                }

                CheckIfListIsEmpty(lvLocalServers);
            }
        }

        private void StartSearch()
        {
            // Stays disabled until OnSearchCompleted runs, so only one search is in progress at a
            // time.
            btnRefresh.Enabled = false;
            lvNetworkServers.Items.Clear();

            // If the work item cannot be queued, completion runs at once on this thread, which
            // re-enables Refresh.
            if (ThreadPool.QueueUserWorkItem(new WaitCallback(FindNetworkServers)))
                AddGrayedItem(Searching, lvNetworkServers);
            else
                OnSearchCompleted();
        }

        private void tabServers_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
        {
            // Only the first switch to the network page starts a search; after that, Refresh is
            // the only way to search again.
            if (DesignMode || tabServers.SelectedTab != tpNetwork || !m_needSearchForNetworkServers)
                return;

            m_needSearchForNetworkServers = false;
            StartSearch();
        }

        #endregion Methods

        private void btnLocalServers_Click(object sender, EventArgs e)
        {
            SetButtonState(btnLocalServers, true);
            SetButtonState(btnNetworkServers, false);

            // Index 0 is tpLocal and index 1 is tpNetwork, following the order of the
            // TabPages.AddRange call.
            tabServers.SelectedIndex = 0;
        }

        private void btnNetworkServers_Click(object sender, EventArgs e)
        {
            SetButtonState(btnLocalServers, false);
            SetButtonState(btnNetworkServers, true);

            tabServers.SelectedIndex = 1;
        }

        /// <summary>
        /// Highlights the button for the active page so the pair behaves like tabs.
        /// </summary>
        private void SetButtonState(Button button, bool active) => button.BackColor = active ? MetroColorScheme.SelectedBack : MetroColorScheme.Back;
    }
}
