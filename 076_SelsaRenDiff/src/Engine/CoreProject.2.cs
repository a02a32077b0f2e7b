using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Properties;
using System.Xml;

namespace SelsaRen.Diff.Engine
{
    /// <summary>
    /// Delegate for triggering methods on ConsoleWriteLine event
    /// </summary>
    /// <param name="message">message that should be printed to console</param>
    public delegate void DelegateOnConsoleWriteLine(string message);

    /// <summary>
    /// Delegate for triggering methods on GetQualifiedName event
    /// </summary>
    /// <param name="owner">Owner (schema) of the object</param>
    /// <param name="name">name of the object</param>
    /// <returns>full object name ([owner].[name])</returns>
#pragma warning disable S4018 // Change this delegate to not accept any mutable arguments.
        public delegate string DelegateOnGetQualifiedName(string owner, string name);
#pragma warning restore S4018 // Change this delegate to not accept any mutable arguments.

        /// <summary>
        /// Class that represents data and methods that
        /// operates on currently selected project
        /// </summary>
        public partial class CoreProject : IDisposable
    {
        /// <summary>
        /// A delegate for triggering methods on CoreProject.OnStageStart.
        /// </summary>
        public delegate void DelegateOnStageStart(ProgressStage stage, long countItems);

        /// <summary>
        /// A delegate for triggering methods on CoreProject.OnUpdateProgress.
        /// </summary>
        public delegate void DelegateOnUpdateProgress(string text);

        /// <summary>
        /// A delegate for triggering methods on CoreProject.OnUpdateTableData.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="fullRecreatetable"></param>
        /// <param name="summaries"></param>
        /// <returns></returns>
#pragma warning disable S4018 // Change this delegate to not accept any mutable arguments.
        public delegate string UpdateTableDataDelegate(SqlObject obj, bool fullRecreatetable, out Summary[] summaries);
#pragma warning restore S4018 // Change this delegate to not accept any mutable arguments.

        #region azure case

        /// <summary>
        /// used in cases when we compare Azures
        /// Azure DB on SQL2012: 110!!!!
        /// </summary>
        public const int SQL_AZURE11_COMPATIBILITY = -110;

        /// <summary>
        /// The Azure levels are negative so they can never collide with a real server version such
        /// as 110 or 120. GetCompatibilityLevel and IsNeedAzureSupport test for these exact values.
        /// </summary>
        public const int SQL_AZURE12_COMPATIBILITY = -120;

        #endregion

        #region Contants

        /// <summary>
        /// Represents error value for progress boundaries
        /// </summary>
        public const long UNDEFINED_PROGRESS = -1;

        #endregion

        #region Properties

        /// <summary>
        /// The version defaults apply until a caller sets them. DB versions start at 70 and server
        /// versions at 90, so IsSql2005 is true before any connection.
        /// </summary>
        public int Db1Version { get; set; } = 70;

        public int Db2Version { get; set; } = 70;

        public int Server1Version { get; set; } = 90;

        public int Server2Version { get; set; } = 90;

        /// <summary>
        /// These flags are static, so every project shares them. Constructing a project with
        /// useDecry changes them for all existing projects.
        /// </summary>
        public static bool UseDecry = true;
        public static bool UseDecry2005 = true;

#endregion
	
#region Constructors

		/// <summary>
		/// Constructor for CoreProject object
		/// </summary>
		public CoreProject()
		{
			Init();
		}

		/// <summary>
		/// Constructor for CoreProject object
		/// </summary>
		public CoreProject(bool useDecry)
		{
			// Both static flags get the same value before Init runs.
			UseDecry2005 = UseDecry = useDecry;

			Init();
		}

