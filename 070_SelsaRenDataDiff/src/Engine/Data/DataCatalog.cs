using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Model;
using IProgressInfo = SelsaRen.Common.UI.IProgressInfo;
using OwnerMapping = SelsaRen.Diff.Engine.OwnerMapping;

namespace SelsaRen.DataDiff.Engine.Data
{
    /// <summary>
    /// Catalog of the data comparison: loads the tables and views of both sides, pairs them by
    /// owner and name into comparable objects (or uncomparable ones when no columns or key can be
    /// matched), compares the checked ones and writes the data synchronization script.
    /// </summary>
    public class DataCatalog : MatchedObjectsCollection, IDataCatalog
    {
        public enum ProgressStage
        {
            Loading,
            Comparing,
            Synchronizing,
            ScriptExecution,
            SynchronisingToSF
        }

        private readonly ICoreProject project;
        private readonly Hashtable collectionsByObjectClass = new Hashtable();
        private readonly Dictionary<string, string[]> customMappings = new Dictionary<string, string[]>();
        private IProgressInfo progress;
        private IProgressInfo subProgress;
        private ProgressStage stage;

        public DataCatalog(ICoreProject project)
        {
            this.project = project;
            CurrentProject = project;
            Caption = "Data";
            Tables = new MatchedObjectsCollection("Tables") { ObjectClass = SqlObjClass.Table, CurrentProject = project };
            Views = new MatchedObjectsCollection("Views") { ObjectClass = SqlObjClass.View, CurrentProject = project };
            UncomparableTables = new MatchedObjectsCollection("Uncomparable tables") { ObjectClass = SqlObjClass.Table, CurrentProject = project };
            UncomparableViews = new MatchedObjectsCollection("Uncomparable views") { ObjectClass = SqlObjClass.View, CurrentProject = project };
            Uncomparable = new MatchedObjectsCollection("Uncomparable") { CurrentProject = project };
            Compared = new MatchedObjectsCollection("Compared") { CurrentProject = project };
            collectionsByObjectClass[SqlObjClass.Table] = Tables;
            collectionsByObjectClass[SqlObjClass.View] = Views;
            SchemaMapping = new OwnerMapping();
            OnReload += LoadDatabases;
        }

        #region Collections

        public Hashtable CollectionsByObjectClass => collectionsByObjectClass;

        public IMatchedObjectsCollection Comparable => this;

        public IMatchedObjectsCollection Objects => this;

        public IMatchedObjectsCollection Tables { get; }

        public IMatchedObjectsCollection Views { get; }

        public IMatchedObjectsCollection Uncomparable { get; }

        public IMatchedObjectsCollection UncomparableTables { get; }

        public IMatchedObjectsCollection UncomparableViews { get; }

        public IMatchedObjectsCollection this[SqlObjClass objectClass] => CollectionByType(objectClass);

        public IMatchedObjectsCollection CollectionByType(SqlObjClass objectType)
        {
            return collectionsByObjectClass[objectType] as IMatchedObjectsCollection;
        }

        public OwnerMapping SchemaMapping { get; }

        public bool IsCompared => Compared.Count > 0;

        public bool IsRecomparing { get; set; }

        /// <summary>
        /// Objects paired by the last FillCatalog that were not in the catalog before.
        /// </summary>
        public List<CatalogDataObject> NewMappedObjects { get; } = new List<CatalogDataObject>();

        public IScripting MasterScripter => project.Database1.Scripter;

        public IScripting TargetScripter => project.Database2.Scripter;

        public IScripting DestinationScripter => project.DestinationDatabase.Scripter;

        #endregion

        #region Loading and matching

        private bool LoadDatabases(SqlObjClass objectClass)
        {
            StageStart(ProgressStage.Loading, 2);
            StringBuilder errors = new StringBuilder();
            project.Database1.Load(true, errors);
            UpdateProgress(project.Database1.DataSourceNameForScript);
            project.Database2.Load(true, errors);
            UpdateProgress(project.Database2.DataSourceNameForScript);
            return true;
        }

        /// <summary>
        /// Pairs the tables and views of both sides into the catalog.
        /// </summary>
        public bool FillCatalog()
        {
            Dictionary<string, IMatchedObject> previous = new Dictionary<string, IMatchedObject>();
            foreach (IMatchedObject obj in this)
                previous[obj.CollectionKey] = obj;

            Clear(false);
            NewMappedObjects.Clear();
            if (project.Options.DataLoadingObjects.LoadDataTables)
                Match(SqlObjClass.Table, MasterScripter.Tables, TargetScripter.Tables, Tables, UncomparableTables, previous);
            if (project.Options.DataLoadingObjects.LoadDataViews)
                Match(SqlObjClass.View, MasterScripter.Views, TargetScripter.Views, Views, UncomparableViews, previous);
            return true;
        }

        public bool MatchDataObjects()
        {
            return FillCatalog();
        }

