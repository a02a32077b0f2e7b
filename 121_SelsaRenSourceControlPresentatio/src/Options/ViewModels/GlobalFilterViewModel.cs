/*
 * Filter page for the exclusions of the current database that are stored in the framework
 * database's ExcludedObjects table. Init builds the object list from the shared framework objects
 * when the session has link info, and from the scripter otherwise. It adds custom scripts when a
 * custom scripts path is linked and checks each object that is not already globally excluded. It
 * also derives the excluded schemas and types from whole-schema and whole-type rows. UpdateModel
 * writes back by deleting every row for the database ID and then inserting one row per excluded
 * type, per excluded schema and per unchecked object.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Util;
using IOPath = System.IO.Path;
namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    public class GlobalFilterViewModel : FilterViewModel
    {
        /// <summary>
        /// Global exclusions read during Init; they decide each object's starting Checked state and
        /// feed the schema and type lists.
        /// </summary>
        private List<FilterInfoModel> m_globallyExcluded;

        /// <summary>
        /// Turns each stored exclusion row into an unchecked FilterInfoModel, converting the stored
        /// type string into an object class.
        /// </summary>
        private List<FilterInfoModel> GetGloballyExcluded()
        {
            var databaseId = CurrentSession.GetDatabaseID();
            return SharedFrameworkObjects.Instance.ExcludedObjects(CurrentSession)
                .Select(excluded =>
                    new FilterInfoModel(excluded.SchemaName,
                        SqlObjNameHelper.GetSQLObjectClass(excluded.ObjectType), excluded.ObjectName, false)).ToList();
        }

        /// <summary>
        /// Queries the shared framework objects again on every read.
        /// </summary>
        public List<FilterInfoModel> GlobalExcludedObjects => GetGloballyExcluded();

        public List<string> GlobalExcludedTypes
        {
            get
            {
                // Rows for this database with neither an object name nor a schema name are
                // whole-type exclusions; they are returned as the raw stored type strings.
                return SharedFrameworkObjects.Instance.ExcludedObjects(CurrentSession)
                    .Where(x => x.DatabaseID == CurrentSession.GetDatabaseID()).ToList()
                    .FindAll(x => string.IsNullOrEmpty(x.ObjectName) && string.IsNullOrEmpty(x.SchemaName)).Select(x => x.ObjectType).ToList();
            }
        }

        public List<string> GlobalExcludedSchemas
        {
            get
            {
                // Rows for this database that have a schema name but no object name are
                // whole-schema exclusions.
                return SharedFrameworkObjects.Instance.ExcludedObjects(CurrentSession)
                    .Where(x => x.DatabaseID == CurrentSession.GetDatabaseID()).ToList()
                    .FindAll(x => string.IsNullOrEmpty(x.ObjectName)
                                  && !string.IsNullOrEmpty(x.SchemaName)).Select(x => x.SchemaName).ToList();
            }
        }
        public override void UpdateModel()
        {
            // Needs link info on the session, because the framework database name is read from it
            // directly.
            var framework = CurrentSession.GetLinkInfo().DatabaseInfo.FrameworkDatabaseName;
            var entity = new { DatabaseID = CurrentSession.GetDatabaseID() };
            // Deletes all existing rows for this database ID first, so the inserts below replace
            // the stored set instead of adding to it.
            SqlExtensions.ExecuteScalar(
                FrameworkPoco<SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables.ExcludedObjects>.GetDeleteScript(entity), CurrentSession, framework, entity, true);

            List<FilterInfoModel> excluded = new List<FilterInfoModel>();
            // Spaces are stripped before a type name is looked up, so "Custom scripts" is passed
            // as "Customscripts".
            ExcludedTypes.ForEach(x => excluded.Add(new FilterInfoModel(string.Empty,
                SqlObjNameHelper.GetSQLObjectClass(x.Replace(" ", "")), string.Empty, false)));
            // A schema exclusion is stored as the schema name with the Schema class and an empty
            // object name.
            ExcludedSchemas.ForEach(x => excluded.Add(new FilterInfoModel(x, SqlObjClass.Schema, string.Empty, false)));

            // Individual objects the user unchecked are stored by schema, type and name.
            excluded.AddRange(SqlObjects.Where(o => !o.Checked));

            var script = FrameworkPoco<SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables.ExcludedObjects>.GetInsertScript();
            foreach (FilterInfoModel info in excluded)
            {
                // Rows are inserted one at a time. A failed insert shows its message and is
                // logged, and the loop goes on, so the other rows are still written after the
                // delete.
                try
                {
                    SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables.ExcludedObjects excludedObject = new SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables.ExcludedObjects()
                    {
                        DatabaseUser = CurrentSession.DisplayName,
                        DatabaseID = CurrentSession.GetDatabaseID(),
                        ObjectType = SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(info.Type).Replace(" ", ""),
                        ObjectName = info.Name,
                        PostTime = System.DateTime.Now,
                        SchemaName = info.Schema
                    };
                    SqlExtensions.Execute(script, CurrentSession, framework,
                        excludedObject, false);
                }
                catch (System.Exception exept)
                {
                    MetroMessage.Info(Database.PresentationLayer.MainWindow, exept.Message);
                    AddinLogger.Instance.Exception(exept);
                }
            }
        }

        public override void Init()
        {
            List<SQLObject> list;
            // With link info, objects come from the shared framework list and skip dropped ones;
            // without it, they come from the scripter.
            if (CurrentSession.GetLinkInfo() != null)
            {
                list = SharedFrameworkObjects.Instance.Objects(CurrentSession).Where(ob => !ob.IsDropped).Select(
                    ob => new SQLObject(SqlObjNameHelper.GetSQLObjectClass(ob.ObjectType),
                        ob.SchemaName,
                        ob.ObjectName)).ToList();
            }
            else
                list = ScripterUtility.GetScripterObjectsList(CurrentSession);

            // Schema choices are the system schemas plus every schema object in the list,
            // deduplicated, with "SelsaRen_SourceControl" removed.
            m_schemas = ScripterUtility.GetSystemSchemas();
            m_schemas.AddRange(list.Where(ob => ob.Type == SqlObjClass.Schema).Select(sc => sc.Name).ToList());
            m_schemas = m_schemas.Distinct().Where(x => x != "SelsaRen_SourceControl").ToList();

            // Custom scripts join as type 0 objects with an empty schema and only the file name.
            // Without link info or a path, every type 0 object is dropped instead.
            if (CurrentSession.GetLinkInfo() != null && !string.IsNullOrEmpty(CurrentSession.GetLinkInfo().CustomScriptsPath))
            {
                list.AddRange(
                    CustomScriptsHandler.GetCustomScripts(CurrentSession.GetLinkInfo().CustomScriptsPath).Select(
                        cs => new SQLObject(0, string.Empty,
                            IOPath.GetFileName(cs))));
            }
            else
            {
                list = list.Where(d => d.Type != 0).ToList();
            }

            m_globallyExcluded = GetGloballyExcluded();
            list = list.Distinct().ToList();
            list.ForEach(x =>
            {
                // Each object starts checked unless it matches an entry in the global exclusion
                // snapshot.
                SqlObjects.Add(new FilterInfoModel(x, !m_globallyExcluded.Contains(x)));
            });

            // Whole-schema rows have a schema, the Schema class and no object name.
            ExcludedSchemas = m_globallyExcluded
                .FindAll(x => !string.IsNullOrEmpty(x.Schema) && x.Type == SqlObjClass.Schema &&
                              string.IsNullOrEmpty(x.Name)).Select(x => x.Schema).ToList();

            // Whole-type rows have no name and no schema; type 0 is shown as "Custom scripts", and
            // other types by their full class name.
            ExcludedTypes = m_globallyExcluded
                .FindAll(x => string.IsNullOrEmpty(x.Name) && string.IsNullOrEmpty(x.Schema))
                .Select(x => x.Type == 0 && string.IsNullOrEmpty(x.Name) ? "Custom scripts" : SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(x.Type)).ToList();
        }
    }
}