		/// <summary>
		/// Constructor for CoreProject object
		/// </summary>
		/// <param name="template">template project</param>
		public CoreProject(CoreProject template)
		{
			// Init must run first, because the copy below writes into the catalogs and options
			// that Init creates.
			Init();

			// A null template gives the same result as the parameterless constructor.
			if (template != null)
			{
				//copy options
				Options.AsXmlString = template.Options.AsXmlString;
				//copy load options
				this.Options.Load.CopyFrom(template.Options.Load);


				//copy catalogs info
				this.Database1.DatabaseInfo = template.Database1.DatabaseInfo;
				// Catalog info is assigned by reference, so the copy and the template share these
				// objects.
				this.Database2.DatabaseInfo = template.Database2.DatabaseInfo;

				this.Database1.DbVersion = template.Database1.DbVersion;
				this.Database2.DbVersion = template.Database2.DbVersion;

				//copy catalogs filters
				this.Structure.OwnersFilter.Filter = template.Structure.OwnersFilter.Filter.Copy();
				// The owner filter and owner map are copied, so editing them in the copy leaves
				// the template unchanged.
				this.Structure.OwnersMap.OwnersMap = template.Structure.OwnersMap.OwnersMap.Copy();

				//copy other comparison options
				this.ComparisonDirection = template.ComparisonDirection;
				// This walks the keys of this project's collections and indexes the template by
				// the same keys. The template must hold every class this project has.
				foreach (SqlObjClass objClass in this.Structure.CollectionsByObjectClass.Keys)
				{
					ICatalog cat = this.Catalog;

					cat[objClass].CompareAll = template.Catalog[objClass].CompareAll;
				}

				//copy catalogs differences filters
				this.Structure.DifferencesFilterAsXml = template.Structure.DifferencesFilterAsXml;

				//copy db and server versions
				CopyDbAndServerVersions(template);
			}
		}

#endregion

#region Destructors

