/*
 * Lists the databases on the project's server, except the project's own database, in a checkbox
 * grid, and stores the checked names in the current project's selected external databases.
 * InitializeSession copies in a connection and clears the loaded flag. The list is then filled
 * under a progress bar either lazily, when IsSelectAllowed is read, or at once when editing a
 * database project. The two flags are shared by these paths: an empty session or a failed load
 * blocks selection. Save reads the choice back from the grid's data source.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Linq;
using SelsaRen.Common.MsSQL.Db;
using System.Collections;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.DependencyExplorer.View.Controls.EditProject
{
    public partial class ExternalDatabases : DevExpress.XtraEditors.XtraUserControl, ISwitchControl
    {
        private readonly MsSQLConnectionInfo m_session;
        private bool m_allowSelect;
        private bool m_isLoaded;

        public ExternalDatabases()
        {
            InitializeComponent();
            m_allowSelect = true;
            m_session = new MsSQLConnectionInfo();
        }

        public bool IsSelectAllowed
        {
            get
            {
                // Both operands are always evaluated because this is the non-short-circuit &. The
                // list is loaded only if it is not yet loaded and selection is still allowed. A
                // failed load sets m_allowSelect to false, so the value returned afterwards is
                // false.
                if(!m_isLoaded & m_allowSelect)
                    EnforceProgressBar.RuleExecutorProgressBar(
                        this,
                        "Reloading external databases",
                        InicExternalDatabases);
                return m_allowSelect;
            }
        }

        public void InitializeSession(MsSQLConnectionInfo session)
        {
            // The session is rejected only when all three names are empty. In that case nothing is
            // copied and m_isLoaded is left as it was.
            if (string.IsNullOrEmpty(session.DatabaseName) & string.IsNullOrEmpty(session.ConnectionName) & string.IsNullOrEmpty(session.ServerName))
            {
                m_allowSelect = false;
                return;
            }

            m_allowSelect = true;
            m_session.CopyFrom(session);
            // Clearing the flag makes the next IsSelectAllowed read reload the list for the new
            // session.
            m_isLoaded = false;
        }

        public void InitializeSession(bool edit)
        {
            if (DeContext.Instance.CurrentProject == null) return;
            // Only edit mode on a database project loads the list here. In every other case the
            // load waits until IsSelectAllowed is read.
            if (!(edit && DeContext.Instance.CurrentProject.IsDatabase)) return;
            InitializeSession(DeContext.Instance.CurrentProject.CurrentSession);
            EnforceProgressBar.RuleExecutorProgressBar(this, GuiStrings.ReloadingExternalDatabases, InicExternalDatabases);
            // This must run after the load, because it marks rows in the data source that the load
            // creates.
            CheckSelectedNodes();
        }

        public void Save()
        {
            // The selection is cleared first, so when the grid has no data source the project ends
            // up with no external databases. For example, rows A checked and B unchecked save as
            // [A].
            DeContext.Instance.CurrentProject.SelectedExternalDatabases.Clear();
            List<GridViewModel> mExternalDatabases = (List<GridViewModel>)gcExternalDatabases.DataSource;
            if (mExternalDatabases == null) return;
            IEnumerable<GridViewModel> selectedDbs = mExternalDatabases.Where(x => x.Checked);
            selectedDbs.Select(x => x.Database).ForEach(DeContext.Instance.CurrentProject.SelectedExternalDatabases.Add);
        }

        #region Private Methods

        private void CheckSelectedNodes()
        {
            List<string> mSelectedExternalDatabases = DeContext.Instance.CurrentProject.SelectedExternalDatabases;
            List<GridViewModel> dataSoure = (List<GridViewModel>)gcExternalDatabases.DataSource;
            if (dataSoure == null) return;
            foreach (GridViewModel item in dataSoure)
                if (mSelectedExternalDatabases.Contains(item.Database)) item.Checked = true;
        }

        private void InicExternalDatabases()
        {
            try
            {
                Scripting.Scripting scripting = new Scripting.Scripting();
                SqlConnection conn = new SqlConnection(m_session.ConnectionString);
                scripting.Init(conn);
                scripting.LoadDatabasesDescription();
                // For example, if the server holds Sales, Archive and Main and the session
                // database is Main, the rows become Archive then Sales.
                List<GridViewModel> databases = scripting.Databases.Select(x => x.Name).Where(x => !x.Equals(m_session.DatabaseName)).OrderBy(x => x).ToList().Select(x => new GridViewModel { Database = x } ).ToList();
                // The data source is assigned through Invoke so that the grid is updated on its
                // own UI thread.
                gcExternalDatabases.Invoke(new Action(() =>
                {
                    gcExternalDatabases.DataSource = databases;
                }));
               
                conn.Close();
                m_allowSelect = true;
                m_isLoaded = true;
            }
            catch
            {
                // Any failure during the load blocks selection and leaves m_isLoaded false.
                m_allowSelect = false;
                return;
            }
        }

        #endregion
     
        #region Support classes

        /// <summary>
        /// Each instance is one grid row. The Checked property is bound to the grid's checkbox
        /// selector field.
        /// </summary>
        private class GridViewModel
        {
            public bool Checked { get; set; }
            public string Database { get; set; }
        }

        #endregion
    }
}
