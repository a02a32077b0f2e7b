// Gen B's migration scripts command (the link's migration scripts, read from their JSON files; edit opens gen B's
// editor through ManageMigrationScripts, delete removes the file and detaches the script from its object); shown in
// 200's migration scripts dialog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.MigrationScripts
{
    public static class MigrationScriptsForm
    {
        public static void ShowForm(LinkDatabaseInfo linkDatabaseInfo)
        {
            var session = linkDatabaseInfo.DatabaseInfo.CurrentSession;
            var scripts = new Dictionary<SelsaRen.SourceControlUI.MigrationScriptContent, Tuple<string, MigrationScriptContent>>();
            foreach (var file in MigrationScriptsHandler.GetMigrationScripts(linkDatabaseInfo.DatabaseInfo.LocalMigrationScriptsPath))
            {
                var content = JsonConvert.DeserializeObject<MigrationScriptContent>(IO.ReadFile(file));
                if (content == null)
                    continue;

                scripts.Add(new SelsaRen.SourceControlUI.MigrationScriptContent
                {
                    Name = content.Name,
                    FullyQualifiedName = content.FullyQualifiedName,
                    Description = content.Description,
                    DeploymentOrder = content.DeploymentOrder,
                    Commited = content.Committed,
                    Script = content.Script,
                    SqlObjType = content.SqlObjType
                }, Tuple.Create(file, content));
            }

            using (var form = new SelsaRen.SourceControlUI.UI.Forms.MigrationScriptsForm(session.ServerName, session.DatabaseName))
            {
                form.SetDataSource(scripts.Keys.ToList());
                form.EditMigrationScript += (script, server, database) =>
                    new ManageMigrationScripts(session).EditMigrationScript(scripts[script].Item2);
                form.DeleteMigrationScript += (script, server, database) =>
                {
                    File.Delete(scripts[script].Item1);
                    MigrationScriptsHandler.DetachMigrationScript(scripts[script].Item2.UniqueId, linkDatabaseInfo);
                    NewApplicationOptions.Instance.Save();
                };
                form.ShowDialog();
            }
        }
    }
}
