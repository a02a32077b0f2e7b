// Gen B's static data command (the linked database's tables, each marked when its data is linked; the marks changed
// on Apply are toggled through 120's StaticDataHandler); shown in 200's static data dialog.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Util;
using SelsaRen.SourceControlUI;

namespace SelsaRen.SourceControl.Presentation.StaticData
{
    public static class StaticDataForm
    {
        public static void ShowForm(IWin32Window owner, MsSQLConnectionInfo currentSession)
        {
            var linkDatabaseInfo = currentSession.GetLinkInfo();
            var sqlObjects = linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection.SqlObjects
                .Where(o => o.Type == SqlObjClass.Table).ToList();
            var tables = sqlObjects
                .Select(o => new StaticDataTable(o.Name, o.Schema, StaticDataHandler.GetPrimaryKey(o.Schema, o.Name, linkDatabaseInfo),
                    StaticDataHandler.StaticDataLinked(linkDatabaseInfo, o)))
                .ToList();

            using (var form = new SelsaRen.SourceControlUI.UI.Forms.StaticDataForm(currentSession.DatabaseName, currentSession.ServerName))
            {
                form.FillTablesList(tables);
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return;

                var toggled = new List<SQLObject>();
                foreach (var table in form.Tables)
                {
                    var sqlObject = sqlObjects.First(o => o.Schema == table.Schema && o.Name == table.Name);
                    if (table.IsMapped != StaticDataHandler.StaticDataLinked(linkDatabaseInfo, sqlObject)
                        && !string.IsNullOrEmpty(table.PrimaryKey))
                        toggled.Add(sqlObject);
                }

                if (toggled.Count > 0)
                    StaticDataHandler.SetStaticDataLinkedStatus(linkDatabaseInfo, toggled);
            }
        }
    }
}
