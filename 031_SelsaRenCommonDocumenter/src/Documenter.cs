using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Threading;
using System.Xml.XPath;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;

namespace SelsaRen.Common.Documenter
{
  /// <summary>
  /// Data sources are held by DataSourceManager.Instance rather than by this object, so the counts,
  /// lists and the clearing done in Dispose act on whatever else reads that instance.
  /// </summary>
  public class Documenter : IDisposable
  {
    /// <summary>
    /// Subscribe must be balanced by Dispose; until then the manager keeps references to this
    /// object's handlers and keeps forwarding events to it.
    /// </summary>
    public Documenter()
    {
      Project = new DocProject();

      Subscribe();
    }

    public string Author
    {
      set
      {
        // Assigning a value also marks the author option checked in DocAppOptions.Instance, which
        // lives outside Project and is not reset when Project is replaced; the getter ignores that
        // flag.
        DocAppOptions.Instance.AuthorChecked = CheckState.Checked;
        
        Options.CopyrightAuthor = value;
      }
      get
      {
        return Options.CopyrightAuthor;
      }
    }

    public string Comments
    {
      set
      {
        // Comments sets TextChecked, the same flag the Text setter sets.
        DocAppOptions.Instance.TextChecked = CheckState.Checked;

        Options.CopyrightComments = value;
      }
      get
      {
        return Options.CopyrightComments;
      }
    }

    public int DatabaseCount
    {
      // Counts come from the manager's whole source list, not from anything filtered by Project.
      get { return DataSourceManager.Instance.TotalDatabaseSourceCount; }
    }

    public ReadOnlyCollection<DataSource> DataSources
    {
      get
      {
        return DataSourceManager.Instance.DataSources;
      }
    }

    public string IntermediaryFilesLocation
    {
      set
      {
        // Stored in the application-wide options rather than Project.Options, so it survives
        // assigning a new Project.
        DocAppOptions.Instance.IntermediaryFilesLocation = value;
      }
      get
      {
        return DocAppOptions.Instance.IntermediaryFilesLocation;
      }
    }

    public string Link
    {
      set
      {
        DocAppOptions.Instance.LinkChecked = CheckState.Checked;

        Options.CopyrightLink = value;
      }
      get
      {
        return Options.CopyrightLink;
      }
    }

    /// <summary>
    /// Documenter options.
    /// </summary>
    public DocOptions Options
    {
      get { return Project.Options; }
    }

    public string OutputFile
    {
      set
      {
        // One path is copied into all three output paths whatever OutputFormat is, and the getter
        // reports only DocFilePath; setting "out\\doc" puts that same string in DocFilePath,
        // ChmFilePath and HtmlPath.
        Project.Options.DocFilePath = value;
        Project.Options.ChmFilePath = value;
        Project.Options.HtmlPath = value;
      }
      get
      {
        return Project.Options.DocFilePath;
      }
    }

    public OutputFormatEnum OutputFormat
    {
      set
      {
        Project.Options.OutputOptions.Options = value;
      }
      get
      {
        return Project.Options.OutputOptions.Options;
      }
    }

    /// <summary>
    /// Replacing Project neither moves existing data sources nor re-subscribes; sources added
    /// earlier were registered against the previous project.
    /// </summary>
    public DocProject Project { get; set; }

    /// <summary>
    /// Gets the number of data sources that are SQL Server instances.
    /// </summary>
    public int ServerEngineCount
    {
      get
      {
        return DataSourceManager.Instance.ServerEnginesCount;
      }
    }

    public int SharePointCount
    {
      get
      {
        return DataSourceManager.Instance.TotalSharePointSourceCount;
      }
    }

    public Collection<DataSource> SharePointDataSources
    {
      set
      {
        // Replaces the manager's SharePoint collection as a whole rather than merging into it.
        DataSourceManager.Instance.SharePointDataSources = value;
      }
      get
      {
        return DataSourceManager.Instance.SharePointDataSources;
      }
    }

    public int SsasCount
    {
      get { return DataSourceManager.Instance.TotalSsasSourceCount; }
    }