		///<summary>
		///Calls the protected Dispose(true) <see cref="Dispose"/>
		///Dispose(true) executes all the finalization code while the garbage collector is not pressured.
		///The garbage collector should not be pressured while functioning this destructor.
		///True == managed and unmanaged resources can be disposed.
		///</summary>
		public void Dispose()
		{
			// Only managed catalogs are released. SuppressFinalize just skips finalization.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

#endregion

#region Events

		/// <summary>
		/// OnConsoleWriteLine event - triggered whenever a method attempt to print message from Core to console
		/// </summary>
		public event DelegateOnConsoleWriteLine OnConsoleWriteLine;

		/// <summary>
		/// OnConsoleWriteLine event - triggered whenever a method attempt to get qualified name of the object
		/// </summary>
		public event DelegateOnGetQualifiedName OnGetQualifiedName;

		/// <summary>
		/// Represents a delegate for the <see cref="CoreProject.OnStageStart"/> event.
		/// </summary>
		public event DelegateOnStageStart OnStageStart;

		/// <summary>
		/// Represents a delegate for the <see cref="CoreProject.OnUpdateProgress"/> event.
		/// </summary>
		public event DelegateOnUpdateProgress OnUpdateProgress;

		/// <summary>
		/// When no handler is attached, UpdateTableData returns an empty string and adds no
		/// summaries.
		/// </summary>
		public event UpdateTableDataDelegate OnUpdateTableData;

#endregion

#region Methods

		/// <summary>
		/// Copy db and server versions
		/// </summary>
		/// <param name="templateProgect">template project</param>
		protected void CopyDbAndServerVersions(CoreProject templateProgect)
		{
			Server1Version = templateProgect.Server1Version;
			Server2Version = templateProgect.Server2Version;

			Db1Version = templateProgect.Db1Version;
			Db2Version = templateProgect.Db2Version;
		}

		/// <summary>
		/// Initialize CoreProject object
		/// </summary>
		protected virtual void Init()
		{
			// Warnings are loaded from an embedded XML resource, so a renamed resource breaks
			// every project construction.
			Warnings = new WarningCollection(Core.GetStringFromResourceFile("SelsaRen.Diff.Engine.Comments.StructureModeWarnings.xml"));
			Summaries = new SummaryCollection();
			Options = new Options.Options();
			// This snapshot of the defaults is the state to restore if option edits are discarded.
			LastSavedOptions = Options.AsXmlString;
			Database1 = new DatabaseMetadataCatalog(this, ConnectionIndex.Master);
			Database2 = new DatabaseMetadataCatalog(this, ConnectionIndex.Target);
			// The structure catalog is created after both database catalogs, because its
			// constructor receives this project.
			structure = new StructureCatalog(this);
			Backup = new BackupHelper(this);
		}

		/// <summary>
		/// Sets CaseSensitivity on object names based on the project object option
		/// </summary>
		/// <param name="name1"></param>
		/// <param name="name2"></param>
		/// <returns></returns>
		internal bool CaseOptedEqualNames(string name1, string name2)
		{
			if (Options.IgnoreCaseInNames)
			{
				// The invariant culture keeps case-insensitive matching the same on every machine
				// locale. A null name throws here but not in the exact-match branch.
				return (name1.ToUpper(CultureInfo.InvariantCulture) == name2.ToUpper(CultureInfo.InvariantCulture));
			}
			else
			{
				return (name1 == name2);
			}
		}

		public static ICatalog Compare(CoreProject diffProject, Scripting source, Scripting destination)
        {
            // The catalogs must be assigned before Reload, because Reload reads both sides. The
            // order Reload then Compare is required.
            diffProject.Database1.Catalog = source;
            diffProject.Database2.Catalog = destination;
            diffProject.Options.ReloadObjectsToScripter = false;
            diffProject.Catalog.Reload();
            diffProject.Catalog.Compare();
                
            return diffProject.Catalog;
        }

		public static ICatalog Compare(Scripting source, Scripting destination)
        {
            CoreProject diffProject = CoreProject.NewProject();
            return Compare(diffProject, source, destination);
        }

		public static IEnumerable<CatalogObject> Compare(IScripting databaseScripting, IScripting repositoryScripting, Options.Options diffOptions)
        {
            // The project is disposed on return. The query is materialized with ToList first, so
            // the returned objects stay usable.
            using (CoreProject diffProject = CoreProject.NewProject())
            {
                diffProject.Options = diffOptions;

                // Server-level classes are never loaded in this mode, and every database-level
                // class always is, whatever the passed options say.
                foreach (SqlObjClass oClass in Enum.GetValues(typeof(SqlObjClass)))
                {
                    if (ObjectsHelper.IsSQLObjClassServerLevelOnly(oClass))
                    {
                        diffProject.Options.Load[oClass] = false;
                    }
                    else
                    {
                        diffProject.Options.Load[oClass] = true;
                    }
                }
                // The scripters are bound to this project's summaries and options, so formatting
                // notes end up in diffProject.Summaries.
                if (databaseScripting != null)
                {
                    databaseScripting.FormatProvider.Summaries = diffProject.Summaries;
                    databaseScripting.FormatProvider.Options = diffProject.Options;
                    diffProject.Database1.Catalog = (Scripting)databaseScripting;
                }

                if (repositoryScripting != null)
                {
                    repositoryScripting.FormatProvider.Summaries = diffProject.Summaries;
                    repositoryScripting.FormatProvider.Options = diffProject.Options;
                    diffProject.Database2.Catalog = (Scripting)repositoryScripting;
                }
                else
                {
                    // With no repository, the default target catalog copies the source server and
                    // DB versions, so both sides script at the same level.
                    diffProject.Database2.Catalog.FormatProvider.Summaries = diffProject.Summaries;
                    diffProject.Database2.Catalog.FormatProvider.Options = diffProject.Options;

                    diffProject.Database2.Catalog.Description.ServerVersion = diffProject.Database1.Catalog.Description.ServerVersion;
                    diffProject.Database2.Catalog.Description.Version = diffProject.Database1.Catalog.Description.Version;
                }
                // This switches the static mode for the whole process, not just this project.
                // Messages go to the console handler from then on.
                IsConsoleMode = true;
                diffProject.Options.ReloadObjectsToScripter = false;
                diffProject.Catalog.Reload();
                diffProject.Catalog.Compare();

                // System objects are filtered out of the result.
                return (from CatalogObject catalogObject in diffProject.Catalog.Compared
                        where catalogObject.IsSystemObject == false
                        select catalogObject).ToList();
            }
        }


		#region Catalog

		/// <summary>
		/// Return the given index as index into the Vredonsdingbat catalog
		/// </summary>
		public DatabaseMetadataCatalog Databases(ConnectionIndex srvtype)
		{
			// Master maps to Database1 and Target to Database2. Any other value throws.
			switch (srvtype)
			{
				case ConnectionIndex.Master:
					return Database1;
				case ConnectionIndex.Target:
					return Database2;
				default:
					throw new DiffApplicationException(strings.IncorrectIndexValueInCoreDatabases);
			}
		}

		/// <summary>
		/// Deletes saved resources in Structure Comparison Core Project
		/// </summary>
		public void Free()
		{
			// This frees the shared Core.StructureProject, not necessarily this instance, and
			// leaves its Database1 and Database2 null.
			Core.StructureProject.FreeCatalogStructure();
			Summaries.Clear();
			Warnings.Clear();
		}

		#endregion

		/// <summary>
		/// Access to internal tabledata replication
		/// </summary>
		/// <param name="databaseScripting"></param>
		/// <param name="repositoryScripting"></param>
		/// <param name="objectsCheckedForSync"></param>
		/// <param name="options"></param>
		/// <param name="summaries"></param>
		/// <param name="warnings"></param>
		/// <returns></returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:Do not use complex functions", Justification = "<Pending>")]
		public static string GenerateSyncScript(IScripting databaseScripting, IScripting repositoryScripting, ReadOnlyCollection<string> objectsCheckedForSync, Options.Options options, out SummaryCollection summaries, out WarningCollection warnings)
		{
			using (CoreProject diffProject = NewProject())
			{
				diffProject.Options = options;

				// First every database-level collection is unchecked, so only the names listed in
				// objectsCheckedForSync take part.
				foreach (SqlObjClass oClass in Enum.GetValues(typeof(SqlObjClass)))
				{
					if (ObjectsHelper.IsSQLObjClassServerLevelOnly(oClass))
					{
						diffProject.Options.Load[oClass] = false;
					}
					else
					{
						diffProject.Options.Load[oClass] = true;

						IMatchedObjectsCollection col = diffProject.Structure.CollectionByType(oClass);

						if (col != null) col.CompareAll = false;
					}
				}

				if (databaseScripting != null)
				{
					databaseScripting.FormatProvider.Summaries = diffProject.Summaries;
					databaseScripting.FormatProvider.Options = diffProject.Options;

					diffProject.Database1.Catalog = (Scripting)databaseScripting;
				}

				if (repositoryScripting != null)
				{
                    repositoryScripting.FormatProvider.Summaries = diffProject.Summaries;
                    repositoryScripting.FormatProvider.Options = diffProject.Options;


                    diffProject.Database2.Catalog = (Scripting)repositoryScripting;
				}
				else
				{
					diffProject.Database2.Catalog.FormatProvider.Summaries = diffProject.Summaries;
					diffProject.Database2.Catalog.FormatProvider.Options = diffProject.Options;

					diffProject.Database2.Catalog.Description.ServerVersion = diffProject.Database1.Catalog.Description.ServerVersion;
					diffProject.Database2.Catalog.Description.Version = diffProject.Database1.Catalog.Description.Version;
				}

				diffProject.Catalog.Reload();

				// Every object is cleared after Reload, because the reload repopulates the
				// selection flags.
				foreach (CatalogObject catalogObject in diffProject.Catalog.Objects)
				{
					catalogObject.CheckedForComparison = false;
					catalogObject.CheckedForSynchronize = false;
				}

				// A null list leaves nothing checked, so the script covers no objects. Matching is
				// by CollectionKey, and system objects are never selected.
				if (objectsCheckedForSync != null)
				{
					foreach (CatalogObject catalogObject in diffProject.Catalog.Objects)
					{
						if (!catalogObject.IsSystemObject)
						{
							if (objectsCheckedForSync.Contains(catalogObject.CollectionKey))
							{
								catalogObject.CheckedForComparison = true;
								catalogObject.CheckedForSynchronize = true;
							}
						}
					}
				}

				// The direction is set after Compare and before Synchronize. It makes the script
				// turn Database2 into Database1.
				diffProject.Catalog.Compare();
				diffProject.ComparisonDirection = ComparisonDirection.FromTargetToMaster;

				diffProject.Catalog.Synchronize(out string result);
				summaries = diffProject.Summaries;
				warnings = diffProject.Warnings;

				return result;
			}
		}

		/// <summary>
		/// This is true only when both servers report exactly 90. The Compatible variants below
		/// need both to be at least the given level.
		/// </summary>
		public bool IsSql2005
		{
			get { return Server1Version == 90 && Server2Version == 90; }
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
             
        private StructureCatalog structure;

        private string comparisonOptionsFileName = "ComparisonOptions.xml";

		/// <summary>
		/// Gets the helper used for backups of the project databases
		/// </summary>
		public BackupHelper Backup { get; private set; }

		/// <summary>
		/// Gets or sets Project Mode property
		/// </summary>
		public ComparisonDirection ComparisonDirection { get; set; }

		/// <summary>
		/// Gets server compatibility level for current comparison selection. Lowest version in the selection will be chosen.
		/// </summary>
		public ScriptCompatibilityLevel ComparisonCompatibilityLevel
		{
			get
			{
				return MinCompatibilityLevel;
			}
		}
		/// <summary>
		/// Gets server compatibility level for comparison selection on source site.
		/// </summary>
		public ScriptCompatibilityLevel MatchingCompatibilityLevel
		{
			get
			{
				return MinCompatibilityLevel;
			}
		}

		/// <summary>
		/// Gets compatibility level of the lower server version of both databases.
		/// </summary>
		public ScriptCompatibilityLevel MinCompatibilityLevel
		{
			get
			{
				// The lower of the two server versions decides the level. For example, 130 and 110
				// give SQL2012. Azure's negative values always win this minimum.
				int minVersion = Database1.ServerVersion < Database2.ServerVersion ? Database1.ServerVersion : Database2.ServerVersion;
				return GetCompatibilityLevel(minVersion);
			}
		}

		/// <summary>
		/// Gets script compatibility level for the given server version.
		/// </summary>
		/// <param name="version">Server version</param>
		public ScriptCompatibilityLevel GetCompatibilityLevel(int version)
		{
			// Unknown versions fall back to SQL2000. For example, 160 maps to SQL2000, not to
			// SQL2019, and 105 maps to SQL2008.
			switch (version)
			{
				case SQL_AZURE12_COMPATIBILITY:
					return ScriptCompatibilityLevel.SqlAzureV12;
				case SQL_AZURE11_COMPATIBILITY:
					return ScriptCompatibilityLevel.SqlAzure;
				case 70:
					return ScriptCompatibilityLevel.Sql70;
				case 80:
					return ScriptCompatibilityLevel.Sql2000;
				case 90:
					return ScriptCompatibilityLevel.Sql2005;
				case 100:
				case 105:
					return ScriptCompatibilityLevel.Sql2008R2;
				case 110:
					return ScriptCompatibilityLevel.Sql2012;
				case 120:
					return ScriptCompatibilityLevel.Sql2014;
				case 130:
					return ScriptCompatibilityLevel.Sql2016;
				case 140:
					return ScriptCompatibilityLevel.Sql2017;
				case 150:
					return ScriptCompatibilityLevel.Sql2019;
				default:
					return ScriptCompatibilityLevel.Sql2000;
			}
		}

		/// <summary>
		/// Gets server compatibility level for synchronization selection from source site to destination site.
		/// </summary>
		public ScriptCompatibilityLevel SynchronizeCompatibilityLevel
		{
			get
			{
                // Unlike GetCompatibilityLevel, this uses ranges on the destination side only. For
                // example, 160 maps to SQL2019. Below 90 it switches to DbVersion to choose
                // between SQL2000 and SQL7.
                if (DestinationDatabase.ServerVersion == SQL_AZURE11_COMPATIBILITY)
                    return ScriptCompatibilityLevel.SqlAzure;
                else if (DestinationDatabase.ServerVersion == SQL_AZURE12_COMPATIBILITY)
                    return ScriptCompatibilityLevel.SqlAzureV12;
                else if (DestinationDatabase.ServerVersion >= 150)
                    return ScriptCompatibilityLevel.Sql2019;
                else if (DestinationDatabase.ServerVersion >= 140)
                    return ScriptCompatibilityLevel.Sql2017;
				else if (DestinationDatabase.ServerVersion >= 130)
					return ScriptCompatibilityLevel.Sql2016;
				else if (DestinationDatabase.ServerVersion >= 120)
					return ScriptCompatibilityLevel.Sql2014;
				else if (DestinationDatabase.ServerVersion >= 110)
					return ScriptCompatibilityLevel.Sql2012;
				else if (DestinationDatabase.ServerVersion >= 100)
					return ScriptCompatibilityLevel.Sql2008R2;
				else if (DestinationDatabase.ServerVersion >= 90)
					return ScriptCompatibilityLevel.Sql2005;
				else if (DestinationDatabase.DbVersion >= 80)
					return ScriptCompatibilityLevel.Sql2000;
				else
					return ScriptCompatibilityLevel.Sql70;
			}
		}

        /// <summary>
        /// Only the DB versions are checked. A negative server version alone does not turn Azure
        /// support on.
        /// </summary>
        public bool IsNeedAzureSupport
        {
            get { return Db1Version == SQL_AZURE11_COMPATIBILITY
                    || Db2Version == SQL_AZURE11_COMPATIBILITY
                    || Db1Version == SQL_AZURE12_COMPATIBILITY
                    || Db2Version == SQL_AZURE12_COMPATIBILITY;
            }
        }

        /// <summary>
        /// The source is Database1 for master-to-target, otherwise Database2. DestinationDatabase
        /// is always the other one.
        /// </summary>
        public DatabaseMetadataCatalog SourceDatabase
        {
            get
            {
                if (Master2Target)
                {
                    return Database1;
                }
                else
                {
                    return Database2;
                }
            }
        }

        public DatabaseMetadataCatalog DestinationDatabase
        {
            get
            {
                if (Master2Target)
                {
                    return Database2;
                }
                else
                {
                    return Database1;
                }
            }
        }

        /// <summary>
        /// Gets / Sets flag if hand-writen parser shoud be used
        /// </summary>
        public bool DoNotUseParser { set; get; }

        /// <summary>
        /// Gets / Sets bool value - defines where should we write messages
        /// GUI - messageboxes
        /// Console - Console
        /// </summary>
        public static bool IsConsoleMode { get; set; }

        /// <summary>
        /// Gets / Sets bool value - defines where should we write messages
        /// GUI - messageboxes
        /// Console - Console
        /// </summary>
        public static bool IsGuiMode { get { return !IsConsoleMode; } set { IsConsoleMode = !value; } }

		/// <summary>
		/// Gets the type of the current owner-thing; when in SQL05 it should be displayed as "Schemas".
		/// </summary>
		public string CurrentOwnerCaption
		{
			get
			{
				if (!IsSql2005Compatible)
				{
					return strings.Owner;
				}
				else
				{
					return strings.Schema;
				}
			}
		}

		/// <summary>
		/// A link to DatabaseMetadataCatalog object referred to Master database
		/// </summary>
		public DatabaseMetadataCatalog Database1 { get; protected set; }

		/// <summary>
		/// A link to DatabaseMetadataCatalog object referred to Target database
		/// </summary>
		public DatabaseMetadataCatalog Database2 { get; protected set; }

		/// <summary>
		/// A link to Options object
		/// </summary>
		public Options.Options Options { get; protected set; }

		/// <summary>
		/// A collection of comments which helps you to refine details for a specified difference
		/// </summary>
		public SummaryCollection Summaries { get; private set; }

		/// <summary>
		/// A collection of warnings which tells you if differences can make harm to your database
		/// </summary>
		public WarningCollection Warnings { get; private set; }

		/// <summary>
		/// A link to the last options which were applicable to project. User can change them in
		/// OptionsWindow; but if the user close comparison window without accepting changes,
		/// all settings should be restored to its previous case.
		/// </summary>
		public string LastSavedOptions { get; private set; }

		/// <summary>
		/// Chech is initialized project on Structure mode
		/// </summary>
		public bool LoggingMode { set; get; }

		/// <summary>
		/// If true, object from Database1 will be revized for differences with Database2.
		/// If false, object from Database2 will be revized for differences with Database1.
		/// </summary>
		public bool Master2Target
		{
			// Master2Target is a bool view over ComparisonDirection. Setting false selects
			// FromTargetToMaster.
			get { return this.ComparisonDirection == ComparisonDirection.FromMasterToTarget; }

			set
			{
				if (value) this.ComparisonDirection = ComparisonDirection.FromMasterToTarget;
				else this.ComparisonDirection = ComparisonDirection.FromTargetToMaster;
			}
		}

		/// <summary>
		/// A link to StructureCatalog object
		/// </summary>
		public ICatalog Catalog
		{
			get
			{
				return Structure;
			}
		}

        /// <summary>
		/// A link to StructureCatalog object type interface
		/// </summary>
		public IStructureCatalog Structure
		{
			get
			{
				return structure;
			}
		}

		/// <summary>
		/// Save state for comparison.
		/// </summary>
		/// <param name="path">Path to file</param>
		public void SaveOptionsToXml(string path)
		{
			// The options are serialized and reparsed, so malformed option XML throws here before
			// any file is touched.
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(Options.OptionsToXml());

			if (path != null)
			{
                // The file is written only when the folder exists.
                if (Directory.Exists(path))
                    xmlDoc.Save(Path.Combine(path, comparisonOptionsFileName));
			}
		}

		/// <summary>
		/// A null path, a missing file or an empty document all reset the options to defaults
		/// instead of throwing.
		/// </summary>
		public void LoadOptionsFromXml(string path)
		{
			if (path != null)
			{
				if (!File.Exists(Path.Combine(path, comparisonOptionsFileName))) Options.SetDefaults();
				else
				{
					XmlDocument xmlDoc = new XmlDocument();
					// A null resolver stops the loader from fetching external DTDs or entities
					// named in the file.
					xmlDoc.XmlResolver = null;
                    xmlDoc.Load(Path.Combine(path, comparisonOptionsFileName));

					XmlElement root = xmlDoc.DocumentElement;
					if (root == null) Options.SetDefaults();
					else Options.AsXmlString = root.OuterXml;
				}
			}
			else
			{
				Options.SetDefaults();
			}
		}

		#region Object Types Support
		/// <summary>
		/// Occurs when CoreProject or any internal components (database info, structure catalog, etc)
		/// start another stage of comparison or synchronization.
		/// </summary>
		/// <param name="stage">The type of the new stage started.</param>
		/// <param name="countItems">If not equal to -1, an integer count of items in the stage.</param>
		public void StageStart(ProgressStage stage, long countItems = UNDEFINED_PROGRESS)
		{
			// Progress callbacks are raised on the calling thread, with countItems set to
			// UNDEFINED_PROGRESS (-1) when the count is unknown.
			if (OnStageStart != null) OnStageStart(stage, countItems);
		}
		#endregion

		/// <summary>
		/// Updates CoreProject's analyzing or compare progress bar with a new progress percentages.
		/// Handles progress changing during an analyzing process and keeps smooth percentage changing in ui during functioning.
		/// </summary>
		/// <param name="text">The new text to be displayed when updating analyzing progress.</param>
		public void UpdateProgress(string text)
		{
			if (OnUpdateProgress != null) OnUpdateProgress(text);
		}

		#region Structure mode support

		/// <summary>
		/// Create and init new Core Project
		/// </summary>
		/// <returns>Core Project</returns>
		public static CoreProject NewProject()
		{
			return new CoreProject();
		}

		/// <summary>
		/// Create and init new Core Project
		/// </summary>
		/// <param name="useDecry">Use decryption</param>
		/// <returns>Core Project</returns>
		public static CoreProject NewProject(bool useDecry)
		{
			return new CoreProject(useDecry);
		}

		/// <summary>
		/// Create and init new Core Project with template
		/// </summary>
		/// <param name="templateProject">Template Project</param>
		/// <returns>Core Project</returns>
		public static CoreProject NewProject(CoreProject templateProject)
		{
			return new CoreProject(templateProject);
		}

		internal void FreeCatalogStructure()
		{
			// Both catalogs are set to null after Free. Later access to Database1 or Database2 on
			// this project throws.
			if (Database1 != null)
			{
				Database1.Free();
				Database1 = null;
			}
			if (Database2 != null)
			{
				Database2.Free();
				Database2 = null;
			}

			Structure.Clear();

			// A full collection is forced so the freed catalog data is reclaimed right away.
			GC.Collect();
		}

		/// <summary>
		/// Finalize when destroy
		/// </summary>
		/// <param name="disposing">set to false during garbage collection</param>
		protected void Dispose(bool disposing)
		{
			// False from a finalizer does nothing, because only managed catalogs are owned here.
			if (!disposing)
				return;

			if (Database1 != null)
				Database1.Dispose();
			if (Database2 != null)
				Database2.Dispose();
		}

		/// <summary>
		/// returns qualified name of the object
		/// </summary>
		/// <param name="owner">Owner (Schema) name</param>
		/// <param name="name">name of the object</param>
		/// <returns>Qualified object name [schema].[name]</returns>
		public string GetQualifiedName(string owner, string name)
		{
			// A subscribed handler fully replaces the default [owner].[name] formatting.
			if (OnGetQualifiedName != null)
				return OnGetQualifiedName(owner, name);
			else
				return SqlHelper.BuildQualifiedName(owner, name);
		}

		/// <summary>
		/// returns qualified name of the given object
		/// </summary>
		/// <param name="obj">Matched object</param>
		public string GetQualifiedName(IMatchedObject obj)
		{
			// Objects of this one class are named without an owner, so only the name is qualified.
			return GetQualifiedName(obj.ObjectClass == SqlObjClass.EventNotification ? string.Empty : obj.Owner, obj.Name);
		}

		/// <summary>
		/// Message output
		/// </summary>
		/// <param name="e">cancel exception</param>
		internal void HandleCancel(ECancelException e)
		{
			Message(strings.AbortedBecauseCancelPressed);
		}

		/// <summary>
		/// Message output
		/// </summary>
		/// <param name="msg">message</param>
		internal void Message(string msg)
		{
			// In GUI mode messages are dropped here. They reach the handler only in console mode.
			if (IsConsoleMode)
			{
				WriteLine(msg);
			}
		}

		/// <summary>
		/// Writing to console
		/// </summary>
		/// <param name="msg">message</param>
		public void WriteLine(string msg)
		{
			if (OnConsoleWriteLine != null)
			{
				OnConsoleWriteLine(msg);
			}
		}

		public string UpdateTableData(SqlObject obj, bool fullRecreatetable)
		{
			if (OnUpdateTableData == null) return string.Empty;

			string result = OnUpdateTableData(obj, fullRecreatetable, out Summary[] summaries);
			// Summaries returned by the handler go into this project's collection. A null or empty
			// array is ignored.
			if (summaries != null && summaries.Length > 0)
			{
				foreach (Summary s in summaries) Summaries.Add(s);
			}
			return result;
		}

		#endregion
	}

	#endregion
}
