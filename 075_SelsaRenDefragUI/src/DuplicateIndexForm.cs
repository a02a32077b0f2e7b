using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Has the agent look for duplicate indexes on the chosen servers or database, lists the duplicates the repository
    /// then holds below the object, and returns the ones the user checks for deletion.
    /// </summary>
    public class DuplicateIndexForm : XtraForm
    {
        private readonly SqlObjectInfo m_objectInfo;
        private readonly GridControl m_grid;
        private readonly SimpleButton m_ok;

        public DuplicateIndexForm(SqlObjectInfo objectInfo)
        {
            m_objectInfo = objectInfo ?? throw new ArgumentNullException(nameof(objectInfo));

            Text = "Duplicate indexes";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(640, 400);

            m_grid = new GridControl { Dock = DockStyle.Fill };
            var view = new GridView();
            m_grid.MainView = view;
            view.Columns.AddVisible("Checker", " ");
            view.Columns.AddVisible("Server", "Server");
            view.Columns.AddVisible("Database", "Database");
            view.Columns.AddVisible("Table", "Table");
            view.Columns.AddVisible("Name", "Index");
            view.Columns.AddVisible("OriginalIndexName", "Duplicate of");

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            m_ok = new SimpleButton { Text = "Delete checked", DialogResult = DialogResult.OK, Enabled = false };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(m_ok);
            Controls.Add(m_grid);
            Controls.Add(buttons);
            AcceptButton = m_ok;
            CancelButton = cancel;
        }

        /// <summary>The duplicate indexes found below the object.</summary>
        public IndexViewModel[] DuplicateIndexes { get; private set; } = new IndexViewModel[0];

        /// <summary>The duplicates checked for deletion.</summary>
        public IndexViewModel[] Selected => DuplicateIndexes.Where(i => i.Checker).ToArray();

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                UseWaitCursor = true;
                var scanDensity = XController.Instance.ScanDensity;
                var servers = new List<int>();
                int? databaseSqlId = null;
                using (var db = Program.Services.DataContextFactory.Create())
                {
                    switch (m_objectInfo.Type)
                    {
                        case SqlObjectType.Root:
                            servers.AddRange(await db.Servers.Select(s => s.Id).ToListAsync());
                            break;
                        case SqlObjectType.Server:
                            servers.Add(m_objectInfo.Id);
                            break;
                        case SqlObjectType.Database:
                            var database = await db.Databases.SingleAsync(d => d.Id == m_objectInfo.Id);
                            servers.Add(database.ServerId);
                            databaseSqlId = database.SqlId;
                            break;
                    }
                }
                using (var managementService = Program.Services.ManagementServiceFactory.Create())
                {
                    foreach (var serverId in servers)
                    {
                        if (databaseSqlId.HasValue)
                            await managementService.GetDuplicatesForDatabase(serverId, databaseSqlId.Value, scanDensity);
                        else
                            await managementService.GetDuplicates(serverId, scanDensity);
                    }
                }
                var indexes = await IndexFetchHelper.Strategies[m_objectInfo.Type].FetchAsync(m_objectInfo.Id, System.Threading.CancellationToken.None);
                DuplicateIndexes = indexes.Where(i => i.IsDuplicate).ToArray();
                m_grid.DataSource = DuplicateIndexes;
                m_ok.Enabled = DuplicateIndexes.Length > 0;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.Cancel;
            }
            finally
            {
                UseWaitCursor = false;
            }
        }
    }
}