    public int SsisCount
    {
      get { return DataSourceManager.Instance.TotalPackageSourceCount; }
    }

    /// <summary>
    /// Gets the number of SSRS data sources.
    /// </summary>
    public int SsrsCount
    {
      get
      {
        return DataSourceManager.Instance.TotalSsrsSourceCount;
      }
    }

    public int TableauCount
    {
      get { return DataSourceManager.Instance.TotalTableauSourceCount; }
    }

    public string Text
    {
      set
      {
        DocAppOptions.Instance.TextChecked = CheckState.Checked;

        Options.CopyrightText = value;
      }
      get
      {
        return Options.CopyrightText;
      }
    }

    public string TitleTemplate
    {
      set
      {
        Options.DocTitleTemplate = value;
      }
      get
      {
        return Options.DocTitleTemplate;
      }
    }

    public void Dispose()
    {
      // Sources are cleared while the handlers are still attached, so any event the manager raises
      // during the clear still reaches this object's subscribers.
      ClearDataSources();

      Unsubscribe();
    }

    public DataSource AddDatabase(DocConnectionInfo sess, bool initialize = true)
    {
      // Overwrites the caller's connection info in place, so the same object passed elsewhere
      // afterwards carries the database-engine type.
      sess.Type = SourceType.DbEngine;

      // The manager is told not to initialize so the database name can be registered below before
      // Initialize runs; the caller's flag is honoured only there.
      DataSource newDocDataSource = DataSourceManager.Instance.AddDataSource
                                                      (Project, sess, false);

      DataSourceDatabaseEngine dataSourceDatabaseEngine = 
        newDocDataSource as DataSourceDatabaseEngine;

      // If the manager returns anything other than a database-engine source, it is returned
      // untouched. If the database name is already listed, Initialize is skipped even when
      // initialize is true, so adding the same database twice initializes it only the first time.
      if (dataSourceDatabaseEngine != null
      && !dataSourceDatabaseEngine.CheckedDatabasesOnLoad.Contains
                                              (sess.DatabaseName))
      {
        dataSourceDatabaseEngine.CheckedDatabasesOnLoad.Add
                                          (sess.DatabaseName);

        if (initialize)
        {
          dataSourceDatabaseEngine.Initialize(Project);
        }
      }

      return newDocDataSource;
    }

    public DataSource AddDatabaseSnapshot(string path, bool initialize = true)
    {
      // Both the project and its options are passed; the snapshot path is read by the manager, not
      // checked here.
      return DataSourceManager.Instance.AddDatabaseSnapshot(path,
                                    Project, initialize, Project.Options);
    }

    public DataSource AddDataSource(DocConnectionInfo info, bool initialize = true)
    {
      // Unlike AddServer and AddDatabase, the caller's info.Type is used as given.
      return DataSourceManager.Instance.AddDataSource(Project, info, initialize);
    }

    public DataSource AddServer(DocConnectionInfo info, bool initialize = true)
    {
      // Forces the server-engine type on the caller's info before it is added.
      info.Type = SourceType.ServerEngine;

      return DataSourceManager.Instance.AddDataSource(Project, info, initialize);
    }

    public DataSource AddServer(DocConnectionInfo sess, Loader loader, 
      bool initialize = true)
    {
      // This overload leaves sess.Type as the caller set it and hands the loader to the manager.
      return DataSourceManager.Instance.AddServer(Project, sess, loader, initialize);
    }

    public DataSource AddSharePoint(DocConnectionInfo info, 
      SharePointInstance instance, bool initialize = true)
    {
      // SharePoint farms go through the SSRS add path; the type set here is what marks the source
      // as SharePoint.
      info.Type = SourceType.SharePointFarm;

      return DataSourceManager.Instance.AddSsrsDataSource(Project, info, 
                                                          instance, initialize);
    }

    public DataSource AddSsas(DocConnectionInfo sess, SsasInstance instance,
      bool initialize = true)
    {
      // sess.Type is not set here, unlike AddServer and AddSharePoint.
      return DataSourceManager.Instance.AddSsasDataSource(Project, sess, instance, 
                                                          initialize);
    }

