/*
 * Handles the dedicated model, where edits are recorded as rows in the dbo database log table.
 * Commit clears an object's log rows with three deletes. One deletes by object name, one by new
 * object name and one by parent object name, each together with the schema and the uppercased full
 * type name. GetAllModifiedObjects returns the log rows as the modified list. If loading them
 * throws, it logs the exception and returns an empty list.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using System;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service
{
    public class DedicatedModify : Modify
    {
        public override void Commit(DatabaseInfo databaseInfo, SQLObject sqlObject, bool editOnly = false)
        {
            // The property names of each anonymous object become the AND-joined WHERE columns of
            // one DELETE, and the same object supplies the parameter values. The editOnly argument
            // plays no part here.
            var parameters = new List<object>
            {
                new {
                    ObjectName = sqlObject.Name,
                    SchemaName = sqlObject.Schema,
                    ObjectType = SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(sqlObject.Type).ToUpper(),
                },
                new {
                    NewObjectName = sqlObject.Name,
                    SchemaName = sqlObject.Schema,
                    ParentObjectType = SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(sqlObject.Type).ToUpper(),
                },
                new {
                    ParentObjectName = sqlObject.Name,
                    SchemaName = sqlObject.Schema,
                    ParentObjectType = SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(sqlObject.Type).ToUpper(),
                }
            };
            // The three deletes run one after another on the current session, so a rename or child
            // event logged under another column is removed along with the object's own events.
            parameters.ForEach(parameter =>
            {
                var deleteScript = FrameworkPoco<SelsaRen_SourceControl_DatabaseLog>.GetDeleteScript(parameter);
                deleteScript.Execute(databaseInfo.CurrentSession, null, parameter);
            });
        }

        public override List<IPocoSqlObject> GetAllModifiedObjects(MsSQLConnectionInfo activeConnectionInfo)
        {
            try
            {
                var logsFromTable = SharedFrameworkObjects.Instance.DatabaseLogs(activeConnectionInfo);
                var logs = new List<IPocoSqlObject>(logsFromTable);
                return logs;
            }
            catch (Exception each)
            {
                // The error is logged and an empty list is returned, so callers see no modified
                // objects instead of an exception.
                AddinLogger.Instance.Exception(each);
                return new List<IPocoSqlObject>();
            }
        }
    }
}
