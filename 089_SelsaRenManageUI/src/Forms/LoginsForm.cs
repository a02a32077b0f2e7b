// Used by the inventory's logins button: lists the logins of a server (name, kind, disabled).
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.UI.Forms
{
    public class LoginsForm : XtraForm
    {
        private readonly SqlServerInfo m_server;
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public LoginsForm(SqlServerInfo server)
        {
            m_server = server;
            Text = "Logins of " + server;
            Width = 520;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_grid);
            Controls.Add(close);
            CancelButton = close;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try
            {
                using (var connection = new SqlConnection(m_server.ConnectionInfo.ConnectionString))
                using (var adapter = new SqlDataAdapter("SELECT name AS [Login], type_desc AS [Type], is_disabled AS [Disabled], create_date AS [Created] FROM sys.server_principals WHERE type IN ('S', 'U', 'G') ORDER BY name", connection))
                {
                    var logins = new DataTable();
                    adapter.Fill(logins);
                    m_grid.DataSource = logins;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Info(this, ex.Message);
            }
        }
    }
}