    public DataSource AddSsis(DocConnectionInfo sess, 
      Classes.Objects.PackageContainer packages, bool initialize = true)
    {
      return DataSourceManager.Instance.AddSsisDataSource(Project, sess, packages, 
                                                          initialize);
    }

    /// <summary>
    /// Adds a new data source of the SSRS type with the specified connection 
    /// options and the specified SSRS instance.
    /// </summary>
    /// <param name="sess">The connection options for the SSRS instance.</param>
    /// <param name="instance">The SSRS instance.</param>
    /// <param name="initialize">If data source should initialize after 
    /// it's added.</param>
    /// <returns>The newly created data source.</returns>
    public DataSource AddSsrs(DocConnectionInfo sess, SsrsInstance instance,
      bool initialize = true)
    {
      return DataSourceManager.Instance.AddSsrsDataSource(Project, sess, instance, 
                                                          initialize);
    }

    public DataSource AddTableau(DocConnectionInfo info, 
      TableauInstance instance, bool initialize = true)
    {
      return DataSourceManager.Instance.AddTableauDataSource(Project, info, 
                                                  instance, initialize);
    }

    /// <summary>
    /// Refresh the data with specified dataSource.
    /// </summary>
    /// <param name="dataSource">Data source to refresh data.</param>
    public void ChangedDataSourceSelection(DataSource dataSource)
    {
      DataSourceManager.Instance.ChangedDataSourceSelection(dataSource);
    }

    public void ClearDataSources()
    {
      DataSourceManager.Instance.ClearDataSources();
    }

    public bool CopyDataSourcesToProject()
    {
      return DataSourceManager.Instance.CopyDataSourcesToProject();
    }

    /// <summary>
    /// Raised by forwarding the manager's event, so sender is the manager's sender and not this
    /// Documenter.
    /// </summary>
    public event EventHandler<ExtendedEventArgs<DataSource>> DataSourceRefreshed;
    
    public event EventHandler<EventArgs> DataSourcesChangedr;

    public event EventHandler<ExtendedEventArgs<DataSource>> DataSourceSelectionChanged;

    /// <summary>
    /// With no window the document is built synchronously on the calling thread; with a window the
    /// work is handed to DocProgress.Show with that window as parent. Either way the bool result is
    /// returned unchanged.
    /// </summary>
    public bool Document(IWin32Window window)
    {
      //The window is empty
      if (window == null)
      {
        StatusReporting docStatusReporting = new StatusReporting();

        // default(CancellationToken) is CancellationToken.None, so this run cannot be cancelled.
        DocCreator docCreator = new DocCreator(Project, docStatusReporting,
                                               default(CancellationToken));

        return docCreator.MakeHhp(null);
      }
      else
      {
        return DocProgress.Show(Project, window);
      }
    }

    /// <summary>
    /// Delegates to the DataSourceManager
    /// </summary>
    public DataSource FindDataSource(DocConnectionInfo info)
    {
      return DataSourceManager.Instance.FindDataSource(info);
    }

    /// <summary>
    /// Delegates to the DataSourceManager
    /// </summary>
    public DataSource FindDataSource(SourceType type, string serverName)
    {
      return DataSourceManager.Instance.FindDataSource(type, serverName);
    }

    /// <summary>
    /// Delegates to the DataSourceManager
    /// </summary>
    public DataSource FindDataSourceWithNoSelections(SourceType forSourceType)
    {
      return DataSourceManager.Instance.FindDataSourceWithNoSelections(forSourceType);
    }

    /// <summary>
    /// Delegates to the DataSourceManager
    /// </summary>
    public DataSource FindDataSourceWithNoSelections()
    {
      return DataSourceManager.Instance.FindDataSourceWithNoSelections();
    }

