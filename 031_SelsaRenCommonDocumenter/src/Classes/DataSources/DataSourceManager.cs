/*
 * Keeps one in-memory list of documentation data sources, such as database engines, servers, SSIS
 * packages, SSAS, SSRS, Tableau, SharePoint and database snapshots, and builds, finds, counts,
 * removes, loads and saves them. The Add methods create or reuse a source, optionally call
 * Initialize with the project, append it to the list and raise DataSourcesChangedr. The read-only
 * and count properties are computed fresh from that list on each access.
 * MarkResetStateForDataSources records a snapshot that ResetDataSources later restores.
 * LoadDataSources and SaveDataSources write and read the same DataSources/DataSource XML layout,
 * with integer Type and Version attributes.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Objects.SharePoint;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using SharePointInstance = SelsaRen.Common.Documenter.Classes.Objects.SharePoint.SharePointInstance;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    public class DataSourceManager
    {
        /// <summary>
        /// The master list behind every property and lookup in this class. The filtered properties
        /// build copies from it, while DataSources wraps it directly.
        /// </summary>
        private readonly List<DataSource> m_dataSources = new List<DataSource>();

        private static List<SsrsItem> m_ssrsItems = new List<SsrsItem>();

        public DataSourceManager() { }

        /// <summary>
        /// Membership snapshot taken by MarkResetStateForDataSources, which ResetDataSources
        /// restores. ClearDataSources empties it, so a reset after a clear has nothing to bring
        /// back.
        /// </summary>
        private List<DataSource> m_resetDataSources = new List<DataSource>();

        /// <summary>
        /// Raised only through RefreshedDataSource, with the refreshed source in the event
        /// arguments.
        /// </summary>
        public event EventHandler<ExtendedEventArgs<DataSource>> DataSourceRefreshed;

        /// <summary>
        /// Raised through DoDataSourcesChanged whenever the list's membership or a source's setup
        /// changes through the add, clear, load, initialize and update paths.
        /// </summary>
        public event EventHandler<EventArgs> DataSourcesChangedr;

        /// <summary>
        /// Raised only through ChangedDataSourceSelection.
        /// </summary>
        public event EventHandler<ExtendedEventArgs<DataSource>> DataSourceSelectionChanged;

        /// <summary>
        /// Counts by runtime type, so subclasses of DataSourceDatabaseEngine are counted too,
        /// whatever their SourceType value is.
        /// </summary>
        public int DatabaseEnginesCount
        {
            get
            {
                int nCount = 0;

                if (m_dataSources != null)
                {
                    foreach (DataSource dataSource in m_dataSources)
                    {
                        if (dataSource is DataSourceDatabaseEngine)
                        {
                            nCount++;
                        }
                    }

                    return nCount;
                }

                return 0;
            }
        }

        /// <summary>
        /// AsReadOnly wraps the live list rather than copying it, so later adds and removes show
        /// through this collection.
        /// </summary>
        public ReadOnlyCollection<DataSource> DataSources
        {
            get { return m_dataSources.AsReadOnly(); }
        }

        /// <summary>
        /// Unlike DataSources, this and the other filtered properties return a new snapshot list on
        /// each call.
        /// </summary>
        public ReadOnlyCollection<DataSource> DbDataSources
        {
            get
            {
                return m_dataSources.Where(ds => ds.IsDb()).ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Sums ItemsForAnalyze across all sources, so a single source with at least one item is
        /// enough for true. An empty list gives false.
        /// </summary>
        public bool HasSelectedDataSource
        {
            get
            {
                int count = 0;
                foreach (DataSource source in m_dataSources)
                {
                    count += source.Selection.ItemsForAnalyze.Count;
                }
                return count > 0;
            }
        }

        private static DataSourceManager s_instance;

        /// <summary>
        /// Created on first access and then reused. The public constructor still lets callers make
        /// separate managers that do not share this list.
        /// </summary>
        public static DataSourceManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DataSourceManager();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Runtime-type test, in the same way as DatabaseEnginesCount.
        /// </summary>
        public int ServerEnginesCount
        {
            get
            {
                int nCount = 0;

                if (m_dataSources != null)
                {
                    foreach (DataSource dataSource in m_dataSources)
                    {
                        if (dataSource is DataSourceServerEngine)
                        {
                            nCount++;
                        }
                    }

                    return nCount;
                }

                return 0;
            }
        }

        /// <summary>
        /// The getter returns a new Collection copied from the list, so adding to it does not
        /// change the manager.
        /// </summary>
        public Collection<DataSource> SharePointDataSources
        {
            get
            {
                return new Collection<DataSource>(m_dataSources.Where(ds => ds.IsSharePoint()).ToList());
            }
            // The assigned value is not read. Any assignment, including null, shuts down and
            // removes every SharePoint source and then raises DataSourcesChangedr once.
            set
            {
                // ToList takes a copy first so that Remove inside the loop does not change the
                // sequence being enumerated.
                foreach (DataSource dataSource in m_dataSources.Where(ds => ds.IsSharePoint()).ToList())
                {
                    dataSource.Shutdown();
                    m_dataSources.Remove(dataSource);
                }
                DoDataSourcesChanged();
            }
        }

        public ReadOnlyCollection<DataSource> SqlServerDataSources
        {
            get
            {
                return m_dataSources.Where(ds => ds.IsServerEngine()).ToList().AsReadOnly();
            }
        }

        public ReadOnlyCollection<DataSource> SsasDataSources
        {
            get
            {
                return m_dataSources.Where(ds => ds.IsSsas()).ToList().AsReadOnly();
            }
        }

        public ReadOnlyCollection<DataSource> SsisDataSources
        {
            get { return m_dataSources.Where(ds => ds.IsSsis()).ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Counts three concrete classes by runtime type. Compare TotalPackageSourceCount, which
        /// tests SourceType values instead.
        /// </summary>
        public int SsisDataSourcesCount
        {
            get
            {
                int nCount = 0;

                if (m_dataSources != null)
                {
                    foreach (DataSource dataSource in m_dataSources)
                    {
                        if (dataSource is DataSourceSqlServerPackage
                            || dataSource is DataSourceSsisPackage
                            || dataSource is DataSourcePackageFiles)
                        {
                            nCount++;
                        }
                    }

                    return nCount;
                }

                return 0;
            }
        }

        public ReadOnlyCollection<DataSource> SsrsDataSources
        {
            get
            {
                return m_dataSources.Where(ds => ds.IsSsrs()).ToList().AsReadOnly();
            }
        }

        public ReadOnlyCollection<DataSource> TableauDataSources
        {
            get
            {
                return m_dataSources.Where(ds => ds.IsTableau()).ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Relies on the IsDatabase extension on SourceType, which is different from the
        /// runtime-type test in DatabaseEnginesCount.
        /// </summary>
        public int TotalDatabaseSourceCount
        {
            get
            {
                int count = 0;

                foreach (DataSource source in m_dataSources)
                {
                    if (source.SourceType.IsDatabase())
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Exact equality against seven SourceType values, so a combined flag value matches none of
        /// them.
        /// </summary>
        public int TotalPackageSourceCount
        {
            get
            {
                int count = 0;

                foreach (DataSource source in m_dataSources)
                {
                    if (source.SourceType == SourceType.SSIS || source.SourceType == SourceType.Package
                        || source.SourceType == SourceType.SQLServerPackage || source.SourceType == SourceType.SSISDBCatalog
                        || source.SourceType == SourceType.SsisProjectFile || source.SourceType == SourceType.SsisCompiledProjectFile
                        || source.SourceType == SourceType.SsisSolutionFile)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        public int TotalSharePointSourceCount
        {
            get
            {
                int count = 0;

                foreach (DataSource source in m_dataSources)
                {
                    // Bitwise test: a source counts if its SourceType shares any bit with
                    // SharePointFarm.
                    if ((source.SourceType & SourceType.SharePointFarm) != 0)
                        count++;
                }

                return count;
            }
        }

        public int TotalSsasSourceCount
        {
            get
            {
                int count = 0;

                foreach (DataSource source in m_dataSources)
                {
                    if ((source.SourceType & SourceType.Ssas) != 0)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Each of the three SSRS bits is tested separately, so one source can add more than one. A
        /// SourceType carrying both the SsrsLocal and SsrsNativeWeb bits adds 2.
        /// </summary>
        public int TotalSsrsSourceCount
        {
            get
            {
                int count = 0;

                foreach (DataSource source in m_dataSources)
                {
                    if ((source.SourceType & SourceType.SsrsLocal) != 0)
                    {
                        count++;
                    }
                    if ((source.SourceType & SourceType.SsrsNativeWeb) != 0)
                    {
                        count++;
                    }
                    if ((source.SourceType & SourceType.SsrsSharePoint) != 0)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        public int TotalTableauSourceCount
        {
            get
            {
                int count = 0;

                foreach (DataSource source in m_dataSources)
                {
                    if ((source.SourceType & SourceType.Tableau) != 0)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Element and attribute names shared by SaveDataSources, LoadDataSources and
        /// OldLoadDataSources. Renaming one changes which existing files can be read.
        /// </summary>
        const string XML_DATA_SOURCES = "DataSources";

        const string XML_DATA_SOURCE = "DataSource";

        const string XML_TYPE = "Type";

        const string XML_VERSION = "Version";

        const string XML_LOGON = "Logon";

        const string XML_OPTIONS_PROFILE = "OptionsProfile";

        /// <summary>
        /// Keeps at most one DbSnapshot source. The first call creates it with a single snapshot
        /// for path. Later calls append the file to that same source and ignore
        /// initializeDataSource.
        /// </summary>
        public DataSource AddDatabaseSnapshot(string path, DocProject project, bool initializeDataSource, DocOptions commonOptions)
        {
            var match = GetDataSource(SourceType.DbSnapshot);
            if (match.Count == 0)
            {
                var addedSource = new DataSourceDatabaseSnapshot(
                                        new List<DbSnapshot>() { new DbSnapshot(path, commonOptions) },
                                        new DocConnectionInfo() { Type = SourceType.DbSnapshot });

                if (initializeDataSource)
                {
                    addedSource.Initialize(project);
                }

                m_dataSources.Add(addedSource);
                DoDataSourcesChanged();
                return addedSource;
            }
            else
            {
                // The match comes from an exact DbSnapshot type test, so this cast expects the
                // DbSnapshot source to be a DataSourceDatabaseSnapshot.
                var foundSource = match[0] as DataSourceDatabaseSnapshot;
                foundSource.AddSnapshotFromFile(path, commonOptions, false);
                DoDataSourcesChanged();
                return foundSource;
            }
        }

        /// <summary>
        /// Appends without a duplicate check, without Initialize and without raising
        /// DataSourcesChangedr.
        /// </summary>
        public void AddDataSource(DataSource ds)
        {
            m_dataSources.Add(ds);
        }

        /// <summary>
        /// For non-package types, a source with the same type and the same normalized server name
        /// blocks the add, and the method returns null with no change. Package entries are merged
        /// into one DataSourcePackageFiles.
        /// </summary>
        public DataSource AddDataSource(DocProject project, DocConnectionInfo dbInfo, bool initializeDataSource)
        {
            //add foreach everything but package
            if (dbInfo.Type != SourceType.Package)
            {
                DataSource foundSource = FindDataSource(dbInfo.Type, dbInfo.ServerName);

                if (foundSource == null)
                {
                    // The private factory returns null for types it has no case for, such as
                    // SsrsLocal or DbSnapshot. The method then returns null and adds nothing.
                    DataSource addedSource = CreateDataSource(dbInfo);

                    if (addedSource != null)
                    {
                        if (initializeDataSource)
                        {
                            addedSource.Initialize(project);
                        }

                        m_dataSources.Add(addedSource);
                        DoDataSourcesChanged();
                    }

                    return addedSource;
                }
                else
                {
                    return null;
                }
            }

            //add only a single DataSourcePackageFiles instance
            if (GetDataSource(SourceType.Package).Count == 0)
            {
                DataSource addedSource = CreateDataSource(dbInfo);

                if (initializeDataSource)
                {
                    addedSource.Initialize(project);
                }

                m_dataSources.Add(addedSource);
                DoDataSourcesChanged();
                return addedSource;
            }
            else
            {
                // The existing package source is extended in place. No DataSourcesChangedr is
                // raised in this branch, and initializeDataSource is ignored.
                DataSourcePackageFiles foundSource = (DataSourcePackageFiles)GetDataSource(SourceType.Package)[0];
                foundSource.AddPackages(dbInfo);
                return foundSource;
            }
        }
        /// <summary>
        /// Deduplicates on ServerEngine plus server name. Sets sess.Type to ServerEngine on the
        /// caller's object before building the source, so that object stays changed after the call.
        /// </summary>
        public DataSource AddServer(DocProject project, DocConnectionInfo sess, SelsaRen.Common.ServerLoader.Loader loader, bool initializeDataSource)
        {
            if (FindDataSource(SourceType.ServerEngine, sess.ServerName) == null)
            {
                sess.Type = SourceType.ServerEngine;
                DataSource addedSource = new DataSourceServerEngine(sess, loader);
                if (addedSource != null)
                {
                    if (initializeDataSource)
                    {
                        addedSource.Initialize(project);
                    }

                    m_dataSources.Add(addedSource);
                    DoDataSourcesChanged();
                }
                return addedSource;
            }
            return null;
        }

        /// <summary>
        /// Adds a new source on every call. No duplicate check is made here, unlike AddDataSource
        /// and AddServer.
        /// </summary>
        public DataSource AddSharePointDataSource(DocProject project, DocConnectionInfo dbInfo, SharePointInstance sharePointInstance, bool initializeDataSource)
        {
            var addedSource = new DataSourceSharePointServer(dbInfo)
                                            {
                                                Server = sharePointInstance
                                            };

            if (initializeDataSource)
            {
                addedSource.Initialize(project);
            }

            m_dataSources.Add(addedSource);
            DoDataSourcesChanged();
            return addedSource;
        }

        /// <summary>
        /// Like AddSharePointDataSource: a new SSAS source on every call, with the given instance
        /// attached as Server.
        /// </summary>
        public DataSource AddSsasDataSource(DocProject project, DocConnectionInfo dbInfo, SsasInstance ssasInstance, bool initializeDataSource)
        {
            var addedSource = new DataSourceSsas(dbInfo)
                                            {
                                                Server = ssasInstance
                                            };

            if (initializeDataSource)
            {
                addedSource.Initialize(project);
            }

            m_dataSources.Add(addedSource);
            DoDataSourcesChanged();
            return addedSource;
        }

        /// <summary>
        /// Package entries go to AddSsisPackage's single shared source. Other types are
        /// deduplicated by type plus server name. Only the four types in the switch produce a
        /// source; any other type returns null.
        /// </summary>
        public DataSource AddSsisDataSource(DocProject project, DocConnectionInfo dbInfo, PackageContainer packageContainer, bool initializeDataSource)
        {
            if (dbInfo.Type == SourceType.Package)
            {
                return AddSsisPackage(project, dbInfo, initializeDataSource);
            }

            if (FindDataSource(dbInfo.Type, dbInfo.ServerName) == null)
            {
                DataSource addedSource = null;

                switch (dbInfo.Type)
                {
                    case SourceType.SQLServerPackage:
                        addedSource = new DataSourceSqlServerPackage(dbInfo)
                        {
                            SsisPackageContainer = packageContainer
                        };
                        break;
                    case SourceType.SSISDBCatalog:
                        addedSource = new DataSourceSsisDbCatalogPackage(dbInfo)
                        {
                            SsisPackageContainer = packageContainer
                        };
                        break;
                    case SourceType.SSIS:
                        addedSource = new DataSourceSsisPackage(dbInfo)
                        {
                            SsisPackageContainer = packageContainer
                        };
                        break;
                    case SourceType.SsisProjectFile:
                        addedSource = new DataSourceSsisProject(dbInfo.PackagePath, dbInfo)
                        {
                            SsisPackageContainer = packageContainer
                        };
                        break;
                    case SourceType.Package:
                        break;
                }

                if (addedSource != null)
                {
                    if (initializeDataSource)
                    {
                        addedSource.Initialize(project);
                    }

                    m_dataSources.Add(addedSource);
                    DoDataSourcesChanged();
                    return addedSource;
                }
            }
            return null;
        }

        /// <summary>
        /// Routes by dbInfo.Type: SsrsNativeWeb and SsrsSharePoint each get their own single
        /// source, and every other type goes to the SsrsLocal source. ssrsInstance must not be
        /// null, because its SsrsItems are read directly.
        /// </summary>
        public DataSource AddSsrsDataSource(DocProject project, DocConnectionInfo dbInfo, SsrsInstance ssrsInstance,
                                                                                        bool initializeDataSource)
        {
            if (dbInfo.Type == SourceType.SsrsNativeWeb)
            {
                return AddSsrsItemsFromNative(ssrsInstance.SsrsItems, dbInfo, project, initializeDataSource);
            }
            else if (dbInfo.Type == SourceType.SsrsSharePoint)
            {
                return AddSsrsItemsFromSharePoint(ssrsInstance.SsrsItems, dbInfo, project, initializeDataSource);
            }
            else
            {
                return AddSsrsItems(ssrsInstance.SsrsItems, dbInfo, project, initializeDataSource);
            }
        }

        /// <summary>
        /// Adds a new Tableau source on every call, attaching the given instance as Server.
        /// </summary>
        public DataSource AddTableauDataSource(DocProject project, DocConnectionInfo dbInfo, TableauInstance tableauInstance,
                                                                                            bool initializeDataSource)
        {
            var addedSource = new DataSourceTableau(dbInfo)
                                            {
                                                Server = tableauInstance
                                            };

            if (initializeDataSource)
            {
                addedSource.Initialize(project);
            }

            m_dataSources.Add(addedSource);
            DoDataSourcesChanged();
            return addedSource;
        }

        public void ChangedDataSourceSelection(DataSource source)
        {
            if (DataSourceSelectionChanged != null)
            {
                DataSourceSelectionChanged(this, new ExtendedEventArgs<DataSource>(source));
            }
        }

        /// <summary>
        /// Every source is first copied to the project and then re-initialized as a side effect of
        /// this check. The result of CopyToProject is not examined. The returned reports are
        /// flattened across all sources.
        /// </summary>
        public ReadOnlyCollection<DataSourceCorrectnessReport> CheckDataSourceCorrectness(DocProject project)
        {
            List<DataSourceCorrectnessReport> reports = new List<DataSourceCorrectnessReport>();

            foreach (DataSource source in m_dataSources)
            {
                source.CopyToProject();
                source.Initialize(project);
                reports.AddRange(source.CheckCorrectness().Reports);
            }

            return reports.AsReadOnly();
        }

        /// <summary>
        /// Each source is shut down before the list is emptied. The reset snapshot is cleared too,
        /// and a full garbage collection is forced before listeners are notified.
        /// </summary>
        public void ClearDataSources()
        {
            foreach (DataSource source in m_dataSources)
            {
                source.Shutdown();
            }
            m_dataSources.Clear();
            m_resetDataSources.Clear();
            System.GC.Collect();

            DoDataSourcesChanged();
        }

        public void ConnectDataSources()
        {
            foreach (DataSource source in m_dataSources)
            {
                ConnectOneDataSource(source);
            }
        }

        /// <summary>
        /// Calls CheckConnection only for sources not yet marked Connected, so repeated calls skip
        /// sources that are already connected.
        /// </summary>
        public static void ConnectOneDataSource(DataSource dataSource)
        {
            if (!dataSource.Connected)
            {
                dataSource.CheckConnection();
            }
        }

        /// <summary>
        /// Tries every source even after one fails. The result is false if any copy failed, and
        /// true for an empty list.
        /// </summary>
        public bool CopyDataSourcesToProject()
        {
            bool copied = true;

            foreach (DataSource source in DataSources)
            {
                if (!source.CopyToProject())
                {
                    copied = false;
                }
            }

            return copied;
        }

        /// <summary>
        /// Builds an empty source for deserialization. The SSAS and Tableau family values each map
        /// to a single class. Any value without a case throws ArgumentException.
        /// </summary>
        public static DataSource CreateDataSource(SourceType type)
        {
            switch (type)
            {
                case SourceType.DbEngine:
                    return new DataSourceDatabaseEngine();
                case SourceType.ServerEngine:
                    return new DataSourceServerEngine();
                case SourceType.Package:
                    return new DataSourcePackageFiles();
                case SourceType.SQLServerPackage:
                    return new DataSourceSqlServerPackage();
                case SourceType.SSISDBCatalog:
                    return new DataSourceSsisDbCatalogPackage();
                case SourceType.SSIS:
                    return new DataSourceSsisPackage();
                case SourceType.SsasMultidimensional:
                case SourceType.SsasTabular:
                case SourceType.Ssas:
                    return new DataSourceSsas();
                case SourceType.TableauServer:
                case SourceType.TableauOnline:
                case SourceType.Tableau:
                    return new DataSourceTableau();
                case SourceType.SsrsLocal:
                    return new DataSourceSsrsLocal();
                case SourceType.SsrsNativeWeb:
                    return new DataSourceSsrsFromNative();
                case SourceType.SsrsSharePoint:
                    return new DataSourceSsrsFromSharePoint();
                case SourceType.SsisProjectFile:
                    return new DataSourceSsisProject();
                case SourceType.DbSnapshot:
                    return new DataSourceDatabaseSnapshot();
                case SourceType.SharePointFarm:
                    return new DataSourceSharePointServer();
                default:
                    throw new ArgumentException("Creating of new source type is not yet supported");
            }
        }

        /// <summary>
        /// Interprets a stored integer type. For projects saved before version 2016.2, the old
        /// numbering 0–3 is used, and any other number falls through to the exception. Newer
        /// projects cast the integer to SourceType.
        /// </summary>
        public static DataSource CreateDataSource(int type, DocProject project)
        {
            if (IsLegacyDataSource(project.SavedVersionMajor, project.SavedVersionMinor))
            {
                switch (type)
                {
                    case 0:
                        return new DataSourceDatabaseEngine();
                    case 1:
                        return new DataSourceSsisPackage();
                    case 2:
                        return new DataSourcePackageFiles();
                    case 3:
                        return new DataSourceSqlServerPackage();
                }
            }
            else
            {
                return CreateDataSource((SourceType)type);
            }
            throw new ArgumentException("Creating of new source type is not yet supported");
        }

        /// <summary>
        /// Rebuilds the list from project.Sources without initializing anything, so sources load
        /// lazily. Duplicates are dropped silently, because AddDataSource returns null for them.
        /// </summary>
        public void CreateDataSources(DocProject project)
        {
            ClearDataSources();

            List<DocConnectionInfo> packs = new List<DocConnectionInfo>();

            foreach (DocConnectionInfo dbInfo in project.Sources)
            {
                //default values           
                dbInfo.Connected = false;

                //lazy load
                if (dbInfo.Type != SourceType.Package)
                {
                    AddDataSource(project, dbInfo, false);
                }
                else
                {
                    packs.Add(dbInfo);
                }
            }

            //remove unexisting file paths
            List<DocConnectionInfo> unexisting = new List<DocConnectionInfo>();
            foreach (DocConnectionInfo info in packs)
            {
                if (!File.Exists(info.PackagePath))
                {
                    unexisting.Add(info);
                }
            }
            foreach (DocConnectionInfo info in unexisting)
            {
                // Package entries whose PackagePath no longer exists on disk are discarded. The
                // rest are combined into one DataSourcePackageFiles. If none remain, no package
                // source is added.
                packs.Remove(info);
            }

            //add package
            if (packs.Count > 0)
            {
                //lazy load
                DataSourcePackageFiles addedSource = new DataSourcePackageFiles(packs);
                m_dataSources.Add(addedSource);
                DoDataSourcesChanged();
            }
        }

        /// <summary>
        /// Exact equality, so a source whose SourceType combines several flags does not match a
        /// single flag.
        /// </summary>
        public bool ExistsDataSourceOfType(SourceType type)
        {
            foreach (DataSource source in this.m_dataSources)
            {
                if (source.SourceType == type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first source whose Contains accepts dbInfo. The meaning of a match is
        /// decided by each source class.
        /// </summary>
        public DataSource FindDataSource(DocConnectionInfo dbInfo)
        {
            foreach (DataSource source in this.m_dataSources)
            {
                if (source.Contains(dbInfo))
                {
                    return source;
                }
            }
            return null;
        }

        /// <summary>
        /// Membership test through List.Contains, so it uses the source's Equals. It returns the
        /// argument itself, not the stored instance.
        /// </summary>
        public DataSource FindDataSource(DataSource source)
        {
            if (m_dataSources.Contains(source))
            {
                return source;
            }

            return null;
        }

        /// <summary>
        /// Both names go through GetFullSourceName, so ".\SQL" and "(local)\SQL" match
        /// "MACHINE\SQL" on a machine named MACHINE. The comparison ignores case under the current
        /// culture.
        /// </summary>
        public DataSource FindDataSource(SourceType type, string name)
        {
            name = GetFullSourceName(name);
            foreach (DataSource source in m_dataSources)
            {
                string curName = GetFullSourceName(source.Name);
                if (source.SourceType == type && curName.Equals(
                    name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return source;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first source of any type with no items for analysis, or null.
        /// </summary>
        public DataSource FindDataSourceWithNoSelections()
        {
            foreach (DataSource source in m_dataSources)
            {
                if (source.Selection.ItemsForAnalyze.Count == 0)
                {
                    return source;
                }
            }
            return null;
        }

        /// <summary>
        /// Written only by the package branch of FindDataSourceWithNoSelections: the number of
        /// package-type sources that already have selections.
        /// </summary>
        int m_selectedDataSources = 0;

        /// <summary>
        /// The database, SSAS, Tableau and SSRS branches return the first empty source of their
        /// family. The SSRS branch tests only the SsrsLocal bit.
        /// </summary>
        public DataSource FindDataSourceWithNoSelections(SourceType forSourceType)
        {
            if (forSourceType.IsDatabase())
            {
                foreach (DataSource source in m_dataSources)
                {
                    if (source.SourceType.IsDatabase() && source.Selection.ItemsForAnalyze.Count == 0)
                    {
                        return source;
                    }
                }
            }
            else if (forSourceType.IsSsas())
            {
                foreach (DataSource source in m_dataSources)
                {
                    if (((source.SourceType & SourceType.Ssas) != 0)
                            && source.Selection.ItemsForAnalyze.Count == 0)
                    {
                        return source;
                    }
                }
            }
            else if (forSourceType.IsTableau())
            {
                foreach (DataSource source in m_dataSources)
                {
                    if (((source.SourceType & SourceType.Tableau) != 0)
                            && source.Selection.ItemsForAnalyze.Count == 0)
                    {
                        return source;
                    }
                }
            }
            else if (forSourceType.IsSsrs())
            {
                foreach (DataSource source in m_dataSources)
                {
                    if (((source.SourceType & SourceType.SsrsLocal) != 0)
                            && source.Selection.ItemsForAnalyze.Count == 0)
                    {
                        return source;
                    }
                }
            }
            else
            {
                // Package family: an empty source is returned only when no package-type source has
                // any selection. For example, with two SSIS sources, one having 3 selected items
                // and one having 0, the count is 1 and the method returns null.
                m_selectedDataSources = 0;
                List<DataSource> empty = new List<DataSource>();
                foreach (DataSource source in m_dataSources)
                {
                    bool condition = (source.SourceType == SourceType.Package || source.SourceType == SourceType.SQLServerPackage
                                      || source.SourceType == SourceType.SSIS);
                    if (condition && source.Selection.ItemsForAnalyze.Count == 0)
                    {
                        empty.Add(source);
                    }
                    else if (condition)
                    {
                        m_selectedDataSources++;
                    }
                }
                if (m_selectedDataSources == 0)
                {
                    foreach (DataSource source in empty)
                    {
                        return source;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Exact-type filter returning a new list. The Add methods use its count to enforce one
        /// shared source per package or SSRS type.
        /// </summary>
        public List<DataSource> GetDataSource(SourceType type)
        {
            var sources = new List<DataSource>();

            foreach (DataSource source in m_dataSources)
            {
                if (source.SourceType == type)
                {
                    sources.Add(source);
                }
            }
            return sources;
        }

        /// <summary>
        /// Replaces a leading ".\" or "(local)\", or a bare "." or "(local)", with the machine
        /// name. Other names come back unchanged. source must not be null.
        /// </summary>
        public static string GetFullSourceName(string source)
        {
            //c# don't support case insensitive Replace()!!!

            if (source.StartsWith(@".\", StringComparison.CurrentCultureIgnoreCase))
            {
                source = source.Replace(@".\", string.Format(CultureInfo.InvariantCulture, "{0}\\",
                    Environment.MachineName));
            }
            else if (source.StartsWith(@"(local)\", StringComparison.CurrentCultureIgnoreCase))
            {
                source = source.Replace(@"(local)\", string.Format(
                    CultureInfo.InvariantCulture, "{0}\\", Environment.MachineName));
            }
            else if (source.Trim().Equals(@"(local)", StringComparison.CurrentCultureIgnoreCase))
            {
                source = source.Replace("(local)", Environment.MachineName);
            }
            else if (source.Trim().Equals(@".", StringComparison.CurrentCultureIgnoreCase))
            {
                source = source.Replace(".", Environment.MachineName);
            }

            return source;
        }

        /// <summary>
        /// Does nothing, and raises no event, when either argument is null.
        /// </summary>
        public void Initialize(DataSource source, DocProject project)
        {
            if (source != null && project != null)
            {
                source.Initialize(project);
                DoDataSourcesChanged();
            }
        }

        /// <summary>
        /// Each DataSource element needs integer Version and Type attributes. A missing attribute
        /// or a non-numeric value throws and stops the load after the list has already been
        /// cleared.
        /// </summary>
        public void LoadDataSources(DocProject project, XmlElement parent)
        {
            ClearDataSources();

            XmlNode sourcesNode = parent.SelectSingleNode(XML_DATA_SOURCES);
            if (sourcesNode != null)
            {
                foreach (XmlNode node in sourcesNode.SelectNodes(XML_DATA_SOURCE))
                {
                    int version = Convert.ToInt32(node.Attributes[XML_VERSION].Value,
                        CultureInfo.InvariantCulture);
                    // Type goes through the version-aware factory, so the same number can produce
                    // different classes depending on project.SavedVersionMajor/Minor.
                    DataSource dataSource = DataSourceManager.CreateDataSource(
                        Convert.ToInt32(node.Attributes[XML_TYPE].Value, CultureInfo.InvariantCulture), project);
                    dataSource.Load(project, node, version);

                    m_dataSources.Add(dataSource);
                }
            }

            // Loaded sources become the reset baseline before listeners get a single change
            // notification.
            MarkResetStateForDataSources();
            DoDataSourcesChanged();
        }

        /// <summary>
        /// Replaces the list, rather than clearing it, so any list handed out earlier is left
        /// intact. Each source also records its own reset state.
        /// </summary>
        public void MarkResetStateForDataSources()
        {
            m_resetDataSources = new List<DataSource>();

            foreach (DataSource source in m_dataSources)
            {
                source.MarkResetState();
                m_resetDataSources.Add(source);
            }
        }

        /// <summary>
        /// Reads the older layout, where each Logon element becomes a database-engine source loaded
        /// with version 0, and then applies saved database names from the options profile.
        /// </summary>
        public void OldLoadDataSources(DocProject project, XmlElement parent)
        {
            ClearDataSources();

            //load db engine data sources
            foreach (XmlNode node in parent.SelectNodes(XML_LOGON))
            {
                DataSource dataSource = DataSourceManager.CreateDataSource(SourceType.DbEngine);
                dataSource.Load(project, node, 0);

                m_dataSources.Add(dataSource);

                // Any exception in this lookup, such as an Options node without an id attribute,
                // is swallowed. The source keeps only its Logon data.
                try
                {
                    //get selected db names from options
                    XmlNode nodeOptions = parent.SelectSingleNode(XML_OPTIONS_PROFILE);

                    if (nodeOptions != null)
                    {
                        XmlNode nodeOptionsContainer = nodeOptions.SelectSingleNode("SelsaRenDocOptions");
                        if (nodeOptionsContainer != null)
                        {
                            XmlNode nodeCommon = nodeOptionsContainer.SelectSingleNode("Options");

                            //some *.adx files inside of her <Options> node has no attribute id="Db" or even some 
                            //strange settings that we don't need, so we don't want to enter into such a <Options>
                            if (nodeCommon.Attributes["id"].Value != "Db")
                            {
                                // When the first Options node is not the "Db" one, the search
                                // falls back to the container's direct Options children.
                                nodeCommon = nodeOptionsContainer;
                            }

                            foreach (XmlNode nodeCmn in nodeCommon.SelectNodes("Options"))
                            {
                                if (nodeCmn.Attributes["id"].Value == "DbNames")
                                {
                                    //found the saved database options so initializing
                                    dataSource.Load(project, nodeCmn, -1);
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            MarkResetStateForDataSources();
            DoDataSourcesChanged();
        }

        public void RefreshedDataSource(DataSource source)
        {
            if (DataSourceRefreshed != null)
            {
                DataSourceRefreshed(this, new ExtendedEventArgs<DataSource>(source));
            }
        }

        /// <summary>
        /// Shuts down and removes the first source that Contains dbInfo. Unlike the overload below,
        /// this does not raise DataSourcesChangedr.
        /// </summary>
        public bool RemoveDataSource(DocConnectionInfo dbInfo)
        {
            DataSource foundSource = FindDataSource(dbInfo);

            if (foundSource != null)
            {
                foundSource.Shutdown();
                m_dataSources.Remove(foundSource);
                return true;
            }

            return false;
        }

        public bool RemoveDataSource(DataSource dataSource)
        {
            DataSource foundSource = FindDataSource(dataSource);

            if (foundSource != null)
            {
                foundSource.Shutdown();
                m_dataSources.Remove(foundSource);
                DoDataSourcesChanged();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Restores membership to the snapshot: sources added since the snapshot are shut down and
        /// removed, and snapshot sources that were removed are appended. For example, snapshot
        /// {A,B} with current {B,C} becomes {B,A}. Every remaining source then gets Reset, and no
        /// change event is raised.
        /// </summary>
        public void ResetDataSources()
        {
            List<DataSource> remove = new List<DataSource>();
            List<DataSource> add = new List<DataSource>();

            foreach (DataSource source in m_dataSources)
            {
                if (!m_resetDataSources.Contains(source))
                {
                    remove.Add(source);
                }
            }

            foreach (DataSource source in m_resetDataSources)
            {
                if (!m_dataSources.Contains(source))
                {
                    add.Add(source);
                }
            }

            foreach (DataSource source in remove)
            {
                source.Shutdown();
                m_dataSources.Remove(source);
            }

            foreach (DataSource source in add)
            {
                m_dataSources.Add(source);
            }

            foreach (DataSource source in m_dataSources)
            {
                source.Reset();
            }
        }

        /// <summary>
        /// FromVersion uses the saved project version when both parts are at least 0, otherwise the
        /// running version. For example, saved 2016.2 writes "2016.2".
        /// </summary>
        public void SaveDataSources(DocProject project, XmlDocument document, XmlElement parent)
        {
            XmlElement node = document.CreateElement(XML_DATA_SOURCES);
            string fromVersion = string.Empty;
            if (project.SavedVersionMajor > -1 && project.SavedVersionMinor > -1)
            {
                fromVersion = string.Format("{0}.{1}", project.SavedVersionMajor, project.SavedVersionMinor);
            }
            else
            {
                fromVersion = string.Format("{0}.{1}", project.MajorVersion, project.MinorVersion);
            }

            node.SetAttribute("FromVersion", fromVersion);

            parent.AppendChild(node);

            foreach (DataSource source in DataSources)
            {
                XmlElement dataSourceXml = document.CreateElement(XML_DATA_SOURCE);
                // SourceType is stored as its integer value. LoadDataSources turns it back through
                // CreateDataSource(int, DocProject), which applies the 0–3 legacy mapping for
                // projects saved before 2016.2.
                dataSourceXml.SetAttribute(XML_TYPE, Convert.ToInt32(source.SourceType,
                    CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                dataSourceXml.SetAttribute(XML_VERSION, source.Version.ToString(CultureInfo.InvariantCulture));
                source.Save(document, dataSourceXml);

                node.AppendChild(dataSourceXml);
            }
        }

        /// <summary>
        /// A null source is ignored, and no event is raised for it.
        /// </summary>
        public void UpdateDataSource(DataSource source, DocConnectionInfo newDbInfo)
        {
            if (source != null)
            {
                source.Update(newDbInfo);
                DoDataSourcesChanged();
            }
        }

        /// <summary>
        /// All package files share one DataSourcePackageFiles. Later calls append with AddPackages,
        /// without Initialize and without raising DataSourcesChangedr.
        /// </summary>
        private DataSource AddSsisPackage(DocProject project, DocConnectionInfo dbInfo, bool initializeDataSource)
        {
            //source data source can contains multiple package files
            if (GetDataSource(SourceType.Package).Count == 0)
            {
                DataSource addedSource = CreateDataSource(dbInfo);

                if (initializeDataSource)
                {
                    addedSource.Initialize(project);
                }

                m_dataSources.Add(addedSource);
                DoDataSourcesChanged();
                return addedSource;
            }
            else
            {
                DataSourcePackageFiles foundSource = (DataSourcePackageFiles)GetDataSource(SourceType.Package)[0];
                foundSource.AddPackages(dbInfo);
                return foundSource;
            }
        }

        /// <summary>
        /// One SsrsLocal source collects all local SSRS items. Later calls merge their items into
        /// it through AddItems, ignoring dbInfo and initializeDataSource, and raise no event.
        /// </summary>
        private DataSource AddSsrsItems(List<SsrsItem> items, DocConnectionInfo dbInfo, DocProject project, bool initializeDataSource)
        {
            if (GetDataSource(SourceType.SsrsLocal).Count == 0)
            {
                DataSource addedSource = new DataSourceSsrsLocal(items, dbInfo);

                if (initializeDataSource)
                {
                    addedSource.Initialize(project);
                }

                m_dataSources.Add(addedSource);
                DoDataSourcesChanged();
                return addedSource;
            }
            else
            {
                DataSourceSsrsLocal foundSource = (DataSourceSsrsLocal)GetDataSource(SourceType.SsrsLocal)[0];
                foundSource.AddItems(items);
                return foundSource;
            }
        }

        /// <summary>
        /// Same single-source merge rule as AddSsrsItems, keyed on SsrsNativeWeb.
        /// </summary>
        private DataSource AddSsrsItemsFromNative(List<SsrsItem> items, DocConnectionInfo dbInfo, DocProject project, bool initializeDataSource)
        {
            if (GetDataSource(SourceType.SsrsNativeWeb).Count == 0)
            {
                DataSource addedSource = new DataSourceSsrsFromNative(items, dbInfo);

                if (initializeDataSource)
                {
                    addedSource.Initialize(project);
                }

                m_dataSources.Add(addedSource);
                DoDataSourcesChanged();
                return addedSource;
            }
            else
            {
                DataSourceSsrsFromNative foundSource = (DataSourceSsrsFromNative)GetDataSource(SourceType.SsrsNativeWeb)[0];
                foundSource.AddItems(items);
                return foundSource;
            }
        }

        /// <summary>
        /// Same single-source merge rule as AddSsrsItems, keyed on SsrsSharePoint.
        /// </summary>
        private DataSource AddSsrsItemsFromSharePoint(List<SsrsItem> items, DocConnectionInfo dbInfo, DocProject project, bool initializeDataSource)
        {
            if (GetDataSource(SourceType.SsrsSharePoint).Count == 0)
            {
                DataSource addedSource = new DataSourceSsrsFromSharePoint(items, dbInfo);

                if (initializeDataSource)
                {
                    addedSource.Initialize(project);
                }

                m_dataSources.Add(addedSource);
                DoDataSourcesChanged();
                return addedSource;
            }
            else
            {
                DataSourceSsrsFromSharePoint foundSource = (DataSourceSsrsFromSharePoint)GetDataSource(SourceType.SsrsSharePoint)[0];
                foundSource.AddItems(items);
                return foundSource;
            }
        }

        /// <summary>
        /// Covers only the types that AddDataSource builds from connection info. Every other type
        /// returns null, which callers treat as "nothing added".
        /// </summary>
        private static DataSource CreateDataSource(DocConnectionInfo dbInfo)
        {
            switch (dbInfo.Type)
            {
                case SourceType.DbEngine:
                    return new DataSourceDatabaseEngine(dbInfo);
                case SourceType.ServerEngine:
                    return new DataSourceServerEngine(dbInfo);
                case SourceType.SQLServerPackage:
                    return new DataSourceSqlServerPackage(dbInfo);
                case SourceType.SSIS:
                    return new DataSourceSsisPackage(dbInfo);
                case SourceType.Package:
                    return new DataSourcePackageFiles(dbInfo);
                case SourceType.Ssas:
                    return new DataSourceSsas(dbInfo);
                case SourceType.Tableau:
                    return new DataSourceTableau(dbInfo);
                case SourceType.TableauServer:
                    return new DataSourceTableau(dbInfo);
                case SourceType.TableauOnline:
                    return new DataSourceTableau(dbInfo);
                case SourceType.SharePointFarm:
                    return new DataSourceSharePointServer(dbInfo);
            }
            return null;
        }

        /// <summary>
        /// Raises DataSourcesChangedr only when a handler is attached.
        /// </summary>
        private void DoDataSourcesChanged()
        {
            if (DataSourcesChangedr != null)
            {
                DataSourcesChangedr(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Older than 2016.2 counts as legacy. For example, 2015.9 and 2016.1 give true, while
        /// 2016.2 and 2017.0 give false.
        /// </summary>
        private static bool IsLegacyDataSource(int major, int minor)
        {
            if (major > 2016)
            {
                return false;
            }
            else if (major < 2016)
            {
                return true;
            }
            else
            {
                if (major == 2016 && minor >= 2)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
