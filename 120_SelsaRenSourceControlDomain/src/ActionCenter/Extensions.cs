/*
 * Extension helpers for the scripting engine and action center lists: two reload routines that
 * bind a Scripting instance to a fresh connection, a filter that drops system and framework
 * objects, a path builder and a lookup by schema, type and name. Both reload routines call Init,
 * then Free, then the actual reload, all inside one using block that disposes the connection
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework;
using SelsaRen.SourceControl.Domain.Util;
using System.Data.SqlClient;

namespace SelsaRen.SourceControl.Domain.ActionCenter
{
    public static class Extensions
    {
        public static void FullReload(this Scripting scripter, string connectionString)
        {
            using (var cn = new SqlConnection(ScripterUtility.ToScripterConnectionString(connectionString)))
            {
                scripter.Init(cn);
                scripter.Free();
                ScripterUtility.SetScripterOptions(scripter.FormatProvider.Options);
                scripter.Reload();
            }
        }

        /// <summary>
        /// Reloads only the light object list, then each given object's script; null entries are
        /// skipped, and an exception from one object is discarded so the rest still reload.
        /// </summary>
        public static void PartialReload(this Scripting scripter, string connectionString, IEnumerable<ISqlObject> objects)
        {
            using (var cn = new SqlConnection(ScripterUtility.ToScripterConnectionString(connectionString)))
            {
                scripter.Init(cn);
                scripter.Free();
                scripter.ReloadObjectsListLight();
                foreach (var so in objects)
                {
                    if (so != null)
                    {
                        try
                        {
                            scripter.ReloadObjectScript(so);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        public static List<ISqlObject> ExcludeSystemAndFrameworkObjects(this Scripting scripter)
        {
            if (scripter == null)
            {
                // A null scripter yields null rather than an empty list, so callers must check.
                return null;
            }

            return
                (from ISqlObject o
                 in scripter.Objects.OfType<ISqlObject>()
                 where
                !o.IsSystemObject && !Framework.IsFrameworkObject(o.GetSchemaName(), o.Name)
                 select o).ToList();
        }

        /// <summary>
        ///     Generates path that respects hierarchy of SQL updateObject start folder
        /// </summary>
        /// <param name="sqlObject"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GeneratePath(this ISqlObject sqlObject, string path)
        {
            return IO.GetObjectFilePath2(path, sqlObject.ObjectClass, sqlObject.GetSchemaName(), sqlObject.Name);
        }

        public static ActionCenterObject Search(this List<ActionCenterObject> history, ActionCenterObject aco)
        {
            // A null history yields null; otherwise the result is the first entry whose Schema,
            // Type and Name all equal the given one's, with strings compared case-sensitively by
            // ==, or null if none does.
            return history?.FirstOrDefault(p => p.Schema == aco.Schema &&
                                       p.Type == aco.Type &&
                                       p.Name == aco.Name);
        }
    }
}