        public bool MatchUnmatchedDataObjectsWithIgnoreCaseInDataNames()
        {
            bool saved = project.Options.DataComparison.IgnoreCaseInDataNames;
            project.Options.DataComparison.IgnoreCaseInDataNames = true;
            try
            {
                return FillCatalog();
            }
            finally
            {
                project.Options.DataComparison.IgnoreCaseInDataNames = saved;
            }
        }

        private void Match(SqlObjClass objectClass, IObjectsCollection masterObjects, IObjectsCollection targetObjects,
            IMatchedObjectsCollection comparable, IMatchedObjectsCollection uncomparable, Dictionary<string, IMatchedObject> previous)
        {
            StringComparison comparison = project.Options.DataComparison.IgnoreCaseInDataNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            List<ITabledObject> unmatchedTargets = new List<ITabledObject>();
            foreach (ISqlObject o in targetObjects)
                unmatchedTargets.Add((ITabledObject)o);

            foreach (ISqlObject o in masterObjects)
            {
                ITabledObject master = (ITabledObject)o;
                ITabledObject target = null;
                string[] mapping;
                customMappings.TryGetValue(MatchedObjectsCollection.BuildCollectionKey(objectClass, master.Owner, master.Name), out mapping);
                string targetOwner = mapping != null ? mapping[0] : GetTargetOwner(master.Owner);
                string targetName = mapping != null ? mapping[1] : master.Name;
                foreach (ITabledObject t in unmatchedTargets)
                {
                    if (string.Equals(t.Owner, targetOwner, comparison) && string.Equals(t.Name, targetName, comparison))
                    {
                        target = t;
                        break;
                    }
                }
                if (target == null)
                {
                    UnmappedObjects1.Add(master);
                    AddUncomparable(new CatalogDataObjectUncomparable(master, null, project, null), uncomparable);
                    continue;
                }
                unmatchedTargets.Remove(target);

                CatalogDataObject pair = objectClass == SqlObjClass.View
                    ? (CatalogDataObject)new CatalogDataView(master, target, project, false)
                    : new CatalogDataTable(master, target, project, false);
                if (pair.GetColumns().Length == 0 || pair.Key.ComparisonKeyColumns.Length == 0)
                {
                    AddUncomparable(new CatalogDataObjectUncomparable(master, target, project, pair.GetColumns().Length == 0 ? "No columns in common" : "No comparison key"), uncomparable);
                    continue;
                }
                IMatchedObject old;
                if (previous.TryGetValue(pair.CollectionKey, out old))
                {
                    pair.CheckedForComparison = old.CheckedForComparison;
                }
                else
                {
                    NewMappedObjects.Add(pair);
                }
                comparable.Add(pair);
                Add(pair);
            }

            foreach (ITabledObject target in unmatchedTargets)
            {
                UnmappedObjects2.Add(target);
                AddUncomparable(new CatalogDataObjectUncomparable(null, target, project, null), uncomparable);
            }
        }

        private void AddUncomparable(CatalogDataObjectUncomparable obj, IMatchedObjectsCollection uncomparable)
        {
            uncomparable.Add(obj);
            Uncomparable.Add(obj);
        }

        /// <summary>
        /// The owner that the schema mapping pairs with the master owner; the same name when
        /// none does.
        /// </summary>
        private string GetTargetOwner(string masterOwner)
        {
            foreach (OwnerMapping.OwnerMappingPair pair in SchemaMapping.OwnersMapList)
            {
                if (string.Equals(pair.Master, masterOwner, StringComparison.Ordinal))
                    return pair.Target;
            }
            return masterOwner;
        }

        public bool MapObjects(SqlObjClass objectClass, string ownerMaster, string nameMaster, string ownerTarget, string nameTarget, out string errorMessage)
        {
            errorMessage = null;
            if (objectClass != SqlObjClass.Table && objectClass != SqlObjClass.View)
            {
                errorMessage = "Only tables and views can be mapped.";
                return false;
            }
            customMappings[MatchedObjectsCollection.BuildCollectionKey(objectClass, ownerMaster, nameMaster)] = new[] { ownerTarget, nameTarget };
            return true;
        }

        public bool UnmapObjects(SqlObjClass objectClass, string ownerMaster, string nameMaster, string ownerTarget, string nameTarget)
        {
            return customMappings.Remove(MatchedObjectsCollection.BuildCollectionKey(objectClass, ownerMaster, nameMaster));
        }

        public void RestoreDefaultMap()
        {
            customMappings.Clear();
        }

        /// <summary>
        /// Mappings as the profile keeps them: the pairs of an ObjectsSelection section whose
        /// master and target names differ.
        /// </summary>
        public void ApplyMappings(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            foreach (XmlElement section in doc.SelectNodes("./ObjectsSelection"))
            {
                ulong type;
                if (!ulong.TryParse(section.GetAttribute("Type"), out type))
                    continue;
                foreach (XmlElement e in section.SelectNodes("object"))
                {
                    if (!e.HasAttribute("Name1") || !e.HasAttribute("Name2"))
                        continue;
                    string owner1 = e.GetAttribute("Owner1");
                    string name1 = e.GetAttribute("Name1");
                    string owner2 = e.GetAttribute("Owner2");
                    string name2 = e.GetAttribute("Name2");
                    if (owner1 == owner2 && name1 == name2)
                        continue;
                    string error;
                    MapObjects((SqlObjClass)type, owner1, name1, owner2, name2, out error);
                }
            }
        }

