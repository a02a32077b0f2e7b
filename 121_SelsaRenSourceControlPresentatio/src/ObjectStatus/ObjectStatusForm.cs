// Gen B's object status command (who has checked out, locked or edited the linked database's objects, read from
// the shared framework's objects table); shown in 200's object status report.
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControlUI;

namespace SelsaRen.SourceControl.Presentation.ObjectStatus
{
    public static class ObjectStatusForm
    {
        public static void ShowForm(LinkDatabaseInfo linkDatabaseInfo)
        {
            var session = linkDatabaseInfo.DatabaseInfo.CurrentSession;
            var objects = SharedFrameworkObjects.Instance.Objects(session)
                .Where(o => !o.IsDropped && (o.IsCheckedOut || o.IsLocked || o.IsEdited))
                .Select(o => new SharedObject(o.ObjectName, o.SchemaName, SqlObjNameHelper.GetSQLObjectClass(o.ObjectType),
                    o.IsCheckedOut, o.IsLocked, o.IsEdited, o.DatabaseUser))
                .ToList();

            using (var form = new SelsaRen.SourceControlUI.UI.Forms.ObjectStatusForm(session.DatabaseName))
            {
                form.FillReportList(objects);
                form.ShowDialog();
            }
        }
    }
}
