using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// The steps of the dependency investigation and of the sync script that the other parts of
    /// StructureCatalog call.
    /// </summary>
    public partial class StructureCatalog
    {
        /// <summary>
        /// Queues the source objects the object refers to, each with the object as its parent.
        /// </summary>
        private void FillNewDependencies(SortedList<string, ParentDep> newDependents, CatalogObject catalObj)
        {
            DependencyArray dependencies = currentProject.SourceDatabase.GetObjectDependencies(catalObj.SqlObjectSource);
            if (dependencies == null)
                return;
            foreach (Dependency dep in dependencies)
            {
                if (!NeedAddNewDep(catalObj, dep))
                    continue;
                CatalogObject objDep = GetCatalogObjectFromDependency(dep);
                if (objDep == null || objDep == catalObj)
                    continue;
                string key = objDep.CollectionKey + "|" + catalObj.CollectionKey;
                if (!newDependents.ContainsKey(key))
                    newDependents.Add(key, new ParentDep(objDep, catalObj));
            }
        }

        /// <summary>
        /// Queues the destination objects that refer to the object, each as a parent of it. Returns
        /// false when the destination has not been parsed.
        /// </summary>
        private bool FillParents(SortedList<string, ParentDep> newParents, SortedList<string, string> processedParent, CatalogObject catalObj)
        {
            ServerParser parser = currentProject.DestinationDatabase.Parser;
            if (parser == null)
                return false;
            foreach (ParsedObject parsed in parser.GetAllParsedObjects())
            {
                if (parsed.Dependencies == null)
                    continue;
                foreach (Dependency dep in parsed.Dependencies)
                {
                    if (GetCatalogObjectFromDependency(dep) != catalObj)
                        continue;
                    CatalogObject parent = GetCatalogObjectFromDependency(parsed);
                    if (parent == null || parent == catalObj)
                        break;
                    string key = catalObj.CollectionKey + "|" + parent.CollectionKey;
                    if (!processedParent.ContainsKey(key))
                    {
                        processedParent.Add(key, parent.CollectionKey);
                        newParents.Add(key, new ParentDep(catalObj, parent));
                    }
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Whether a dependent object is taken into the script because it differs from the
        /// destination (objects only in the destination are not).
        /// </summary>
        private bool IncludeDifferentObjects(CatalogObject obj, CatalogObject objParent)
        {
            return obj.InBoth && obj.Different;
        }

        /// <summary>
        /// Orders objects as they are listed: by class, then by name.
        /// </summary>
        private static void SortCatalogObjectsArray(ref List<CatalogObject> list)
        {
            list.Sort(delegate(CatalogObject x, CatalogObject y)
            {
                int result = x.OrderedType.CompareTo(y.OrderedType);
                return result != 0 ? result : string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
            });
        }

        /// <summary>
        /// Takes the triggers of tables that are dropped and created again into the script, as
        /// dropping a table drops its triggers.
        /// </summary>
        private void CheckDependentTriggers()
        {
            foreach (CatalogObject obj in Objects)
            {
                if (obj.ObjectClass != SqlObjClass.Trigger || !obj.InSource || obj.IncludeInSyncScript)
                    continue;
                SqlTrigger trigger = obj.SqlObjectSource as SqlTrigger;
                if (trigger == null || trigger.Parent == null)
                    continue;
                CatalogObject table = GetCatalogObject(trigger.Parent.ObjectClass, trigger.Parent.Owner, trigger.Parent.Name);
                if (table != null && table.IncludeInSyncScript && table.EnforceDrop)
                {
                    obj.CheckedForSynchronize = !currentProject.Options.CommonGeneral.TreatSyncListAsExclude;
                    obj.EnforceCreate = true;
                }
            }
        }

        /// <summary>
        /// Warns once when object classes of the compared version were left out of loading.
        /// </summary>
        private void GenerateWarningsForNotLoadedObjects()
        {
            foreach (SqlObjClass objClass in DiffBaseClass.GetObjectClassesByCompatibility(currentProject.ComparisonCompatibilityLevel))
            {
                if (!currentProject.Options.Load[objClass])
                {
                    currentProject.Warnings.Add(WarningType.NotAllObjectTypesLoaded);
                    return;
                }
            }
        }

        /// <summary>
        /// A SQL Server 2000 database has no schemas: the owners of the objects that are created
        /// there are added as users first.
        /// </summary>
        private void CreateSchemasFor80Db(StreamWriter sw)
        {
            if (currentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.Sql2000)
                return;
            List<string> owners = new List<string>();
            foreach (CatalogObject obj in Objects)
            {
                if (!obj.IncludeInSyncScript || !obj.InSourceOnly || string.IsNullOrEmpty(obj.Owner) || owners.Contains(obj.Owner))
                    continue;
                if (Objects.Contains(MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.User, string.Empty, obj.Owner)) || obj.Owner == "dbo")
                    continue;
                owners.Add(obj.Owner);
                sw.Write(string.Format(CultureInfo.InvariantCulture, "IF USER_ID(N'{0}') IS NULL\r\n\tEXEC sp_adduser N'{0}'\r\nGO\r\n\r\n", obj.Owner.Replace("'", "''")));
            }
        }
    }
}