    /// <summary>
    /// Reports whether a single database-level object is selected. Server-level types always give
    /// false. An object counts only if its type is analyzable and its entry is true, or it has no
    /// entry and its type is select-all.
    /// </summary>
    public bool GetDatabaseObjectObjectInclude(DataSourceDatabaseEngine db, 
      ObjectType type, string name, string owner)
    {
      // Server-level types are rejected first so only database object types reach the selection
      // lookup.
      if (SqlObjectUtil.IsServerObjectType(type))
      {
        return false;
      }

      //Load objects
      Project.UploadObjectList(type);

      // Database-level selections are read from the server object of the data source passed in.
      ObjectSelection selectionData = db.Server.Objects;

      // The key joins the type's string form, owner and name with dots, e.g. owner "dbo" and name
      // "Orders" give "<type>.dbo.Orders"; it must match the form used when the list was loaded or
      // the object is not found.
      string s = type + "." + owner + "." + name;

      //Default value
      bool result = false;

      // Both tests must pass: an excluded type reports false even for objects whose own entry is
      // true.
      if (selectionData.ObjectsByType.ContainsKey(type) && 
        selectionData.IsAnalyzableType[type])
      {
        ObjectIdent oi = new ObjectIdent(s, name, owner);

        // With select-all set, an object missing from the dictionary counts as selected.
        result = selectionData.IsObjectSelected(type, oi);
      }

      return result;
    }

    public bool GetIncludeDatabaseObjectType(ObjectType type)
    {
      if (SqlObjectUtil.IsServerObjectType(type))
      {
        return false;
      }

      // Reads the project-wide type flag, not a data source's selection, so it says nothing about
      // any single object.
      return Project.Options.DbObjectTypeSelection.IsAnalyzableType[type];
    }

    public bool GetIncludeServerEngineObjectType(ObjectType type)
    {
      // Accepts both engine and engine sub-object types; GetIncludeServerObjectType excludes
      // engine types, so a type that is both server and engine belongs only to the engine group.
      if (!SqlObjectUtil.IsServerEngineObjectType(type) &&
        !SqlObjectUtil.IsServerEngineSubObjectType(type))
      {
        return false;
      }

      return Project.Options.SrvEngineObjectTypeSelection.
                              IsAnalyzableType[type];
    }

    public bool GetIncludeServerObjectType(ObjectType type)
    {
      if (!SqlObjectUtil.IsServerObjectType(type) ||
       SqlObjectUtil.IsServerEngineObjectType(type))
      {
        return false;
      }

      return Project.Options.SrvObjectTypeSelection.
                              IsAnalyzableType[type];
    }

    /// <summary>
    /// Only engine object types pass here, not sub-object types, and the list is loaded with
    /// UploadSqlServerObjectList rather than UploadObjectList.
    /// </summary>
    public bool GetServerEngineObjectObjectInclude(DataSourceServerEngine server,
      ObjectType type, string name, string owner)
    {
      if (!SqlObjectUtil.IsServerEngineObjectType(type))
      {
        return false;
      }

      //Load objects
      Project.UploadSqlServerObjectList(type);

      ObjectSelection objectSelectionData = server.Server.Objects;

      string s = type + "." + owner + "." + name;

      //Default value
      bool result = false;

      if (objectSelectionData.ObjectsByType.ContainsKey(type) && 
        objectSelectionData.IsAnalyzableType[type])
      {
        ObjectIdent oi = new ObjectIdent(s, name, owner);

        result = objectSelectionData.IsObjectSelected(type, oi);
      }

      return result;
    }

    public bool GetServerObjectObjectInclude(DataSourceDatabaseEngine db, 
      ObjectType type, string name, string owner)
    {
      // A server type that is also an engine type is rejected, leaving it to the server-engine
      // methods.
      if (!SqlObjectUtil.IsServerObjectType(type) ||
        SqlObjectUtil.IsServerEngineObjectType(type))
      {
        return false;
      }

      //Load objects
      Project.UploadObjectList(type);

      ObjectSelection selectionData = db.Server.Objects;

      string s = type + "." + owner + "." + name;

      //Default value
      bool result = false;

      if (selectionData.ObjectsByType.ContainsKey(type) && 
        selectionData.IsAnalyzableType[type])
      {
        ObjectIdent oi = new ObjectIdent(s, name, owner);

        result = selectionData.IsObjectSelected(type, oi);
      }

      return result;
    }

