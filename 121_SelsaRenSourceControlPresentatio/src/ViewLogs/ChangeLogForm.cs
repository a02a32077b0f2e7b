// Gen B's change log window (the framework's database log rows of the linked database, or of one object). 200's log
// viewer runs a query string on a connection, gen B reads the framework's log table through its cache, so the rows
// are shown in a plain grid.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.ViewLogs
{
    public static class ChangeLogForm
    {
        public static void ShowForm(LinkDatabaseInfo linkDatabaseInfo, SQLObject sqlObject = null)
        {
            var session = linkDatabaseInfo.DatabaseInfo.CurrentSession;
            var rows = SharedFrameworkObjects.Instance.DatabaseLogs(session)
                .Where(l => l.DatabaseName == session.DatabaseName)
                .Where(l => sqlObject == null || (l.SchemaName == sqlObject.Schema && l.ObjectName == sqlObject.Name))
                .OrderByDescending(l => l.PostTime)
                .Select(l => new { l.PostTime, l.DatabaseUser, l.Event, l.SchemaName, l.ObjectName, l.ObjectType, l.TSQL })
                .ToList();

            using (var form = new Form())
            {
                form.Text = sqlObject == null ? "Change log: " + session.DatabaseName : "Change log: " + sqlObject.Schema + "." + sqlObject.Name;
                form.Size = new Size(760, 440);
                form.StartPosition = FormStartPosition.CenterParent;
                form.Controls.Add(new DataGridView
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    DataSource = rows
                });
                form.ShowDialog();
            }
        }
    }
}
