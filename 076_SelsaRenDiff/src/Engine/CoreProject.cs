/*
 * Holds the state of one comparison project: options, warnings and summaries, the master and
 * target metadata catalogs, the structure catalog, the sync direction and the server and database
 * versions. Every constructor runs Init first, so these objects exist before anything else touches
 * them. The version numbers feed the compatibility levels used for matching, comparing and script
 * generation. Progress, cancel checks, console output and qualified-name building go through a
 * wrapped IProgressInfo and optional event handlers. Errors are reported by console or message
 * box, chosen by one static mode flag that all instances share.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Engine
{
  public class CoreProject : IDisposable
  {
    private BackupHelper backupHelper;

    private WarningCollection warnings;
    private SummaryCollection summaries;

    private Options.Options options;

    private string lastSavedOptions;

    private bool doNotUseParser = false;

    private ComparisonDirection comparisonDirection;

    /// <summary>
    /// Both Azure markers are negative, so any check of the form "version &gt;= N" fails for them.
    /// Code that maps versions must therefore test for them by equality before any range check.
    /// </summary>
    public const int SQL_AZURE11_COMPATIBILITY = -110;
    public const int SQL_AZURE12_COMPATIBILITY = -120;

      /// <summary>
      /// These static flags are shared by all projects. The CoreProject(bool) constructor
      /// overwrites both of them for every instance, not only the new one.
      /// </summary>
      internal static bool UseDecry = true;
      internal static bool UseDecry2005 = true;

    private DatabaseMetadataCatalog database1;
    private DatabaseMetadataCatalog database2;
    private StructureCatalog structure;

    internal delegate void DelegateOnStageStart(ProgressStage stage, long countItems);
    internal event DelegateOnStageStart OnStageStart;

    internal delegate void DelegateOnUpdateProgress(string text);
    internal event DelegateOnUpdateProgress OnUpdateProgress;

    /// <summary>
    /// Builds every owned object and takes the default options XML as the first LastSavedOptions
    /// snapshot. The warning texts are loaded from an XML resource embedded in the assembly.
    /// </summary>
    private void Init()
    {
      warnings = new WarningCollection(DiffBaseClass.GetStringFromResourceFile("SelsaRen.Diff.Engine.Comments.StructureModeWarnings.xml"));
      summaries = new SummaryCollection();
      options = new Options.Options();
      lastSavedOptions = options.AsXmlString;

      #region create databases
      database1 = new DatabaseMetadataCatalog(this, ConnectionIndex.Master);
      database2 = new DatabaseMetadataCatalog(this, ConnectionIndex.Target);
      structure = new StructureCatalog(this);
      #endregion

      backupHelper = new BackupHelper(this);
    }

    private static bool isConsoleMode = false;

    /// <summary>
    /// Defaults before any connection: server 90 and database 70. With these values IsSql2005 and
    /// IsSql2005Compatible are both true.
    /// </summary>
    private int server1Version = 90;
    private int server2Version = 90;
    private int db1Version = 70;
    private int db2Version = 70;

    public CoreProject()
    {
      Init();
    }

      internal CoreProject(bool useDecry)
      {
          UseDecry2005 = UseDecry = useDecry;
          Init();
      }

    /// <summary>
    /// Runs Init first and then overwrites the result with the template's settings. The owner
    /// filter and owner map are copied, not shared, so later edits on either project do not reach
    /// the other. A null template gives a default project.
    /// </summary>
    internal CoreProject(CoreProject template)
    {
      Init();
      if (template != null)
      {
        this.options.AsXmlString = template.Options.AsXmlString;
        this.options.Load.CopyFrom(template.Options.Load);

        this.Database1.DatabaseInfo = template.Database1.DatabaseInfo;
        this.Database2.DatabaseInfo = template.Database2.DatabaseInfo;
        this.database1.DbVersion = template.Database1.DbVersion;
        this.database2.DbVersion = template.Database2.DbVersion;

        this.Structure.OwnersFilter.Filter = template.Structure.OwnersFilter.Filter.Copy();
        this.Structure.OwnersMap.OwnersMap = template.Structure.OwnersMap.OwnersMap.Copy();
        this.ComparisonDirection = template.ComparisonDirection;

        // Walks the new structure's object classes and reads the template's CompareAll for each
        // key. The template must therefore hold the same object-class keys.
        foreach (SelsaRen.Common.Scripting.SqlObjClass oc in this.Structure.CollectionsByObjectClass.Keys)
        {
          this.Structure[oc].CompareAll = template.Structure[oc].CompareAll;
        }

        this.Structure.DifferencesFilterAsXml = template.Structure.DifferencesFilterAsXml;

        CopyDbAndServerVersions(template);
      }
    }
    #region needed
    internal BackupHelper Backup
    {
      get
      {
        return backupHelper;
      }
    }

    /// <summary>
    /// With IgnoreCaseInNames on, both names are upper-cased with the invariant culture, so "dbo"
    /// equals "DBO". Otherwise the comparison is exact and case-sensitive.
    /// </summary>
    internal bool CaseOptedEqualNames(string name1, string name2)
    {
      if (options.IgnoreCaseInNames)
        return name1.ToUpper(CultureInfo.InvariantCulture) == name2.ToUpper(CultureInfo.InvariantCulture);
      else
        return name1 == name2;
    }
    #endregion

    #region Summary/Warning properties
    public WarningCollection Warnings
    {
      get
      {
        return warnings;
      }
    }

    public SummaryCollection Summaries
    {
      get
      {
        return summaries;
      }
    }
    #endregion

    public Options.Options Options
    {
      get
      {
        return options;
      }
    }

    public string LastSavedOptions
    {
      get
      {
        return lastSavedOptions;
      }
    }

    public bool DoNotUseParser
    {
      get
      {
        return doNotUseParser;
      }
      set
      {
        doNotUseParser = value;
      }
    }

    /// <summary>
    /// synchronize/deploy direction at the structure comapre mode
    /// </summary>
    public ComparisonDirection ComparisonDirection
    {
      get
      {
        return comparisonDirection;
      }
      set
      {
        comparisonDirection = value;
      }
    }

    /// <summary>
    /// SourceDatabase as synchronize/deploy source in the structure comapre mode
    /// </summary>
    /// <returns></returns>
    public DatabaseMetadataCatalog SourceDatabase
    {
      // Follows Master2Target: with FromTargetToMaster the source is Database2 and the destination
      // (below) is Database1.
      get
      {
        return Master2Target ? Database1 : Database2;
      }
    }

    /// <summary>
    /// DestinationDatabase as synchronize/deploy target in the structure comapre mode
    /// </summary>
    /// <returns></returns>
    public DatabaseMetadataCatalog DestinationDatabase
    {
      get
      {
        return Master2Target ? Database2 : Database1;
      }
    }

    public bool Master2Target
    {
      get
      {
        // Only FromMasterToTarget counts as true. The setter can produce only the two directions
        // it names.
        return comparisonDirection == ComparisonDirection.FromMasterToTarget;
      }
      set
      {
        if(value)
        {
          ComparisonDirection = ComparisonDirection.FromMasterToTarget;
        }
        else
        {
          ComparisonDirection = ComparisonDirection.FromTargetToMaster;
        }
      }
    }

    /// <summary>
    /// Master DB
    /// </summary>
    public DatabaseMetadataCatalog Database1
    {
      get
      {
        return database1;
      }
    }

    /// <summary>
    /// Target DB
    /// </summary>
    public DatabaseMetadataCatalog Database2
    {
      get
      {
        return database2;
      }
    }

    /// <summary>
    /// Get database by index
    /// </summary>
    public DatabaseMetadataCatalog Databases(ConnectionIndex srvtype)
    {
      // Any index other than Master or Target throws DiffApplicationException instead of returning
      // null.
      switch(srvtype)
      {
        case ConnectionIndex.Master:
            return Database1;
        case ConnectionIndex.Target:
          return Database2;
        default:
            throw new DiffApplicationException(strings.IncorrectIndexValueInCoreDatabases);
      }
    }

    public int Server1Version
    {
      get { return server1Version; }
      set { server1Version = value; }
    }
    public int Server2Version
    {
      get { return server2Version; }
      set { server2Version = value; }
    }

    public bool IsSql2005
    {
      // Requires both servers to be exactly 90. The IsSqlXXXXCompatible properties below instead
      // need both to be at least the given version.
      get { return Server1Version == 90 && Server2Version == 90; }
    }

    public bool IsNeedAzureSupport
    {
      // Tests the database versions, not the server versions. One side holding either Azure marker
      // is enough.
      get { return Db1Version == CoreProject.SQL_AZURE11_COMPATIBILITY || Db2Version == CoreProject.SQL_AZURE11_COMPATIBILITY ||
                   Db1Version == CoreProject.SQL_AZURE12_COMPATIBILITY || Db2Version == CoreProject.SQL_AZURE12_COMPATIBILITY; }
    }

    public bool IsSql2005Compatible
    {
      get { return Server1Version >= 90 && Server2Version >= 90; }
    }

    public bool IsSql2008Compatible
    {
      get { return Server1Version >= 100 && Server2Version >= 100; }
    }

    public bool IsSql2012Compatible
    {
      get { return Server1Version >= 110 && Server2Version >= 110; }
    }

    public bool IsSql2014Compatible
    {
      get { return Server1Version >= 120 && Server2Version >= 120; }
    }

    public bool IsSql2016Compatible
    {
      get { return Server1Version >= 130 && Server2Version >= 130; }
    }

    public int Db1Version
    {
      get { return db1Version; }
      set { db1Version = value; }
    }

    public int Db2Version
    {
      get { return db2Version; }
      set { db2Version = value; }
    }

    /// <summary>
    /// Copies from template only server and db versions
    /// </summary>
    /// <param name="templateProgect"></param>
    private void CopyDbAndServerVersions(CoreProject templateProgect)
    {
      Server1Version = templateProgect.Server1Version;
      Server2Version = templateProgect.Server2Version;
      Db1Version = templateProgect.Db1Version;
      Db2Version = templateProgect.Db2Version;
    }

    /// <summary>
    /// Representing the compatibility setting of matching the DB schemas.
    /// </summary>
    public ScriptCompatibilityLevel MatchingCompatibilityLevel
    {
      get
      {
        // Matching and comparison both use the lower of the two catalogs' server versions.
        return MinCompatibilityLevel;
      }
    }

    /// <summary>
    /// Representing the compatibility setting of comparing the object definitions.
    /// </summary>
    public ScriptCompatibilityLevel ComparisonCompatibilityLevel
    {
      get
      {
        return MinCompatibilityLevel;
      }
    }

    /// <summary>
    /// Gets the compatibility setting that is used 
    /// for generating the synchronization scripts.
    /// </summary>
    public ScriptCompatibilityLevel SynchronizeCompatibilityLevel
    {
      // Depends only on the destination catalog. The Azure checks come first because their
      // negative values would fail every range test. Example: a destination ServerVersion of 105
      // passes ">= 100" and gives SQLServer2008R2. Below 90, the destination's DbVersion decides:
      // 80 or more gives SQLServer2000, and anything else gives SQLServer7.
      get
      {
        if (DestinationDatabase.ServerVersion == CoreProject.SQL_AZURE11_COMPATIBILITY)
        {
          return (ScriptCompatibilityLevel)CoreProject.SQL_AZURE11_COMPATIBILITY;
        }
        
        if (DestinationDatabase.ServerVersion == CoreProject.SQL_AZURE12_COMPATIBILITY)
        {
          return (ScriptCompatibilityLevel)CoreProject.SQL_AZURE12_COMPATIBILITY;
        }

        if (DestinationDatabase.ServerVersion >= 130)
        {
          return ScriptCompatibilityLevel.SQLServer2016;
        }

        if (DestinationDatabase.ServerVersion >= 120)
        {
          return ScriptCompatibilityLevel.SQLServer2014;
        }

        if (DestinationDatabase.ServerVersion >= 110)
        {
          return ScriptCompatibilityLevel.SQLServer2012;
        }

        if (DestinationDatabase.ServerVersion >= 100)
        {
          return ScriptCompatibilityLevel.SQLServer2008R2;
        }

        if (DestinationDatabase.ServerVersion >= 90)
        {
          return ScriptCompatibilityLevel.SQLServer2005;
        }

        if (DestinationDatabase.DbVersion >= 80)
        {
          return ScriptCompatibilityLevel.SQLServer2000;
        }

        return ScriptCompatibilityLevel.SQLServer7;
      }
    }

    /// <summary>
    /// Gets the compatibility setting depending on the passed version.
    /// </summary>
    public ScriptCompatibilityLevel GetCompatibilityLevel(int version)
    {
      // Maps exact values only. 100 and 105 both map to SQLServer2008R2, and any unlisted value,
      // such as 85 or 140, falls through to SQLServer2000.
      switch(version)
      {
        case 70:
          return ScriptCompatibilityLevel.SQLServer7;
        case 80:
          return ScriptCompatibilityLevel.SQLServer2000;
        case 90:
          return ScriptCompatibilityLevel.SQLServer2005;
          case CoreProject.SQL_AZURE11_COMPATIBILITY:
          return (ScriptCompatibilityLevel)CoreProject.SQL_AZURE11_COMPATIBILITY;
          case CoreProject.SQL_AZURE12_COMPATIBILITY:
          return (ScriptCompatibilityLevel)CoreProject.SQL_AZURE12_COMPATIBILITY;
      }
      switch(version)
      {
        case 100:
        case 105:
          return ScriptCompatibilityLevel.SQLServer2008R2;
        case 110:
          return ScriptCompatibilityLevel.SQLServer2012;
        case 120:
            return ScriptCompatibilityLevel.SQLServer2014;
        case 130:
            return ScriptCompatibilityLevel.SQLServer2016;
      }
      return ScriptCompatibilityLevel.SQLServer2000;
    }

    /// <summary>
    /// Gets the largest compatibility setting supported by both DBs.
    /// </summary>
    public ScriptCompatibilityLevel MinCompatibilityLevel
    {
      get
      {
        // Takes the smaller server version of the two catalogs. An Azure marker, being negative,
        // always wins. Example: -120 against 130 gives -120, which maps to the Azure 12 level.
        var minVersion = (this.Database1.ServerVersion < this.Database2.ServerVersion)
                       ? this.Database1.ServerVersion
                       : this.Database2.ServerVersion;

        return GetCompatibilityLevel(minVersion);
      }
    }

    public delegate string UpdateTableDataDelegate(SelsaRen.Common.Scripting.SqlObject obj, bool fullRecreatetable, out Summary[] summaries);

    public event UpdateTableDataDelegate OnUpdateTableData;

    /// <summary>
    /// Delegates the script to the OnUpdateTableData handler and appends any summaries it returns
    /// to this project's Summaries. With no handler it returns an empty string and adds nothing.
    /// </summary>
    public string UpdateTableData(SelsaRen.Common.Scripting.SqlObject obj, bool fullRecreatetable)
    {
      if (OnUpdateTableData != null)
      {
        Summary[] summs;
        string res = OnUpdateTableData(obj, fullRecreatetable, out summs);
        if (summs != null && summs.Length > 0)
        {
          for (int i = 0; i < summs.Length; i++)
             this.summaries.Add(summs[i]);
        }
        return res;
      }
      return String.Empty;
    }

    public IStructureCatalog Structure
    {
      get
      {
        return structure;
      }
    }

    public ICatalog Catalog
    {
      get
      {
        return Structure;
      }
    }

    /// <summary>
    /// Clears this project's summaries and warnings after asking Core.StructureProject to free its
    /// catalogs.
    /// </summary>
    public void Free()
    {
      Core.StructureProject.FreeCatalogStructure();
      this.summaries.Clear();
      this.warnings.Clear();
    }

    /// <summary>
    /// Frees both catalogs and sets them to null, so Database1, Database2, Databases,
    /// SourceDatabase and DestinationDatabase return null afterwards. Dispose skips them for the
    /// same reason. The structure catalog is cleared but kept, and a full garbage collection is
    /// forced.
    /// </summary>
    internal void FreeCatalogStructure()
    {
      if (database1 != null)
      {
        database1.Free();
        database1 = null;
      }
      if (database2 != null)
      {
        database2.Free();
        database2 = null;
      }
      this.Structure.Clear();
      GC.Collect();
    }
    public static CoreProject NewProject()
    {
        return new CoreProject();
    }

      public static CoreProject NewProject(bool useDecry)
      {
          return new CoreProject(useDecry);
      }

    public static CoreProject NewProject(CoreProject templateProject)
    {
      return new CoreProject(templateProject);
    }

    #region logging mode
    private bool loggingMode = false;
    /// <summary>
    /// Logging mode (used to control log output)
    /// </summary>
    public bool LoggingMode
    {
      get { return loggingMode; }
      set { loggingMode = value; }
    }
    #endregion

    /// <summary>
    /// Pumps the Windows message queue first so a pending cancel request can set StopNeeded. It
    /// then throws ECancelException if stop is requested.
    /// </summary>
    internal void CheckCancel()
    {
      Application.DoEvents();
      if (IsProgressCanceled())
        throw new ECancelException();
    }
    /// <summary>
    /// Reports the abort text through Message, which outputs only in console mode.
    /// </summary>
    internal void HandleCancel(ECancelException e)
    {
      Message(strings.AbortedBecauseCancelPressed);
    }
    /// <summary>
    /// The static console flag decides whether the error text goes to standard output or to a modal
    /// error box.
    /// </summary>
    internal void HandleException(Exception ex)
    {
      if (IsConsoleMode)
      {
        Console.WriteLine(ex.Message);
      }
      else
      {
        MessageBox.Show(null,ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    internal void HandleException(Exception ex,string message)
    {
      if (IsConsoleMode)
      {
        Console.WriteLine(message);
        Console.WriteLine(ex.Message);
      }
      else
      {
        MessageBox.Show(null, message +Environment.NewLine+ ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    #region working modes
    /// <summary>
    /// Console mode
    /// </summary>
    public static bool IsConsoleMode
    {
      get
      {
        return isConsoleMode;
      }
      set
      {
        isConsoleMode = value;
      }
    }

    /// <summary>
    /// GUI mode
    /// </summary>
    public static bool IsGuiMode
    {
      get
      {
        return !IsConsoleMode;
      }
      set
      {
        IsConsoleMode = !value;
      }
    }
    #endregion

    #region consol handlers
    public event DelegateOnConsoleWriteLine OnConsoleWriteLine;

    #endregion

    /// <summary>
    /// Output is dropped when no OnConsoleWriteLine handler is attached.
    /// </summary>
    internal void WriteLine(string msg)
    {
      if (OnConsoleWriteLine != null)
      {
        OnConsoleWriteLine(msg);
      }
    }

    internal void Message(string msg)
    {
      if (IsConsoleMode)
      {
        WriteLine(msg);
      }
    }

    #region work with progress
    IProgressInfo totalProgress;
    /// <summary>
    /// the progress used
    /// </summary>
    public IProgressInfo TotalProgress
    {
      get
      {
        return totalProgress;
      }
    }
    
    /// <summary>
    /// Wraps the given progress in an EngineProgress, so its min/max limits apply. Each call starts
    /// a new wrapper with its counter at zero.
    /// </summary>
    public void SetProgressInfo(IProgressInfo total, IProgressInfo sub)
    {
      this.totalProgress = new EngineProgress(total);
    }
    
    public void SetProgressInfo(IProgressInfo total)
    {
      this.totalProgress = new EngineProgress(total);
    }
    
    internal const long UNDEFINED_PROGRESS = -1;

    /// <summary>
    /// Application.DoEvents runs before and after so the UI repaints. Any exception from the
    /// progress object is swallowed so progress display never stops the work. SetTo(min) does not
    /// reset the wrapper's counter used by Inc.
    /// </summary>
    public void InitTotalProgress(string progressText, int min, int max)
    {
      if(totalProgress != null)
      {
        Application.DoEvents();
        try
        {
          totalProgress.SetText(progressText);
          totalProgress.SetMin(min);
          totalProgress.SetMax(max);
          totalProgress.SetTo(min);
        }
        catch
        {
        }
        Application.DoEvents();
      }
    }

    internal void UpdateTotalProgress(string progressText)
    {
      if(totalProgress != null)
      {
        Application.DoEvents();
        try
        {
          totalProgress.SetText(progressText);
          totalProgress.Inc();
        }
        catch
        {
        }
        Application.DoEvents();
      }
    }

    /// <summary>
    /// Advances by one step. Unlike the text overload, it pumps messages only after the increment.
    /// </summary>
    internal void UpdateTotalProgress()
    {
      if (totalProgress != null)
      {
        try
        {
          totalProgress.Inc();
        }
        catch
        {
        }
        Application.DoEvents();
      }
    }

    internal bool IsProgressCanceled()
    {
      // Returns false when no progress object has been set.
      return totalProgress!= null ? totalProgress.StopNeeded : false;
    }
    
    internal void UpdateProgress(string text)
    {
      if(OnUpdateProgress != null)
        OnUpdateProgress(text);
    }
    
    internal void StageStart(ProgressStage stage, long countItems)
    {
      if(OnStageStart != null)
        OnStageStart(stage, countItems);
    }          
    #endregion

    #region work with naming
    public event DelegateOnGetQualifiedName OnGetQualifiedName;
    
    /// <summary>
    /// An attached OnGetQualifiedName handler replaces the default SqlHelper.BuildQualifiedName
    /// formatting.
    /// </summary>
    internal string GetQualifiedName(string owner, string name)
    {
      if (OnGetQualifiedName != null)
          return OnGetQualifiedName(owner, name);
      
      else
          return SqlHelper.BuildQualifiedName(owner, name);
    }
    
    internal string GetQualifiedName(IMatchedObject obj)
    {
        // Objects whose ObjectClass equals 0x40000000 are qualified with an empty owner. All
        // others use their own owner.
        return GetQualifiedName
					(((long)obj.ObjectClass == 0x40000000L)
					? string.Empty
					: obj.Owner,
					obj.Name);
    }
   
    public string CurrentOwnerCaption
    {
     get
     {
        // Uses the Schema caption when both servers are 90 or higher, and the Owner caption
        // otherwise.
        return this.IsSql2005Compatible ? strings.Schema : strings.Owner;
     }
    }

    #endregion

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes whichever catalogs are still present. Null catalogs, as left by
    /// FreeCatalogStructure, are skipped.
    /// </summary>
    protected void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (database1 != null) {
            database1.Dispose();
        }
        if (database2 != null) {
            database2.Dispose();
        }
      }
    }

  }
}
