using System;
using System.Collections;
using System.IO;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using CatalogObject = SelsaRen.Diff.Engine.Db.CatalogObjects.CatalogObject;
using Exception = System.Exception;

namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Contains collections of database objects that describe database.
    /// </summary>
    public partial class StructureCatalog : IStructureCatalog, ICatalog, IMatchedObjectsCollection, ICollection, IEnumerable, IDisposable
    {
        #region Constructor
        internal StructureCatalog(CoreProject aProject)
        {
            CurrentProject = aProject;
            objects = new MatchedObjectsCollection();
            comparedObjects = new MatchedObjectsCollection();

            // One reload delegate is shared by all collections, so a reload raised by any
            // collection goes to ReloadLight.
            var reloadEvt = new DelegateOnReloadDictionary(ReloadLight);

            // Collections are created only for object classes present in the first database's
            // catalog, so the indexer returns null for any class missing there.
            foreach (var objType in CurrentProject.Database1.Catalog.CollectionsByObjectClass.Keys)
            {
                // Database extended properties always get a collection, even when
                // NeedLoadObjectClass would skip them.
                if (!NeedLoadObjectClass((SqlObjClass)objType)
                    && (long)objType != (long)SqlObjClass.Perm_DatabaseExtendedProperty) continue;

                var collection = new StructureCollection(SqlHelper.SqlObjClassFullNameMultiple((SqlObjClass)objType));
                collection.ObjectClass = (SqlObjClass)objType;

                // These two captions replace the name from SqlObjClassFullNameMultiple for classes
                // whose generated plural does not read well.
                if ((long)objType == (long)SqlObjClass.FullTextStopList)
                    collection.Caption = "Fulltext stoplists";
                else if ((long)objType == (long)SqlObjClass.Perm_DatabaseExtendedProperty)
                    collection.Caption = "Database extended properties";

                collection.CurrentProject = CurrentProject;
                collection.CanCompareObject += CanCompare;
                collection.OnReload += reloadEvt;

                CollectionsByObjectClass.Add(objType, collection);

                // Every class that gets a collection is switched on for loading here, which
                // overwrites any earlier Load setting for it.
                CurrentProject.Options.Load[(SqlObjClass)objType] = true;

                // A new collection starts with all its objects compared; CountComparedObjects
                // counts all of a collection's objects once CompareAll is set.
                collection.CompareAll = true;
            }

            // Collations are not supported right now
            CurrentProject.Options.Load[SqlObjClass.Perm_Collation] = false;
            // DataBaseRole and UserMapping aren't in use now
            CurrentProject.Options.Load[SqlObjClass.Perm_DataBaseRole] = false;
            // These classes are forced off after the loop, so they stay disabled even if the loop
            // switched them on.
            CurrentProject.Options.Load[SqlObjClass.Perm_UserMapping] = false;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Reloads structure with provided list of objects.
        /// </summary>
        /// <param name="objects">ArrayList of object keys.</param>
        public bool Reload(ArrayList objects)
        {
            // Reloads the given objects with the flag pair true, false; see the three-argument
            // overload for their meaning.
            return Reload(objects, true, false);
        }

        /// <summary>
        /// Generates the script into memory and returns it as text; script is empty when
        /// synchronization fails.
        /// </summary>
        public bool Synchronize(out string script)
        {
            script = "";
            var stream = new MemoryStream();
            var isSynchronized = Synchronize(stream);

            if (isSynchronized)
            {
                stream.Flush();
                // The stream is rewound because writing leaves the position at the end, where
                // ReadToEnd would return nothing.
                stream.Seek(0, SeekOrigin.Begin);
                // The reader must use the same Unicode encoding the one-argument
                // Synchronize(Stream) writes with, or the text is garbled.
                var sr = new StreamReader(stream, Encoding.Unicode);
                script = sr.ReadToEnd();
                sr.Close();
                stream.Close();
            }
            return isSynchronized;
        }

        public bool Synchronize(string filename)
        {
            return Synchronize(filename, Encoding.Unicode);
        }

        /// <summary>
        /// The file is created or truncated before the script is generated, so a failed run still
        /// leaves an empty or partial file.
        /// </summary>
        public bool Synchronize(string filename, Encoding encoding, bool isRollback = false)
        {
            var result = false;
            FileStream fileStream = null;
            // The rollback flag is stored before generation begins, so later steps of this run see
            // it.
            m_isRollback = isRollback;
            try
            {
                Logger.Info("Creating stream");
                fileStream = new FileStream(filename, FileMode.Create);
                Logger.Info("Stream created");

                Logger.Info("Generating script");
                result = Synchronize(fileStream, encoding, isRollback);

                // Flushing happens only on success; the close that follows still flushes buffered
                // data.
                if (result)
                    fileStream.Flush();

                if (fileStream != null) fileStream.Close();
            }
            catch (UnauthorizedAccessException e)
            {
                // Access failures are reported to the project and then rethrown with the file name
                // as the message.
                CurrentProject.Message(e.Message +" Try to run command prompt as administrator");
                throw new UnauthorizedAccessException(filename, e);
            }
            catch (EOpenFileStreamException e)
            {
                CurrentProject.Message(e.Message);
                throw new EOpenFileStreamException(filename, e);
            }
            catch(Exception ex)
            {
                // Other exceptions are logged and swallowed, so the caller sees only a false
                // result, and the file stream is not closed on this path.
                Logger.Exception(ex);
            }

            return result;
        }

        public bool Synchronize(Stream stream)
        {
            // Defaults to Unicode, matching the file overload and the string overload's reader.
            return Synchronize(stream, Encoding.Unicode);
        }
        #endregion

        #region Properties IStructureCatalog
        /// <summary>
        /// Gets the collection of application roles.
        /// </summary>
        /// <value>The collection of application roles.</value>
        public IMatchedObjectsCollection AppRoles => this[SqlObjClass.Perm_AppRole];

        /// <summary>
        /// Gets collection of data types.
        /// </summary>
        /// <value>The collection of data types.</value>
        public IMatchedObjectsCollection DataTypes => this[SqlObjClass.Perm_DataType];

        /// <summary>
        /// Gets collection of defaults.
        /// </summary>
        /// <value>The collection of defaults.</value>
        public IMatchedObjectsCollection Defaults => this[SqlObjClass.Perm_Default];

        /// <summary>
        /// The filter is created once and never replaced; callers change its settings in place.
        /// </summary>
        public DiffItem DifferencesFilter { get; } = new DiffItem(true);

        /// <summary>
        /// Gets collection of functions.
        /// </summary>
        /// <value>The collection of functions.</value>
        public IMatchedObjectsCollection Functions => this[SqlObjClass.Perm_Function];

        /// <summary>
        /// Gets flag indicating whether objects are being reloaded.
        /// </summary>
        /// <value><strong>True</strong> if reload is in progress.</value>
        public bool IsRecompare { get; set; }

        /// <summary>
        /// Gets collection of database mixed roles.
        /// </summary>
        /// <value>The collection which describes mixed roles in database.</value>
        public IMatchedObjectsCollection MixedRoles => this[SqlObjClass.Perm_AppRole];

        /// <summary>
        /// Need to use when source and destination are the same, because removing dependencies is taking a a lot of time and doesn't produce results
        /// </summary>
        public bool NeedInvestigateOrderAndDependencies
        {
            // Only GUI mode accepts changes; in other modes the value stays true.
            set { if (CoreProject.IsGuiMode) needInvestigateOrderAndDependencies = value; }
        }

        /// <summary>
        /// Gets collection of procedures.
        /// </summary>
        /// <value>The collection of procedures.</value>
        public IMatchedObjectsCollection Procedures => this[SqlObjClass.Perm_Proc];

        /// <summary>
        /// Gets collection of database roles.
        /// </summary>
        /// <value>The collection which describes custom database roles in database.</value>
        public IMatchedObjectsCollection Roles => this[SqlObjClass.Perm_AppRole];

        /// <summary>
        /// Gets collection of rules.
        /// </summary>
        /// <value>The collection of rules.</value>
        public IMatchedObjectsCollection Rules => this[SqlObjClass.Perm_Rule];

        /// <summary>
        /// Gets collection of tables.
        /// </summary>
        /// <value>The collection of tables.</value>
        public IMatchedObjectsCollection Tables => this[SqlObjClass.Perm_Table];

        /// <summary>
        /// Gets collection of triggers.
        /// </summary>
        /// <value>The collection of triggers.</value>
        public IMatchedObjectsCollection Triggers => this[SqlObjClass.Perm_Trigger];

        /// <summary>
        /// Gets collection of database users.
        /// </summary>
        /// <value>The collection which describes users in database.</value>
        public IMatchedObjectsCollection Users => this[SqlObjClass.Perm_User];

        /// <summary>
        /// Gets collection of database views.
        /// </summary>
        /// <value>The collection which describes views in database.</value>
        public IMatchedObjectsCollection Views => this[SqlObjClass.Perm_View];

        /// <summary>
        /// Gets collection by its type.
        /// </summary>
        /// <param name="objectType">The object class code of the collection.</param>
        /// <returns>
        /// The requested collection.
        /// </returns>
        public IMatchedObjectsCollection CollectionByType(SqlObjClass objectType)
        {
            return this[objectType];
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets collection which contains objects which were compared.
        /// </summary>
        /// <value>Collection which contains objects which were compared.</value>
        public IMatchedObjectsCollection Compared => comparedObjects;

        /// <summary>
        /// Gets the catalog collection for the specified object class.
        /// </summary>
        /// <value>Catalog collection specified by object class.</value>
        public IMatchedObjectsCollection this[SqlObjClass objectClass]
        {
            get
            {
                // Returns null for classes without a collection; those may have been skipped in
                // the constructor.
                if (CollectionsByObjectClass.ContainsKey(objectClass))
                    return CollectionsByObjectClass[objectClass] as MatchedObjectsCollection;
                return null;
            }
        }

        /// <summary>
        /// Gets flat collection of objects that are loaded from the catalog from database.
        /// </summary>
        /// <value>Instance of CatalogCollection that represents collection of loaded objects.</value>
        public IMatchedObjectsCollection Objects => objects;

        /// <summary>
        /// Gets count of objects, which will be reloaded with current settings
        /// </summary>
        /// <value>
        /// /// The count of reloaded items.
        /// </value>
        public int CountReloadedItems
        {
            get
            {
                // Fixed estimate: 130 items at compatibility level SQL90 or above, otherwise 40.
                return CurrentProject.ComparisonCompatibilityLevel >= CompatibilityLevel.SQL90 ?
                    130 : 40;
            }
        }

        /// <summary>
        ///  Gets count of objects compared
        /// </summary>
        /// <returns>
        ///   Number of objects compared
        /// </returns>
        public int CountComparedObjects
        {
            get
            {
                int countComparedObjects = 0;

                // A non-empty collection counts in full, not just its checked objects, when it
                // compares all or has at least one object checked.
                foreach (MatchedObjectsCollection thisCollection in CollectionsByObjectClass.Values)
                    if (thisCollection.Count > 0)
                        if (thisCollection.CompareAll || thisCollection.CountCheckedForComparison > 0)
                            countComparedObjects += thisCollection.Count;
                
                return countComparedObjects;
            }
        }

        /// <summary>
        /// Gets count of records that are inserted into work table that represent script folder. 
        /// </summary>
        /// <value>Integer that represents count of records to be inserted to work table that represents script folder.</value>
        public int CountScriptFolderItems
        {
            get
            {
                var result = 0;

                var dbType = CurrentProject.Database1.DatabaseInfo.DiffSourceType;

                // Each side loaded from a file or folder adds 24 work-table records, so the total
                // is 0, 24 or 48.
                if (dbType == DiffDataSourceType.File || dbType == DiffDataSourceType.Folder)
                    result += 24;

                dbType = CurrentProject.Database2.DatabaseInfo.DiffSourceType;

                if (dbType == DiffDataSourceType.File || dbType == DiffDataSourceType.Folder)
                    result += 24;

                return result;
            }
        }

        /// <summary>
        /// Starts as an empty array rather than null, so callers can enumerate it before a
        /// synchronization fills it.
        /// </summary>
        public CatalogObject[] AllObjectsForSync { get; private set; } = new CatalogObject[0];

        public DelegateAddModificationScript AddModificationScript { get; set; }

        public DelegateAddModificationScript AddModificationScriptOnStart { get; set; }

        public CatalogObject[] DependentObjects { get; private set; } = new CatalogObject[0];
       
        public CatalogObject[] ObjectsCheckedForSync { get; private set; } = new CatalogObject[0];

        public OwnerFilter OwnersFilter { get; } = new OwnerFilter();

        public OwnerMapping OwnersMap { get; } = new OwnerMapping();

        /// <summary>
        /// Keys are SqlObjClass values and values are StructureCollection instances; 29 is only the
        /// initial capacity.
        /// </summary>
        public Hashtable CollectionsByObjectClass { get; } = new Hashtable(29);
        internal CoreProject CurrentProject { get; }

        internal ScriptActionsList UnbindSchemaBindingActions { get; } = new ScriptActionsList();
        #endregion
        #region Private declarations
        readonly MatchedObjectsCollection comparedObjects;
        Hashtable dependentObjectsChecks = new Hashtable();
        readonly MatchedObjectsCollection objects;
        Hashtable checkedObjectList;
        Exception destinationReloadException;
        bool destinationReloadResult = true;
        bool m_isRollback;
        bool needInvestigateOrderAndDependencies = true;
        Exception sourceReloadException;
        bool sourceReloadResult = true;
        #endregion

        public string SyncMessage { get; set; } = strings.Synchronizing2;
    }
}