    public void IncludeDatabaseObjectType(ObjectType type, bool include)
    {
      // Server-level types are ignored silently rather than reported, so the caller gets no sign
      // the call had no effect.
      if (SqlObjectUtil.IsServerObjectType(type))
      {
        return;
      }

      Project.Options.DbObjectTypeSelection.IsAnalyzableType[type] = include; 
    }

    public void IncludeServerEngineConfiguration(bool include)
    {
      // The literal names are what Project.IncludeServerEngineOption receives; a change of
      // spelling targets a different option.
      Project.IncludeServerEngineOption("Configuration", include);
    }

    public void IncludeServerEngineInformation(bool include)
    {
      Project.IncludeServerEngineOption("Information", include);
    }

    public void IncludeServerEngineObjectType(ObjectType type, bool include)
    {
      if (!SqlObjectUtil.IsServerEngineObjectType(type) &&
        !SqlObjectUtil.IsServerEngineSubObjectType(type))
      {
        return;
      }

      //Updating option selection data
      if (SqlObjectUtil.IsServerEngineSubObjectType(type))
      {
        // For sub-object types the select-all flag follows include, so entries absent from the
        // object dictionary count as selected when include is true.
        Project.Options.SrvEngineObjectTypeSelection.
                        IsSelectAllType[type] = include;
      }

      Project.Options.SrvEngineObjectTypeSelection.
                      IsAnalyzableType[type] = include;
    }

    public void IncludeServerEngineSettings(bool include)
    {
      Project.IncludeServerEngineOption("Settings", include);
    }

    public void IncludeServerEngineUserOptions(bool include)
    {
      Project.IncludeServerEngineOption("User options", include);
    }

    public void IncludeServerObjectType(ObjectType type, bool include)
    {
      if (!SqlObjectUtil.IsServerObjectType(type) ||
        SqlObjectUtil.IsServerEngineObjectType(type))
      {
        return;
      }

      Project.Options.SrvObjectTypeSelection.
        IsAnalyzableType[type] = include;
    }

    public bool RemoveDataSource(DataSource dataSource)
    {
      return DataSourceManager.Instance.RemoveDataSource(dataSource);
    }

    public bool RemoveDataSource(SourceType type, string serverName)
    {
      // Returns false when no match is found, without calling the manager's remove.
      var dataSource = DataSourceManager.Instance.FindDataSource(type, serverName);

      return dataSource != null && DataSourceManager.Instance.RemoveDataSource(dataSource);
    }

    public bool RemoveDataSource(DocConnectionInfo info)
    {
      var dataSource = DataSourceManager.Instance.FindDataSource(info);

      return dataSource != null && DataSourceManager.Instance.RemoveDataSource(dataSource);
    }

    public void SetDatabaseObjectObjectInclude(DataSourceDatabaseEngine db,
      ObjectType type, string name, 
      string owner, bool include)
    {
      // Mirrors the getter's type check, so a server-level type leaves the selection unchanged.
      if (SqlObjectUtil.IsServerObjectType(type))
      {
        return;
      }

      //Load objects
      Project.UploadObjectList(type);

      ObjectSelection selectionData = db.Server.Objects;

      string s = type + "." + owner + "." + name;

      // Only objects already present after loading can be changed; unknown names are ignored
      // without error.
      if (selectionData.ObjectsByType.ContainsKey(type))
      {
        ObjectIdent oi = new ObjectIdent(s, name, owner);

        if (selectionData.ObjectsByType[type].Objects.ContainsKey(oi))
        {
          // The type's IsAnalyzableType flag is not checked, so a value stored while the type is
          // excluded is kept, but the getter reports false until the type is included.
          selectionData.ObjectsByType[type].Objects[oi] = include;
        }
      }
    }