        /// <summary>
        /// Checks as the profile keeps them; each collection takes the section of its class.
        /// </summary>
        public void ApplyChecks(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return;
            foreach (IMatchedObjectsCollection collection in collectionsByObjectClass.Values)
                collection.CheckedAsXml = xml;
        }

        public void Clear(bool clearMapping)
        {
            Clear();
            Tables.Clear();
            Views.Clear();
            UncomparableTables.Clear();
            UncomparableViews.Clear();
            Uncomparable.Clear();
            Compared.Clear();
            UnmappedObjects1.Clear();
            UnmappedObjects2.Clear();
            if (clearMapping)
                customMappings.Clear();
        }

        public bool Reload(ArrayList objects)
        {
            foreach (IMatchedObject obj in objects)
            {
                obj.Compared = false;
            }
            return true;
        }

        /// <summary>
        /// A table whose rows a backup hands over in key order: one with a clustered primary key
        /// or unique index.
        /// </summary>
        public static bool IsTableWithClusteredKey(ITabledObject table)
        {
            IIndexedObject indexed = table as IIndexedObject;
            if (indexed == null)
                return false;
            foreach (ISqlIndexedConstraint index in indexed.Indexes)
            {
                if (index.IsClustered && index.IsUnique)
                    return true;
            }
            return false;
        }

        #endregion

        #region Progress

        public void SetProgress(IProgressInfo pi, IProgressInfo piSub, int maxStepCount)
        {
            progress = pi;
            subProgress = piSub;
            if (progress != null && progress.ProgressUpdate != null)
                progress.ProgressUpdate.StartStep(maxStepCount);
        }

        public void StageStart(ProgressStage stage, long countItems)
        {
            this.stage = stage;
            IProgressInfo current = subProgress ?? progress;
            if (current != null && current.ProgressUpdate != null)
                current.ProgressUpdate.StartStep((int)Math.Min(countItems, int.MaxValue));
        }

        public void UpdateProgress(string text)
        {
            IProgressInfo current = subProgress ?? progress;
            if (current != null && current.ProgressUpdate != null)
                current.ProgressUpdate.SetProgress();
        }

        #endregion

        #region Synchronize

        public bool Synchronize(Stream stream)
        {
            return Synchronize(stream, Encoding.Unicode);
        }

        public bool Synchronize(string fileName)
        {
            return Synchronize(fileName, Encoding.Unicode);
        }

        public bool Synchronize(out string script, bool isRollback = false)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                bool result = Synchronize(ms, Encoding.Unicode, isRollback);
                script = Encoding.Unicode.GetString(ms.ToArray());
                if (script.Length > 0 && script[0] == '\uFEFF')
                    script = script.Substring(1);
                return result;
            }
        }

        public bool Synchronize(string fileName, Encoding encoding, bool isRollback = false)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                return Synchronize(fs, encoding, isRollback);
            }
        }

        public bool Synchronize(Stream stream, Encoding encoding)
        {
            return Synchronize(stream, encoding, false);
        }

        /// <summary>
        /// Writes the script header, the statements of each compared object that goes into the
        /// script (in catalog order) and the closing part. isRollback swaps source and destination.
        /// </summary>
        private bool Synchronize(Stream stream, Encoding encoding, bool isRollback)
        {
            bool direction = project.Master2Target;
            if (isRollback)
                project.Master2Target = !direction;
            try
            {
                StreamWriter after = new StreamWriter(stream, encoding);
                StreamWriter before = new StreamWriter(new MemoryStream(), encoding);
                StageStart(ProgressStage.Synchronizing, Compared.Count);
                after.Write(SqlHelper.TSQLScriptHeaderTop(project));
                after.Write(SqlHelper.TSQLScriptHeaderBottom(project, isRollback));
                string destinationName = project.DestinationDatabase.DatabaseInfo.DatabaseName;
                if (project.Options.ScriptUse && !string.IsNullOrEmpty(destinationName))
                {
                    after.Write("USE " + SqlHelper.SquareQuoted(destinationName) + SqlHelper.CR + SqlHelper.Go);
                }
                string backup;
                string restore;
                project.BackupScript(out backup, out restore);
                after.Write(backup);
                after.Write(SqlHelper.ERRHNDL_HEADER);
                foreach (IMatchedObject obj in Compared)
                {
                    project.CheckCancel();
                    obj.Synchronize(before, after);
                    UpdateProgress(obj.Name);
                }
                after.Write(SqlHelper.ERRHNDL_FOOTER);
                after.Write(restore);
                after.Flush();
                return true;
            }
            finally
            {
                project.Master2Target = direction;
            }
        }

        #endregion
    }
}
