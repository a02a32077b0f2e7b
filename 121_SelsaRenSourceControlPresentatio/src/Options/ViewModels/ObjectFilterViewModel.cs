/*
 * Builds the object filter grid for the current session from the linked database's SQL object
 * collection and writes the user's exclusions back to it. Init runs first: it fills SqlObjects,
 * the excluded schema and type lists and the schema list, and in offline mode it merges the global
 * exclusions. UpdateModel then rebuilds the exclusion list from the unchecked rows and the
 * excluded types and schemas. Export and Import move the same three lists through a JSON file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Util;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.Options.Labels;
using SelsaRen.SourceControl.Presentation.Options.Utils;
using SelsaRen.SourceControl.Presentation.Properties;
using DevExpress.Utils.Extensions;

namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    public class ObjectFilterViewModel : FilterViewModel
    {
        private readonly GlobalFilterViewModel m_globalFilters = new GlobalFilterViewModel();

        public GlobalFilterViewModel GlobalFilters
        {
            // Global filters exist only for the offline database model; in any other mode this is
            // null.
            get => DatabaseModel == DatabaseModel.Offline ? m_globalFilters : null;
        }

        public SqlObjectInfoCollection Model { get; private set; }

        public override bool ShowImportExport { get => true; }

        public override bool CheckIfObjectExcludedGlobally(FilterInfoModel sqlObject)
        {
            // An object counts as globally excluded only when a matching global entry exists and
            // is unchecked; with no global filters or no match the result is false.
            return !(GlobalFilters?.GlobalExcludedObjects.FirstOrDefault(x => x.Equals(sqlObject))?.Checked ?? true);
        }

        public override bool ShowRepoTab { get; set; } = true;

        public override void Export(string path)
        {
            var excludedObjects = SqlObjects.ToList().FindAll(x => !x.Checked);
            var exportData = new
            {
                ExcludedTypes,
                ExcludedSchemas,
                excludedObjects
            };
            IO.WriteToFile(path, exportData.Serialize());
        }

        public override void Import(string path)
        {
            List<FilterInfoModel> objects = new List<FilterInfoModel>();
            // The anonymous template gives DeserializeAnonymousType the file's shape, so its
            // property names must match the ones Export writes.
            var anonymousObject = new
            {
                ExcludedTypes,
                ExcludedSchemas,
                excludedObjects = objects
            };
            
            var json = IO.ReadFile(path);
            var deserializedObject =
                Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(json, anonymousObject);
            if (deserializedObject == null)
            {
                throw new Exception(string.Format(GUIStrings.PROBLEM_IMPORTING, System.IO.Path.GetFileName(path)));
            }

            ExcludedSchemas = deserializedObject.ExcludedSchemas;
            ExcludedTypes = deserializedObject.ExcludedTypes;
            
            // All rows are checked first, so only objects named in the file end up excluded; file
            // entries that are not in the grid get index -1 and are skipped.
            SqlObjects.ForEach(x=>x.Checked = true);

            foreach (int index in deserializedObject.excludedObjects.Select(item => SqlObjects.IndexOf(item)).Where(index => index >= 0))
            {
                SqlObjects[index].Checked = false;
            }
        }

        /// <summary>
        /// Set GloballyExcluded items
        /// </summary>
        private void SetGloballyExcluded()
        {
            // Unchecks grid rows that match a global exclusion by SQL object equality.
            SqlObjects.Intersect(GlobalFilters.GlobalExcludedObjects, new SQLObjectEqualityComparer()).ForEach(x => x.CastTo<FilterInfoModel>().Checked = false);

            ExcludedSchemas.AddRangeNotDuplicate(GlobalFilters.GlobalExcludedSchemas);
            // Global type names are converted to the display names used in ExcludedTypes, with All
            // mapped to Custom scripts.
            ExcludedTypes.AddRangeNotDuplicate(GlobalFilters.GlobalExcludedTypes.Select(gf => gf == "All" ? "Custom scripts" : SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(gf.GetSQLObjectClass())));
            ExcludedSchemasChanged?.Invoke(null, null);
            ExcludedTypesChanged?.Invoke(null, null);

            SetInitState();
        }

        public override void UpdateModel()
        {
            if (Model == null)
                return;
            
            // Object exclusions come from the unchecked rows; type and schema exclusions are
            // de-duplicated before they are turned into filter entries.
            var excludedSQLObjects = SqlObjects.ToList().FindAll(x => !x.Checked).ToList();
            Model.Excluded.Clear();
            Model.Excluded.AddRange(excludedSQLObjects);
            Model.Excluded.AddRange(ExcludedTypes.Distinct().ToList().GetTypesFilter());
            Model.Excluded.AddRange(ExcludedSchemas.Distinct().ToList().GetSchemasFilter());
            Model.ReloadObjectStatus(CurrentSession);
        }

        public override void Init()
        {
            if (CurrentSession == null)
                return;
            
            SqlObjects.Clear();
            
            // Uses the link's collection refreshed for this session, or a new collection when the
            // database has no link.
            Model = CurrentSession.GetLinkInfo()?.DatabaseInfo.SqlObjectInfoCollection.UpdateCollection(CurrentSession) ?? new SqlObjectInfoCollection(CurrentSession);
            ExcludedSchemas = Model.Excluded.GetSchemasFilter().Select(sc => sc.Schema).ToList();
            // A type filter of All with an empty name stands for custom scripts; any other type is
            // shown by its full class name.
            ExcludedTypes = Model.Excluded.GetTypesFilter().Select(t => t.Type == SqlObjClass.All && string.IsNullOrEmpty(t.Name)
                    ? "Custom scripts"
                    : SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(t.Type)).ToList();
            
            var objectFilter = Model.Excluded.GetObjectFilter();
            var objects = Model.SqlObjects;
            
            m_schemas = ScripterUtility.GetSystemSchemas();
            m_schemas.AddRange(objects.Where(ob => ob.Type == SqlObjClass.Schema).Select(sc => sc.Name).ToList());
            // Starts from the system schemas, adds the schemas found among the objects,
            // de-duplicates the list and drops SelsaRen_SourceControl.
            m_schemas = m_schemas.Distinct().Where(x => x != "SelsaRen_SourceControl").ToList();
            
            // display custom scripts only if current database is version controllable and if custom scripts initialized
            var link = CurrentSession.GetLinkInfo();
            if (link != null && !string.IsNullOrEmpty(CurrentSession.GetLinkInfo().CustomScriptsPath))
            {
                // Each custom script becomes an object of class All with an empty schema and its
                // file name as the name.
                objects.AddRange(CustomScriptsHandler.GetCustomScripts(CurrentSession.GetLinkInfo().CustomScriptsPath)
                    .Select(cs => new SQLObject(SqlObjClass.All, string.Empty, System.IO.Path.GetFileName(cs))));
            }
            else
            {
                // Without a custom scripts path, class All entries are removed so that no custom
                // scripts appear.
                objects = objects.Where(d => d.Type != SqlObjClass.All).ToList();
            }

            objects = objects.Distinct(new SQLObjectEqualityComparer()).ToList();
            objects.ForEach(x =>
            {
                // A row starts checked unless the saved object filter already excludes it.
                SqlObjects.Add(new FilterInfoModel(x, !objectFilter.Contains(x)));
            });
            
            if (DatabaseModel == DatabaseModel.Offline && CurrentSession.GetLinkInfo() != null)
            {
                // Runs only after the rows exist, so SetGloballyExcluded can uncheck them.
                GlobalFilters.Init(CurrentSession);
                SetGloballyExcluded();
            }
        }
    }
}