    public void SetServerEngineObjectObjectInclude(DataSourceServerEngine server,
      ObjectType type, string name, string owner,
      bool include)
    {
      // As in the getter, sub-object types are refused here; they are controlled through
      // IncludeServerEngineObjectType.
      if (!SqlObjectUtil.IsServerEngineObjectType(type))
      {
        return;
      }

      //Load objects
      Project.UploadSqlServerObjectList(type);

      ObjectSelection selectionData = server.Server.Objects;

      string s = type + "." + owner + "." + name;

      if (selectionData.ObjectsByType.ContainsKey(type))
      {
        ObjectIdent oi = new ObjectIdent(s, name, owner);

        if (selectionData.ObjectsByType[type].Objects.ContainsKey(oi))
        {
          selectionData.ObjectsByType[type].Objects[oi] = include;
        }
      }
    }

    public void SetServerObjectObjectInclude(DataSourceDatabaseEngine db,
      ObjectType type, string name, string owner,
      bool include)
    {
      // Same classification as GetServerObjectObjectInclude, so a value written here is read back
      // by that method.
      if (!SqlObjectUtil.IsServerObjectType(type) ||
        SqlObjectUtil.IsServerEngineObjectType(type))
      {
        return;
      }

      //Load objects
      Project.UploadObjectList(type);

      ObjectSelection selectionData = db.Server.Objects;

      string s = type + "." + owner + "." + name;

      if (selectionData.ObjectsByType.ContainsKey(type))
      {
        ObjectIdent oi = new ObjectIdent(s, name, owner);

        if (selectionData.ObjectsByType[type].Objects.ContainsKey(oi))
        {
          selectionData.ObjectsByType[type].Objects[oi] = include;
        }
      }
    }

    /// <summary>
    /// Refreshes data source with DataSourceSession that contains 
    /// the latest selected file values.
    /// </summary>
    /// <param name="oldDatasource">Data source to update.</param>
    /// <param name="newSession">New connection options.</param>
    public void UpdateDataSource(DataSource oldDatasource, DocConnectionInfo newSession)
    {
      // The old data source object is passed to the manager rather than replaced here; callers
      // keep the same reference.
      DataSourceManager.Instance.UpdateDataSource(oldDatasource, newSession);
    }

    /// <summary>
    /// Subscribe to the events in the DataSourceManager class.
    /// </summary>
    private void Subscribe()
    {
      // Each handler only re-raises the manager's event, so this object's events fire on whatever
      // thread the manager raises them.
      DataSourceManager.Instance.DataSourcesChangedr += SubscribeDataSourcesChangedr;

      DataSourceManager.Instance.DataSourceRefreshed += SubscribeDataSourceRefreshed;

      DataSourceManager.Instance.DataSourceSelectionChanged += SubscribeDataSourceSelectionChanged;
    }

    /// <summary>
    /// Data Source has just been refreshed.
    /// </summary>
    private void SubscribeDataSourceRefreshed(object sender, ExtendedEventArgs<DataSource> eventArgs)
    {
      // With no subscribers the forwarded event is dropped.
      if (DataSourceRefreshed != null)
      {
        DataSourceRefreshed(sender, eventArgs);
      }
    }

    /// <summary>
    /// Data Sources have been changed.
    /// </summary>
    private void SubscribeDataSourcesChangedr(object sender, EventArgs eventArgs)
    {
      if (DataSourcesChangedr != null)
      {
        DataSourcesChangedr(sender, eventArgs);
      }
    }

    /// <summary>
    /// The selection in a data source has changed.
    /// </summary>
    private void SubscribeDataSourceSelectionChanged(object sender,
                                                     ExtendedEventArgs<DataSource> eventArgs)
    {
      if (DataSourceSelectionChanged != null)
      {
        DataSourceSelectionChanged(sender, eventArgs);
      }
    }

    /// <summary>
    /// Unsubscribe from the methods registred to DataSourceManager class.
    /// </summary>
    private void Unsubscribe()
    {
      // The same method groups are removed as were added in Subscribe; a second Dispose finds
      // nothing to remove, though ClearDataSources runs again.
      DataSourceManager.Instance.DataSourcesChangedr -= SubscribeDataSourcesChangedr;

      DataSourceManager.Instance.DataSourceRefreshed -= SubscribeDataSourceRefreshed;

      DataSourceManager.Instance.DataSourceSelectionChanged
                                  -= SubscribeDataSourceSelectionChanged;
    }
  }
}
