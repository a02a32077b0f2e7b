/*
 * Engine controller for a rule-checking tool, reached through the lazily created static Instance.
 * It holds the loaded project and its rulebase DataSet, the server connection, the options, the
 * logger, one cached script host per language and a dictionary of resultsets keyed by ID. A run is
 * GetResultItemsCount, which writes the log header and counts the objects each rule will visit,
 * followed by RunRules, which evaluates each rule's compiled script against each matching object
 * in RunRuleVsObject and files ResultsetItems into CurrentResultset. Scripts can report several
 * results per object through OnPass and OnViolate, which read the m_ fields that RunRuleVsObject
 * sets. Stop sets State to Idle, and the loops poll it. Results are exported as a FixSQL script,
 * as XML, or as an HTML report built by filling [[TAG]] placeholders and pruning [[[SECTION]]]
 * blocks in resource templates from the nested statistics classes.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlScript;
using SelsaRen.Enforce.SqlServer;
using SelsaRen.Enforce.SqlServer.Broker;
using SelsaRen.Enforce.ScriptingHost;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Rule = SelsaRen.Enforce.SqlServer.Rule;

namespace SelsaRen.Enforce.Engine.Model
{
	public sealed class Controller
	{
		/// <summary>
		/// Marker for an unsaved model item. Update(SeverityModel) and Update(Category) compare the
		/// item's ID with the literal -1 to decide between inserting and renaming.
		/// </summary>
		public const int NEW_ID = -1;

        #region Constructors
        /// <summary>
        /// All state comes from field initializers. The constructor is public, but GetFixSQLScript,
        /// GetHtmlReport, SafeDataManipulation and the statistics classes read Controller.Instance
        /// rather than this, so a second instance would still take part of its data from the
        /// singleton.
        /// </summary>
        public Controller()
        {
        }

        #endregion
        #region Public events

		/// <summary>
		/// OnBeforeRunRule and OnAfterRunRule fire around every single rule-versus-object
		/// evaluation in RunRuleVsObject. The OnResultsetItem and OnEnforceRule events raised by
		/// the CurrentResultsetItem and CurrentRule setters fire only while State is Idle, so they
		/// stay silent for the whole run.
		/// </summary>
		public event EventHandler<ResultsetItemEventArgs> OnAfterRunRule;
		public event EventHandler<ResultsetItemEventArgs> OnBeforeRunRule;
		public event EventHandler OnCategoryChanged;
		public event EventHandler<ControllerStateEventArgs> OnControllerStateChanged;
		public event EventHandler<SqlDbObjectEventArgs> OnCurrentContext;
		public event EventHandler<EnforceRuleEventArgs> OnEnforceRule;
		public event EventHandler<EnforceRuleEventArgs> OnEnforceRuleConditionEdit;
		public event EventHandler OnOptionsChanged;
		public event EventHandler OnProjectChanged;
		/// <summary>
		/// Raised by SignalResultCountChanged with the running total from the counting pass, so a
		/// listener can size a progress display before RunRules starts.
		/// </summary>
		public event EventHandler<ResultsetItemScanEventArgs> OnResultsetCountChanged;
		public event EventHandler<ResultsetItemEventArgs> OnResultsetItem;
		/// <summary>
		/// Raised from the finally block of PostConnectToServer, so it fires on a failed connection
		/// too, and then carries a null server.
		/// </summary>
		public event EventHandler<ServerEventArgs> OnServerChanged;
		public event EventHandler OnSeverityChanged;

        #endregion

        #region Public Properties
		public string ConnectionString
		{
			// Returns the stored string only while a server object exists. PreConnectToServer and
			// Initialize null the server and a failed PostConnectToServer clears both, and in each
			// of those states this returns an empty string.
			get
			{
				// this is a risk, since actual client's connection is exposed!
				return server != null ? connectionString : string.Empty;
			}
		}
		/// <summary>
		/// Picks the shared host for the rule's condition language. The host's imports and
		/// references apply to every rule compiled with it.
		/// </summary>
		public ScriptHost GetScriptHost(EnforceRulePrincipal aRule)
		{
			return GetScriptHost(aRule.Language);
		}
		/// <summary>
		/// Lazily creates one host per language and keeps it for the controller's lifetime. CSharp
		/// gets the C# host and every other value shares the VB host. The Project setter clears
		/// only the scriptHost field, so these two hosts survive a project change.
		/// </summary>
		public ScriptHost GetScriptHost(ConditionLanguage aLanguage)
		{
			if ((ScriptLanguage)aLanguage == ScriptLanguage.CSharp)
			{
				if (scriptHostCSharp == null)
				{
					scriptHostCSharp = CreateScriptHost(aLanguage);
				}
				return scriptHostCSharp;
			}
			else
			{
				if (scriptHostVB == null)
				{
					scriptHostVB = CreateScriptHost(aLanguage);
				}
				return scriptHostVB;
			}
		}
		/// <summary>
		/// Builds a new host on every call, stores it in the shared scriptHost field and registers
		/// anObject under the code name "ActiveObject". This replaces the host that
		/// RunRulesOnServer assigned, and unlike CreateScriptHost it adds no imported namespaces or
		/// referenced assemblies.
		/// </summary>
		public ScriptHost GetScriptHost(EnforceRulePrincipal aRule, IRuledObjectBase anObject, ConditionLanguage aLanguage)
		{
			scriptHost = new ScriptHost((ScriptLanguage)aLanguage);
			scriptHost.AddCodeObject("ActiveObject", anObject);
			return scriptHost;
		}
		/// <summary>
		/// Sets up the namespaces every compiled condition may use unqualified, plus the
		/// System.Core and System.Xml references that LINQ and XML need. GetScriptHeader turns
		/// ImportedNamespaces into the using or Imports lines shown in the editor, so a namespace
		/// added here also appears in that header.
		/// </summary>
		private static ScriptHost CreateScriptHost(ConditionLanguage language)
		{
			var host = new ScriptHost(language.Language);
			host.ImportedNamespaces.Add("System");
			host.ImportedNamespaces.Add("System.Linq");
			host.ImportedNamespaces.Add("System.Collections");
			host.ImportedNamespaces.Add("System.Collections.Specialized");
			host.ImportedNamespaces.Add("System.Collections.Generic");
			host.ImportedNamespaces.Add("System.Xml");
			host.ImportedNamespaces.Add("System.Text");
			host.ImportedNamespaces.Add("System.Text.RegularExpressions");
			host.ImportedNamespaces.Add("System.IO");
			host.ImportedNamespaces.Add("SelsaRen.Enforce.SqlMetaData");
			host.ImportedNamespaces.Add("SelsaRen.Enforce.SqlServer");
			host.ImportedNamespaces.Add("SelsaRen.Enforce.SqlScript");
			host.ImportedNamespaces.Add("SelsaRen.Enforce.SqlServer.Broker");
			// VB conditions also import Microsoft.VisualBasic so its built-in functions resolve
			// without qualification.
			if (language.Language == ScriptLanguage.VB)
			{
				host.ImportedNamespaces.Add("Microsoft.VisualBasic");
			}

			host.ReferencedAssemblies.Add("System.Core.dll");
			host.ReferencedAssemblies.Add("System.Xml.dll");
			return host;
		}
        /// <summary>
        /// These read through Rules to Project. Reading Project with no project loaded creates an
        /// empty one and raises OnProjectChanged, so the first touch of any forwarding property
        /// below can raise that event.
        /// </summary>
        public EnforceRulePrincipals ActiveRules => Rules.ActiveRules;

		/// <summary>
		/// Read by SafeDataManipulation to choose the condition prefix and by PostConnectToServer
		/// to decide whether a requested system database may be selected.
		/// </summary>
		public Controller.EngineApplication Application { get; set; }

        public Categories Categories => this.Project.Categories;

        /// <summary>
        /// The CurrentRule setter and RunRuleVsObject both overwrite this field, so it holds
        /// whichever rule was selected or run last.
        /// </summary>
        public EnforceRulePrincipal CurrentExceptionRule
		{
			get
			{
				return currentExceptionRule;
			}
			set
			{
				currentExceptionRule = value;
			}
		}
		/// <summary>
		/// Returns null while CurrentResultsetID, which starts at -1, has no entry. EndLogging,
		/// RunRules, RunRuleVsObject and the handlers dereference it, so AddNewResultset must run
		/// before a run starts.
		/// </summary>
		public Resultset CurrentResultset
		{
			get
			{
				Resultset result = null;
				if (resultsets.ContainsKey(CurrentResultsetID))
				{
					result = resultsets[CurrentResultsetID];
				} // if
				return result;
			}
		}
		public ResultsetItem CurrentResultsetItem
		{
			get
			{
				return currentResultsetItem;
			}
			set
			{
				// The event is gated on a reference change and on Idle State. CurrentRule is
				// reassigned on every set, even when the same item is passed again, so
				// OnEnforceRule can still fire for an unchanged item while idle.
				if (!ReferenceEquals(currentResultsetItem, value))
				{
					currentResultsetItem = value;
					if ((OnResultsetItem != null) && (State == EngineState.Idle))
					{
						OnResultsetItem(this, new ResultsetItemEventArgs(currentResultsetItem));
					} // if
				} // if
				// A null item clears CurrentRule, and through that CurrentExceptionRule as well.
				CurrentRule = currentResultsetItem != null ? currentResultsetItem.Rule : null;
			}
		}

		public EnforceRulePrincipal CurrentRule
		{
			get
			{
				return currentRule;
			}
			set
			{
				// The exception rule follows the selection, so the two fields stay equal until
				// RunRuleVsObject sets CurrentExceptionRule on its own.
				currentRule = value;
				currentExceptionRule = value;
				if ((OnEnforceRule != null) && (State == EngineState.Idle))
				{
					OnEnforceRule(this, new EnforceRuleEventArgs(currentRule, false));
				} // if
			}
		}
        public EnforceRulePrincipals InactiveRules => Rules.InactiveRules;

        /// <summary>
        /// Created on first access with no locking.
        /// </summary>
        public static Controller Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Controller();
				}
				return instance;
			}
		}
		/// <summary>
		/// Created on first access and bound to this controller. BeginLogging must call Initialize
		/// before the entries of a run are appended.
		/// </summary>
		public Logger Logger
		{
			get
			{
				if (logger == null)
				{
					logger = new Logger(this);
				}

				return logger;
			}
		}
		public string LoggerFile
		{
			get
			{
				return loggerFile;
			}
			internal set
			{
				loggerFile = value;
			}
		}
		public SqlObjectTypes ObjectTypes => this.Project.ObjectTypes;

        /// <summary>
        /// Loaded once from OptionsBase.GetLastOptions and initialized on that first read. Later
        /// reads return the same object, which SaveOptions persists.
        /// </summary>
        public Options Options
		{
			get
			{
				if (options == null)
				{
					options = OptionsBase.GetLastOptions();
					options.Initialize();
				}

				return options;
			}
		}
		public EnforceProject Project
		{
			get
			{
				// On first read an empty project is made through StartNewProject. That runs the
				// private setter, which raises OnProjectChanged.
				if (project == null)
				{
					StartNewProject();
				}

				return project;
			}

			// Clears the selected rule field directly, without raising OnEnforceRule, and drops
			// the run host, so no compiled state from the old project is used. It then notifies
			// listeners.
			private set
			{
				currentRule = null;
				project = null;
				project = value;
				scriptHost = null;
				SignalProjectChanged();
			}
		}

		public Dictionary<int, Resultset> Resultsets => resultsets;

        public DsRulebase Rulebase => this.Project.Rulebase;

        public EnforceRulePrincipals Rules => this.Project.Rules;

        public Server Server => server;

        public Severities Severities => this.Project.Severities;

        /// <summary>
        /// Returns a sorted copy, ordered by SeverityModel's own comparison, inside a read-only
        /// wrapper. The project's collection is left in its original order.
        /// </summary>
        public ICollection<SeverityModel> SortedSeverities
		{
			get
			{
				List<SeverityModel> result = new List<SeverityModel>(this.Project.Severities);
				result.Sort();
				return result.AsReadOnly();
			}
		}

		public EngineState State
		{
			get
			{
				return state;
			}
			set
			{
				// Listeners hear only real transitions. Setting Idle twice, for example Stop
				// followed by the end of RunRules, raises the event once.
				bool hasChanged = state != value;

				state = value;

				if (hasChanged && OnControllerStateChanged != null)
				{
					OnControllerStateChanged.Invoke(this, new ControllerStateEventArgs(State));
				}
			}
		}
        #endregion

		public void SignalProjectChanged()
		{
			if (OnProjectChanged != null)
			{
				OnProjectChanged(this, null);
			}
		}

		/// <summary>
		/// Goes through the Project setter, so the selected rule and the run host are cleared and
		/// OnProjectChanged fires.
		/// </summary>
		public void StartNewProject()
		{
			Project = new EnforceProject();
		}

		public void DeleteLogFiles()
		{
			Logger.DeleteLogFiles();
		}

		/// <summary>
		/// Writes the trace-log header. Only GetResultItemsCountOnServer calls it, so a run's log
		/// is opened during the counting pass and closed by EndLogging in RunRules.
		/// </summary>
		private void BeginLogging(int theRulesCount)
		{
			// The folder and the filename template come from the options' running values.
			Logger.Initialize(Options.LogFolder.RunningValue, Options.LogFilenameTemplate.RunningValue);
			StringCollection entries = new StringCollection();
			entries.Add(LOG_DOUBLE_LINE);
			// Add-in projects leave out the BEGIN line that carries the project name.
			if (!Project.IsAddin)
			{
				entries.Add(String.Format("TRACE LOG for '{0}' BEGIN", Project.Name));
			}
			entries.Add("");
			entries.Add(String.Format("START TIME........: {0}", DateTime.Now));
			entries.Add(String.Format("RULEBASE FILE.....: {0}", Project.FileName));
			entries.Add(String.Format("RULEBASE VERSION..: {0}.{1}.{2}", Project.Version.Major, Project.Version.Minor, Project.Version.Revision));
			entries.Add(String.Format("RULES EXECUTED....: {0}", theRulesCount));
			entries.Add(String.Format("SERVER............: {0}", Server.Name));
			bool logged = false;

			// The first selected database goes on the labelled line and the rest are indented
			// under it. With databases A and B the lines read "DATABASES.........: A" and then B
			// aligned beneath. With none selected, no database line is written.
			foreach (Database db in Server.Databases.Selected)
			{
				if (!logged)
				{
					logged = true;
					entries.Add(String.Format("DATABASES.........: {0}", db.Name));
				} // if
				else
				{
					entries.Add(String.Format("                    {0}", db.Name));
				} // if
			} // foreach
			entries.Add("LOGGING OPTIONS...:");
			entries.Add(String.Format("  Filter..............................: {0}", Options.LogFilterType.RunningValue));
			entries.Add(String.Format("  File mode...........................: {0}", Options.LogOperationType.RunningValue));
			entries.Add(String.Format("  Delete trace files before processing: {0}", Options.LogDeleteLogsBeforeRun.RunningValue));
			entries.Add(LOG_DOUBLE_LINE);

			Logger.AppendInfo(entries);
		}
		/// <summary>
		/// Writes the log footer from CurrentResultset, recomputing its statistics first so the
		/// error, rule and object counts are current.
		/// </summary>
		private void EndLogging()
		{
			StringCollection entries = new StringCollection();
			CurrentResultset.ComputeStatistics();
			if (!Project.IsAddin)
			{
				entries.Add(String.Format("TRACE LOG for '{0}' END", Project.Name));
			}
			entries.Add("");
			entries.Add(String.Format("FINISH TIME........: {0}", DateTime.Now));
			entries.Add(String.Format("ERRORS.............: {0}", CurrentResultset.ErrorCount));
			entries.Add(String.Format("RULES PROCESSED....: {0}", CurrentResultset.Rules.Count));
			entries.Add(String.Format("OBJECTS PROCESSED..: {0}", CurrentResultset.SqlObjects.Count));
			entries.Add(LOG_DOUBLE_LINE);

			Logger.AppendInfo(entries);
		}

		/// <summary>
		/// Makes the new resultset current, so later CurrentResultset reads and RunRules use it.
		/// capacity is passed to the Resultset constructor and the server is captured at creation.
		/// Dictionary.Add throws if a resultset with the same ID already exists.
		/// </summary>
		public int AddNewResultset(int capacity)
		{
			Resultset newResult = new Resultset(Server, capacity, DateTime.Now);
			resultsets.Add(newResult.ID, newResult);
			CurrentResultsetID = newResult.ID;
			return newResult.ID;
		}

		/// <exception cref="TypeInitializationException">
		/// Occurs when SMO was not installed properly needed for
		/// SelsaRen Enforce.
		/// </exception>
		public static void CheckSmoInstalled()
		{
			//use of default instance
			Microsoft.SqlServer.Management.Smo.Server smoServer = new Microsoft.SqlServer.Management.Smo.Server();
		}
		/// <summary>
		/// An empty or null DatabaseName means no requested database, and PostConnectToServer then
		/// keeps the current selection. The order matters: the server is dropped first, then the
		/// new connection string is stored, then PostConnectToServer builds the server from that
		/// string.
		/// </summary>
		public void ConnectToServer(MsSQLConnectionInfo dbInfo)
		{
			string connectToDatabase = null;

			if (!string.IsNullOrEmpty(dbInfo.DatabaseName))
			{
				connectToDatabase= dbInfo.DatabaseName;
			}

			PreConnectToServer();
			connectionString = dbInfo.ConnectionString;
			PostConnectToServer(connectToDatabase);
		}
		public void CreateFolder(string aFolderName, string aDefaultFolder)
		{
			// An empty name falls back to aDefaultFolder. aFolderName must not be null, since its
			// Length is read. An existing folder is left as it is.
			string actualFolder = (aFolderName.Length == 0) ? aDefaultFolder : aFolderName;
			if (Directory.Exists(actualFolder))
			{
				return;
			} // if

			Directory.CreateDirectory(actualFolder);
		}
		/// <summary>
		/// Writes a trimmed copy of the rulebase holding only the given rules and the categories,
		/// severities and object types they still reference. It returns how many rule rows were
		/// written.
		/// </summary>
		public int ExportRules(List<EnforceRulePrincipal> theRules, string aFileName)
		{
			// Used as an ID set. Two rules with the same ID make Dictionary.Add throw before
			// anything is written.
			Dictionary<int, EnforceRulePrincipal> seedList = new Dictionary<int, EnforceRulePrincipal>();

			foreach (EnforceRulePrincipal aRule in theRules)
			{
				seedList.Add(aRule.ID, aRule);
			}

			// Works on a copy so the live rulebase is untouched. AcceptChanges first marks every
			// row Unchanged, so the Delete calls below only flag rows until the second
			// AcceptChanges.
			DsRulebase exportRulebase = (DsRulebase)Rulebase.Copy();
			exportRulebase.AcceptChanges();

			// Walks from the end and deletes each rule row whose rule_id is not among the
			// requested IDs.
			for (int i = exportRulebase.Rule.Count - 1; i >= 0; i--)
			{
				DsRulebase.RuleRow ruleRow = exportRulebase.Rule[i];
				if (!seedList.ContainsKey(ruleRow.rule_id))
				{
					ruleRow.Delete();
				} // if
			} // for

			// This pass and the two after it drop every category, severity and object type row for
			// which GetRuleRows returns nothing once the unwanted rules are gone.
			for (int i = exportRulebase.Category.Count - 1; i >= 0; i--)
			{
				DsRulebase.CategoryRow catRow = exportRulebase.Category[i];
				if (catRow.GetRuleRows().Length == 0)
				{
					catRow.Delete();
				} // if
			} // for

			for (int i = exportRulebase.Severity.Count - 1; i >= 0; i--)
			{
				DsRulebase.SeverityRow sevRow = exportRulebase.Severity[i];
				if (sevRow.GetRuleRows().Length == 0)
				{
					sevRow.Delete();
				} // if
			} // for

			for (int i = exportRulebase.ObjectType.Count - 1; i >= 0; i--)
			{
				DsRulebase.ObjectTypeRow objRow = exportRulebase.ObjectType[i];
				if (objRow.GetRuleRows().Length == 0)
				{
					objRow.Delete();
				} // if
			} // for

			// Commits the deletions so flagged rows are removed before writing. WriteXml with
			// IgnoreSchema writes data only, and Rule.Count now counts the kept rules. Exporting
			// rules 3 and 7 from a ten-rule base returns 2.
			exportRulebase.AcceptChanges();
			exportRulebase.WriteXml(aFileName, XmlWriteMode.IgnoreSchema);

			return exportRulebase.Rule.Count;
		}
		/// <summary>
		/// Drops only the server reference. The connection string stays stored, but
		/// ConnectionString returns empty until a new connection succeeds.
		/// </summary>
		public void Initialize()
		{
			server = null;
		}
		public void InvokeOptionsChanged()
		{
			if (OnOptionsChanged != null)
			{
				OnOptionsChanged(this, null);
			}
		}
		/// <summary>
		/// Loads into a project built with the add-in flag, which makes BeginLogging and EndLogging
		/// leave out the project-name lines. On a failed load the current project stays in place
		/// and no event fires.
		/// </summary>
		public bool LoadAddinProject(string filename)
		{
			EnforceProject newProject = new EnforceProject(true);
			bool loaded = newProject.LoadFromFile(filename);
			if (loaded)
			{
				Project = newProject;
				// Forces a collection once the previous project is no longer referenced by the
				// controller.
				GC.Collect();
			} // if
			return loaded;
		}
		/// <summary>
		/// Loads as an ordinary, non-add-in project through the two-argument overload.
		/// </summary>
		public bool LoadProject(string filename)
		{
			return LoadProject(filename, true);
		}
		/// <summary>
		/// Always loads as an add-in project through LoadAddinProject.
		/// </summary>
		public bool LoadProject(string filename, bool Addin, bool AddinProject)
		{
			return LoadAddinProject(filename);
		}
		/// <summary>
		/// Like LoadAddinProject, except the project is built without the add-in flag. The Project
		/// setter resets selection and the run host and raises OnProjectChanged only when the load
		/// succeeds.
		/// </summary>
		public bool LoadProject(string filename, bool handleException)
		{
			EnforceProject newProject = new EnforceProject();
			bool loaded = newProject.LoadFromFile(filename);
			if (loaded)
			{
				Project = newProject;
				GC.Collect();
			} // if
			return loaded;
		}
		public void SaveOptions()
		{
			try
			{
				Options.Save();
			} // try
			catch (SystemException sex)
			{
				// A SystemException from saving is logged and swallowed, so listeners are still
				// told the options changed even if nothing was persisted.
				Common.Logging.Logger.Exception(sex);
			} // catch
			InvokeOptionsChanged();
		}
		/// <summary>
		/// Saves each rule into the rulebase and signals it one at a time, then rebuilds the active
		/// and inactive lists once at the end rather than per rule.
		/// </summary>
		public void SetAllRulesActive(bool newIsActive)
		{
			foreach (EnforceRulePrincipal rule in Rules)
			{
				rule.IsActive = newIsActive;
				rule.Save(this.Project.Rulebase);
				SignalRuleChanged(rule);
			} // foreach
			Rules.UpdateActiveRules();
		}
		#region Export of FIX SQL
		public bool ExportResultsetToFixSQL(IList<ResultsetItem> items, string aFileName)
		{
			return ExportResultsetToFixSQL(items, aFileName, true);
		}
		/// <summary>
		/// The cast needs items to actually be a List&lt;ResultsetItem&gt;. GetFixSQLScript sorts
		/// that list in place, so the caller's order changes. When no item carries FixSQL the
		/// method returns false and no file is written.
		/// </summary>
		public bool ExportResultsetToFixSQL(IList<ResultsetItem> items, string aFileName, bool includeTransactions)
		{
			string fixSqlScript = GetFixSQLScript((List<ResultsetItem>)items, aFileName, includeTransactions);
			if (string.IsNullOrEmpty(fixSqlScript))
			{
				return false;
			} // if

			File.WriteAllText(aFileName, fixSqlScript);
			return true;
		}
		#endregion
		public void ExportResultsetToHTML(int aResultsetID, IList<ResultsetItem> items, string reportFileName)
		{
			// Looking up a missing ID throws KeyNotFoundException. items supply the detail rows,
			// while the statistics come from every result in the resultset.
			Resultset aResultSet = resultsets[aResultsetID];

			using (TextWriter sw = new StreamWriter(reportFileName))
			{
				string html = GetHtmlReport(aResultSet, items);
				sw.Write(html);
                sw.Flush();
                sw.Close();
			} // using
		}
		public void ExportResultsetToXML(int aResultsetID, IList<ResultsetItem> items, string aFileName)
		{
			ExportResultsetToXML(aResultsetID, items, aFileName, ResultsetExportFlags.All);
		}
		public void ExportResultsetToXML(int aResultsetID, IList<ResultsetItem> items, string aFileName,
			ResultsetExportFlags exportFlags)
		{
			Resultset aResultSet = resultsets[aResultsetID];
			// Which parts are exported is decided by exportFlags inside Resultset.ExportToXML. The
			// two-argument path passes All.
			System.Xml.XmlDocument exportXML = aResultSet.ExportToXML(items, exportFlags);
			exportXML.Save(aFileName);
		}

        /// <summary>
        /// Returns the text after the last backslash. "rules\\base.xml" gives "base.xml", and a
        /// path with no backslash is returned whole. Used for the rulebase-name cell of the HTML
        /// report.
        /// </summary>
        private string GenerateProjectName(string projectPath) 
        {
            string projectName = string.Empty;
            var pathParts = projectPath.Split('\\');
            return pathParts[pathParts.Length - 1];
        }

		/// <summary>
		/// Builds one T-SQL script from the items' FixSQL texts: a comment header, session SET
		/// options, an optional transaction wrapper, a USE switch whenever the database changes,
		/// and each fix as its own GO-separated batch. It returns an empty string when no item has
		/// FixSQL.
		/// </summary>
		private string GetFixSQLScript(List<ResultsetItem> items, string aFileName, bool includeTransactions)
		{
			// Header data comes from the singleton's project, CurrentResultset and rulebase rather
			// than from the items, so CurrentResultset must be set.
			Controller controller = Controller.Instance;
			// Sorting groups items by database so the USE check below switches once per database
			// instead of on every alternation.
			items.Sort(Resultset.CompareItemsByDatabase);

			StringBuilder exportScript = new StringBuilder();
			exportScript.AppendFormat("/* ------------------------------------------------------------\n");
			exportScript.AppendFormat("   FILE:           {0}\n", aFileName);
			exportScript.AppendFormat("   DESCRIPTION:    FixSQL script for rulebase \"{0}\" on server {1}\n",
				controller.Project.Name, controller.CurrentResultset.Server.Name);
			exportScript.AppendFormat("   DATABASES:\n");
			
			// The DATABASES header lists the databases of the current resultset, not only those
			// that appear among the fixes.
			ICollection<Database> dbs =  controller.CurrentResultset.GetDatabases(controller.CurrentResultset);
			foreach (Database db in dbs)
			{
				exportScript.AppendFormat("      {0}\n", db.Name);
			} // foreach
			exportScript.AppendLine();
			exportScript.AppendFormat("   NOTES:          Prior to execution you should back up the databases!\n");
			exportScript.AppendFormat("                   SelsaRen is not responsible for lost data or any other\n");
			exportScript.AppendFormat("                   damage/loss that may occur through use of this product.\n\n");
			exportScript.AppendFormat("   AUTHOR:         {0}\n", controller.Rulebase.AuthorName);
			exportScript.AppendFormat("   COMPANY:        {0}\n", controller.Rulebase.AuthorCompany);
			exportScript.AppendFormat("   DATE:           {0}\n", DateTime.Now.ToString());
			exportScript.AppendFormat("   LEGAL:          {0}\n", controller.Rulebase.AuthorLegal);
			exportScript.AppendFormat("   ------------------------------------------------------------ */\n\n");
			exportScript.AppendLine("SET NOEXEC OFF");
			exportScript.AppendLine("SET ANSI_WARNINGS ON");
			exportScript.AppendLine("SET XACT_ABORT ON");
			exportScript.AppendLine("SET IMPLICIT_TRANSACTIONS OFF");
			exportScript.AppendLine("SET ARITHABORT ON");
			exportScript.AppendLine("SET NOCOUNT ON");
			exportScript.AppendLine("SET QUOTED_IDENTIFIER ON");
			exportScript.AppendLine("SET NUMERIC_ROUNDABORT OFF");
			exportScript.AppendLine("SET CONCAT_NULL_YIELDS_NULL ON");
			exportScript.AppendLine("SET ANSI_NULLS ON");
			// The last SET is followed by the GO delimiter, closing the options batch before any
			// fix runs.
			exportScript.Append("SET ANSI_PADDING ON");
			exportScript.Append(SqlDelimiter);
			// With transactions on, every fix runs inside one transaction opened in its own batch.
			if (includeTransactions)
			{
				exportScript.Append("BEGIN TRANSACTION");
				exportScript.Append(SqlDelimiter);
			} // if

			// Starts empty so the first item with a database name always gets a USE line.
			string prevDbName = string.Empty;
			bool scriptNotEmpty = false;
			foreach (ResultsetItem item in items)
			{
				// Items with no FixSQL are skipped entirely. They neither emit USE nor count
				// toward scriptNotEmpty.
				if (!string.IsNullOrEmpty(item.FixSQL))
				{
					scriptNotEmpty = true;

					// A USE line is written only when the name differs from the previous one.
					// Sorted items for databases A, A, B produce USE [A], fix, fix, USE [B], fix.
					// Items with no database keep the previous USE in force.
					if ((item.Database != null) && (!string.IsNullOrEmpty(item.Database.Name)) && !item.Database.Name.Equals(prevDbName))
					{
						prevDbName = item.Database.Name;
						exportScript.AppendFormat("USE [{0}]", prevDbName);
						exportScript.Append(SqlDelimiter);
					} // if
					exportScript.Append(item.FixSQL);
					exportScript.Append(SqlDelimiter);
					if (includeTransactions)
					{
						// After each fix batch this guard rolls back if the batch raised an error
						// or the transaction is gone, then sets NOEXEC ON. Every later batch is
						// then compiled but not executed, so the rest of the script is skipped
						// rather than partly applied.
						exportScript.Append("IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END");
						exportScript.Append(SqlDelimiter);
					} // if
				} // if
			} // foreach

			// The closing COMMIT runs only if the transaction still exists. The final SET NOEXEC
			// OFF undoes a NOEXEC ON left by a failed guard, so the session is not left in
			// compile-only mode.
			if (includeTransactions)
			{
				exportScript.AppendLine("IF @@TRANCOUNT>0");
				exportScript.Append("COMMIT");
				exportScript.Append(SqlDelimiter);
				exportScript.AppendLine("SET NOEXEC OFF");
			} // if

			// Even though the header and SET lines were built, an export with no fixes returns
			// empty so the caller writes no file.
			if (!scriptNotEmpty)
			{
				return string.Empty;
			} // if

			return exportScript.ToString();
		}
		#region SQLDelimiter
		/// <summary>
		/// GO on a line of its own is the batch separator that SQL Server client tools recognize,
		/// so each appended statement becomes a separate batch.
		/// </summary>
		public static string SqlDelimiter => Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine;
		#endregion

        /// <summary>
        /// The int overload widens to double so both go through the same "{0:N0}" format.
        /// </summary>
        private static string getFormattedNumber(int number)
		{
			return getFormattedNumber((double)number);
		}
		/// <summary>
		/// N0 uses the current culture's group separator and rounds away decimals. Under an English
		/// culture 1234567 becomes "1,234,567" and 0 becomes "0".
		/// </summary>
		private static string getFormattedNumber(double number)
		{
			return string.Format("{0:N0}", number);
		}
		private static string getFormattedNumberWithOneDecimal(double number)
		{
			return string.Format("{0:N1}", number);
		}
		/// <summary>
		/// HTML-encodes the text. When it is longer than outputStringLength, and that limit is at
		/// least 3, the text is cut to limit minus 3 raw characters plus "..." inside a span whose
		/// title holds the full encoded text. A 35-character name with limit 30 shows 27 characters
		/// and "...".
		/// </summary>
		private static string getFormattedString(string inputString, int outputStringLength)
		{
			string outputStr = WebUtility.HtmlEncode(inputString);

			// The length test uses the raw, unencoded text, so encoding that adds entities does
			// not trigger truncation. A null inputString throws here after encoding.
			if ((inputString.Length > outputStringLength) && (outputStringLength >= 3))
			{
				outputStr = "<span title=\"" + WebUtility.HtmlEncode(inputString) + "\">" + WebUtility.HtmlEncode(inputString.Substring(0, outputStringLength - 3)) + "...</span>";
			} // if
			return outputStr;
		}
		private static string getJavaScriptString(string input)
		{
			if (string.IsNullOrEmpty(input))
			{
				return input;
			}
			StringBuilder sb = new StringBuilder(input.Length);
			foreach (char c in input)
			{
				if ((c < 128 && char.IsLetterOrDigit(c)) || c == ' ' || c == '_' || c == '-' || c == '.')
				{
					sb.Append(c);
				}
				else
				{
					sb.AppendFormat("\\u{0:x4}", (int)c);
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// Matches FAIL, PASS, IGNORE and ERROR without regard to case and colours them. Any other
		/// value is left uncoloured. Every result is wrapped in bold.
		/// </summary>
		private string getFormattedVerdict(string input)
		{
			string outputVerdict;
            // input must not be null, since ToUpper is called on it.
            switch (input.ToUpper())
			{
				case "FAIL":
					outputVerdict = "<font color=\"#e84a3a\">" + input + "</font>";
					break;
				case "PASS":
					outputVerdict = "<font color=\"#669933\">" + input + "</font>";
					break;
				case "IGNORE":
					outputVerdict = "<font color=\"#5A8AB3\">" + input + "</font>";
					break;
				case "ERROR":
					outputVerdict = "<font color=\"#ff3300\">" + input + "</font>";
					break;
				default:
					outputVerdict = input;
					break;
			}


			return "<b>" + outputVerdict + "</b>";
		}
		/// <summary>
		/// Fills the HTML report template held in resources. Each "[[NAME]]" placeholder is
		/// replaced with encoded or formatted text, and each optional section delimited by
		/// "[[[NAME]]]" and "[[[/NAME]]]" is either unwrapped, when it has data, or removed.
		/// theItems, the caller's selection, feed the detail tables, while allItems feed every
		/// count and statistic.
		/// </summary>
		private string GetHtmlReport(Resultset rs, IList<ResultsetItem> theItems)
		{
			rs.ComputeStatistics();
			// ComputeStatistics runs first so the resultset's counters read below are current.
			IList<ResultsetItem> allItems = rs.GetAllResults();

			StringBuilder sbHtmlRaw = new StringBuilder();
			sbHtmlRaw.Append(global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportTemplate);

			//HTML report options
			HtmlOptions htmlOptions = Controller.Instance.Options.HtmlReport.RunningValue;
			string htmlSelection = "";
			// The filter text shows which report options produced theItems: either the selection
			// mode or the list of included result kinds.
			if (!htmlOptions.FilterSelection)
			{
				// When filtering by selection, the text is "All" or "Checked" according to
				// SelectionAll.
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_REPORT_OPTIONS_FILTER_TYPE+ HTMLREPORT_TAG_END, "By Selection");
				if (htmlOptions.SelectionAll)
				{
					htmlSelection = "All";
				}
				else
				{
					htmlSelection = "Checked";
				}
			}
			else
			{
				// When filtering by result, each enabled kind adds a line. Failed and Errors
				// enabled give "Failed<br/>Errors<br/>", and none enabled leaves the text empty.
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_REPORT_OPTIONS_FILTER_TYPE + HTMLREPORT_TAG_END, "By result");
				if (htmlOptions.ResultFailed)
				{
					htmlSelection = "Failed<br/>";
				}
				if (htmlOptions.ResultPassed)
				{
					htmlSelection = htmlSelection + "Passed<br/>";
				}
				if (htmlOptions.ResultErrors)
				{
					htmlSelection = htmlSelection + "Errors<br/>";
				}
				if (htmlOptions.ResultIgnored)
				{
					htmlSelection = htmlSelection + "Ignored<br/>";
				}
			}			
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_REPORT_OPTIONS_FILTER + HTMLREPORT_TAG_END, htmlSelection);

			//Expand/Collapse panels pane
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_DATABASE_INFO_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_DatabaseInfoIteration(rs, allItems));

			//JavaScript section
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_EXPAND_DB_PANELS_METHODCALLS + HTMLREPORT_TAG_END, GetHtmlReport_ExpandDbPanelsMethodCalls(rs, allItems));

			//Header
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_CURRENT_DATE + HTMLREPORT_TAG_END, DateTime.Now.Date.ToShortDateString());
			// The server name, rulebase name and path are HTML-encoded before insertion. The
			// SQL-SCRIPT placeholder also receives the server name.
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_NAME + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(rs.Server.Name));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SQLSCRIPT + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(rs.Server.Name));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_RULEBASE_NAME + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(GenerateProjectName(this.Project.FileName)));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_RULEBASE_PATH + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(this.Project.FileName));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_RULEBASE_VERSION + HTMLREPORT_TAG_END, this.Project.Version.ToString());
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_AUTHOR_NAME + HTMLREPORT_TAG_END, Controller.Instance.Options.AuthorName.ConfigValue); 
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_AUTHOR_COMPANY + HTMLREPORT_TAG_END, Controller.Instance.Options.AuthorCompany.ConfigValue); 
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_AUTHOR_LEGAL + HTMLREPORT_TAG_END, Controller.Instance.Options.AuthorLegal.ConfigValue); 

			//Summary
			if (rs.GetDatabases(allItems).Count > 0)
			{
				// The whole builder content is swapped for the pruned string CustomTagParser
				// returns. Here the DATABASE_SUMMARY markers are stripped and the content kept,
				// because at least one database has results.
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNodeStartEndTags(sbHtmlRaw.ToString(), TAG_DATABASE_SUMMARY));
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_DATABASE_SUMMARY_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_DatabaseSummaryIteration(rs, allItems));
			} // if
			else
			{
				// With no databases in the results, the summary section is cut out together with
				// its markers.
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNode(sbHtmlRaw.ToString(), TAG_DATABASE_SUMMARY));
			} // else
			// Each statistic is passed through getFormattedNumber, so the cells show grouped whole
			// numbers.
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SESSION_DURATION + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetTimeElapsed() / 10000));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SESSION_RULES_PROCESSED + HTMLREPORT_TAG_END, getFormattedNumber(rs.Rules.Count));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SESSION_OBJECTS_REVIEWED + HTMLREPORT_TAG_END, getFormattedNumber(rs.SqlObjects.Count));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SESSION_ERRORS + HTMLREPORT_TAG_END, getFormattedNumber(rs.ErrorCount));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SESSION_VIOLATIONS + HTMLREPORT_TAG_END, getFormattedNumber(rs.ViolationCount));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SESSION_IMPACTSCORE + HTMLREPORT_TAG_END, getFormattedNumber(rs.ImpactScore));

			// Repeats the server-name replacement. By now the first pass has already filled every
			// occurrence.
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_NAME + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(rs.Server.Name));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_RULES_PROCESSED + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetServerRuleCount()));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_OBJECTS_REVIEWED + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetServerObjectCount()));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_ERRORS_ENCOUNTERED + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetNumberOfErrorsForServer()));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_TOTAL_VIOLATIONS + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetNumberOfViolationsForServer()));
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_IMPACT_SCORE + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetServerImpact()));

			var serverStatistics = new ServerStatistics(theItems, allItems, rs.Server.Name);
			serverStatistics.Compute();

			// Server-level figures cover only items whose rule is server-related, which
			// ServerStatistics selects.
			long serverViolationsTotalsTotal = serverStatistics.ViolationsSeverityTotalsTotal;
			sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_TOTALS_TOTAL + HTMLREPORT_TAG_END, getFormattedNumber(serverViolationsTotalsTotal));

			// The severity table is kept only when at least one server-related failure exists.
			// Otherwise the whole section is removed.
			if (serverStatistics.ViolationsNumberTotal > 0)
			{
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNodeStartEndTags(sbHtmlRaw.ToString(), TAG_SERVER_VIOLATION_STATS_BY_SEVERITY));
				Dictionary<SeverityModel, int> violationsBySeverity = serverStatistics.ViolationsBySeverity;
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_VIOLATIONS_BY_SEVERITY_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_ServerViolationsBySeverityIteration(violationsBySeverity));
				if (serverStatistics.ViolationsNumberTotal == 0)
				{
					sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_VIOLATIONSNUMBER_TOTAL + HTMLREPORT_TAG_END, "");
				}
				else
				{
					sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_VIOLATIONSNUMBER_TOTAL + HTMLREPORT_TAG_END, getFormattedNumber(serverStatistics.ViolationsNumberTotal));
				}
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_IMPACT_TOTAL + HTMLREPORT_TAG_END, getFormattedNumber(serverStatistics.ImpactTotal));
			} // if
			else
			{
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNode(sbHtmlRaw.ToString(), TAG_SERVER_VIOLATION_STATS_BY_SEVERITY));
			} // else

			if (serverStatistics.ViolationStatsByCategoryList.Count > 0)
			{
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNodeStartEndTags(sbHtmlRaw.ToString(), TAG_SERVER_VIOLATION_STATS_BY_CATEGORY));
				// Header cells come from GetSeverities and data cells from SortBySeverityImpact
				// over dictionaries seeded with every severity. Both are ordered by descending
				// Impact, so each category row has one cell per header column in the same order.
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SEVERITIES_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_SeveritiesIteration(GetSeverities()));
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_VIOLATIONS_BY_CATEGORY_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_ServerViolationsByCategoryIteration(serverStatistics.ViolationStatsByCategoryList));
				// The totals row uses the same descending-impact order as the header.
				Dictionary<SeverityModel, Controller.ViolationCountImpactPair> totalViolsByCat = SortBySeverityImpact(serverStatistics.TotalViolsByCat);
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_TOTAL_VIOLATIONS_BY_CATEGORY_TOTALSROW + HTMLREPORT_TAG_END, GetHtmlReport_TotalServerViolationsByCategoryRow(totalViolsByCat));
			} // if
			else
			{
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNode(sbHtmlRaw.ToString(), TAG_SERVER_VIOLATION_STATS_BY_CATEGORY));
			} // else

			// Detail rows come from theItems, so the report's filter affects this table but not
			// the statistics above it.
			List<DatabaseObjectDetailsRow> databaseServerDetailsRowList = serverStatistics.DetailRowList;
			if (databaseServerDetailsRowList.Count > 0)
			{
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNodeStartEndTags(sbHtmlRaw.ToString(), TAG_SERVER_DETAILS));
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_ServerDetailsIteration(databaseServerDetailsRowList));
				long detailsTotalImpact = serverStatistics.DetailsTotalImpact;
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_TOTAL + HTMLREPORT_TAG_END, getFormattedNumber(detailsTotalImpact));
			} // if
			else
			{
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNode(sbHtmlRaw.ToString(), TAG_SERVER_DETAILS));
			} // else

			//Databases
			ICollection<Database> databases = rs.GetDatabases(allItems);
			// Each database gets its own copy of the block template, filled and pruned on its own,
			// and the copies are concatenated into one placeholder.
			string dbBlockTemplate = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportDatabaseBlockTemplate;
			string dbBlockFullString = "";
			// With no databases the whole DATABASES section goes, so no empty block shell remains.
			if (databases.Count == 0)
			{
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNode(sbHtmlRaw.ToString(), TAG_DATABASES));
			}
			else
			{
				sbHtmlRaw.Replace(sbHtmlRaw.ToString(), CustomTagParser.RemoveNodeStartEndTags(sbHtmlRaw.ToString(), TAG_DATABASES));
				foreach (Database db in databases)
				{
					//Database database
					StringBuilder sbDatabaseBlock = new StringBuilder(dbBlockTemplate);
					sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_NAME + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(db.Name));

					//Database general information
					sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_VERDICT + HTMLREPORT_TAG_END, getFormattedVerdict(rs.GetRunResultByDatabase(db.Name)));
					sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_RULES_PROCESSED + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetNumberOfProcessedRulesByDatabase(db.Name)));
					sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_OBJECTS_REVIEWED + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetNumberOfReviewedObjectsByDatabase(db.Name)));
					sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_ERRORS_ENCOUNTERED + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetNumberOfErrorsByDatabase(db.Name)));
					sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_TOTAL_VIOLATIONS + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetNumberOfViolationsByDatabase(db.Name)));
					sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_IMPACT_SCORE + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetImpactScoreByDatabase(db.Name)));

					//Database violations by severity
					var databaseStatistics = new DatabaseStatistics(theItems, allItems, db.Name);
					// Statistics are computed per database name. The same two item lists are
					// scanned again for every database.
					databaseStatistics.Compute();

					long violationsSeverityTotalsTotal = databaseStatistics.ViolationsSeverityTotalsTotal;
					sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_TOTALS_TOTAL + HTMLREPORT_TAG_END, getFormattedNumber(violationsSeverityTotalsTotal));

					// Severity rows are shown only for databases with at least one failure.
					// Otherwise the section is pruned from this block alone.
					if (databaseStatistics.ViolationsNumberTotal > 0)
					{
						sbDatabaseBlock.Replace(sbDatabaseBlock.ToString(), CustomTagParser.RemoveNodeStartEndTags(sbDatabaseBlock.ToString(), TAG_DB_VIOLATION_STATS_BY_SEVERITY));
						Dictionary<SeverityModel, int> violationsBySeverity = databaseStatistics.ViolationsBySeverity;
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONS_BY_SEVERITY_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_DbViolationsBySeverityIteration(violationsBySeverity));
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_VIOLATIONSNUMBER_TOTAL + HTMLREPORT_TAG_END, getFormattedNumber(databaseStatistics.ViolationsNumberTotal));
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_IMPACT_TOTAL + HTMLREPORT_TAG_END, getFormattedNumber(databaseStatistics.ImpactTotal));
					} // if
					else
					{
						sbDatabaseBlock.Replace(sbDatabaseBlock.ToString(), CustomTagParser.RemoveNode(sbDatabaseBlock.ToString(), TAG_DB_VIOLATION_STATS_BY_SEVERITY));
					} // else

					//Database violations by category
					if (databaseStatistics.ViolationStatsByCategoryList.Count > 0)
					{
						// The severity header is filled inside each block, because every database
						// block carries its own copy of the header.
						sbDatabaseBlock.Replace(sbDatabaseBlock.ToString(), CustomTagParser.RemoveNodeStartEndTags(sbDatabaseBlock.ToString(), TAG_DB_VIOLATION_STATS_BY_CATEGORY));
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_SEVERITIES_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_SeveritiesIteration(GetSeverities()));
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONS_BY_CATEGORY_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_DbViolationsByCategoryIteration(databaseStatistics.ViolationStatsByCategoryList));
						Dictionary<SeverityModel, Controller.ViolationCountImpactPair> totalViolsByCat = SortBySeverityImpact(databaseStatistics.TotalViolsByCat);
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_TOTAL_VIOLATIONS_BY_CATEGORY_TOTALSROW + HTMLREPORT_TAG_END, GetHtmlReport_TotalDbViolationsByCategoryRow(totalViolsByCat));
					} // if
					else
					{
						sbDatabaseBlock.Replace(sbDatabaseBlock.ToString(), CustomTagParser.RemoveNode(sbDatabaseBlock.ToString(), TAG_DB_VIOLATION_STATS_BY_CATEGORY));
					} // else

					//Database violations details by object type
					if (databaseStatistics.ViolationStatsByObjectTypeList.Count > 0)
					{
						// Object-type rows pair each type's per-severity counts with its violation
						// total and impact total.
						sbDatabaseBlock.Replace(sbDatabaseBlock.ToString(), CustomTagParser.RemoveNodeStartEndTags(sbDatabaseBlock.ToString(), TAG_DB_STATS_BY_OBJECT_TYPE));
						List<ViolationStatisticsByObjectType> violationStatsByObjectType = databaseStatistics.ViolationStatsByObjectTypeList;
						Dictionary<SqlObjectType, int> totalViolationsByObjectType = databaseStatistics.TotalViolationsByObjectType;
						Dictionary<SqlObjectType, uint> totalImpactByObjectType = databaseStatistics.TotalImpactByObjectType;
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONS_BY_OBJECTTYPE_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_DbViolationsByObjectTypeIteration(violationStatsByObjectType, totalViolationsByObjectType, totalImpactByObjectType));

						Dictionary<SeverityModel, Controller.ViolationCountImpactPair> totalViolsByCat = SortBySeverityImpact(databaseStatistics.TotalViolsByCat);
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_TOTAL_VIOLATIONS_BY_OBJECTTYPE_TOTALSROW + HTMLREPORT_TAG_END, GetHtmlReport_TotalDbViolationsByObjectTypeRow(totalViolsByCat));
					} // if
					else
					{
						sbDatabaseBlock.Replace(sbDatabaseBlock.ToString(), CustomTagParser.RemoveNode(sbDatabaseBlock.ToString(), TAG_DB_STATS_BY_OBJECT_TYPE));
					} // else

					//Database violations details
					List<DatabaseObjectDetailsRow> databaseDetailsRowList = databaseStatistics.DetailRowList;
					// Detail rows list every filtered item for this database, whatever its result.
					if (databaseDetailsRowList.Count > 0)
					{
						sbDatabaseBlock.Replace(sbDatabaseBlock.ToString(), CustomTagParser.RemoveNodeStartEndTags(sbDatabaseBlock.ToString(), TAG_DB_DETAILS));
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_ITERATION + HTMLREPORT_TAG_END, GetHtmlReport_DbDetailsIteration(databaseDetailsRowList));
						long detailsTotalImpact = databaseStatistics.DetailsTotalImpact;
						sbDatabaseBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_TOTAL + HTMLREPORT_TAG_END, getFormattedNumber(detailsTotalImpact));
					} // if
					else
					{
						sbDatabaseBlock.Replace(sbDatabaseBlock.ToString(), CustomTagParser.RemoveNode(sbDatabaseBlock.ToString(), TAG_DB_DETAILS));
					} // else

					// Appends the fully substituted block. Later blocks start again from the
					// untouched template.
					dbBlockFullString = dbBlockFullString + sbDatabaseBlock;
				}
				sbHtmlRaw.Replace(HTMLREPORT_TAG_BEG_DATABASE_BLOCK_ITERATION + HTMLREPORT_TAG_END, dbBlockFullString);
			} // if
			return sbHtmlRaw.ToString();
		}
		/// <summary>
		/// Builds a comma-separated list of the database info snippet, one per database that has
		/// results.
		/// </summary>
		private string GetHtmlReport_DatabaseInfoIteration(Resultset rs, IList<ResultsetItem> items)
		{
			StringBuilder sbDatabaseInfoIteration = new StringBuilder();
			string dbInfo = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportDatabaseInfo;
			
			//Database information pane
			ICollection<Database> databases = rs.GetDatabases(items);		
			foreach (Database db in databases)
			{
				// Only the newly appended copy still holds the DB_NAME placeholder, so replacing
				// across the whole builder fills just that copy. Two databases A and B give
				// "infoA, infoB".
				sbDatabaseInfoIteration.Append(dbInfo + ", ");
				sbDatabaseInfoIteration.Replace(HTMLREPORT_TAG_BEG_DB_NAME + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(db.Name));
			} // foreach
			// Strips the trailing ", " left by the last append. With no databases the builder is
			// empty and nothing is removed.
			if (sbDatabaseInfoIteration.Length > 2)
			{
				sbDatabaseInfoIteration.Remove(sbDatabaseInfoIteration.Length-2, 2);
			}			
			
			return sbDatabaseInfoIteration.ToString();
		}
		private string GetHtmlReport_DatabaseSummaryIteration(Resultset rs, IList<ResultsetItem> items)
		{
			StringBuilder sbDbSummaryIteration = new StringBuilder();
			string dbInfoRow = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportDatabaseSummaryRowTemplate;

			//Database information pane
			ICollection<Database> databases = rs.GetDatabases(items);
			// One summary row per database: name, violation count, impact score and the coloured
			// verdict.
			foreach (Database db in databases)
			{
				StringBuilder sbDbInfo = new StringBuilder();
				sbDbInfo.Append(dbInfoRow);
				sbDbInfo.Replace(HTMLREPORT_TAG_BEG_DB_NAME + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(db.Name));
				sbDbInfo.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONS + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetNumberOfViolationsByDatabase(db.Name)));
				sbDbInfo.Replace(HTMLREPORT_TAG_BEG_DB_IMPACT + HTMLREPORT_TAG_END, getFormattedNumber(rs.GetImpactScoreByDatabase(db.Name)));
				sbDbInfo.Replace(HTMLREPORT_TAG_BEG_DB_VERDICT + HTMLREPORT_TAG_END, getFormattedVerdict(rs.GetRunResultByDatabase(db.Name)));

				sbDbSummaryIteration.Append(sbDbInfo);
			} // foreach
			return sbDbSummaryIteration.ToString();
		}
		/// <summary>
		/// Renders one table row per detail entry. Long names are cut to 30 characters and an empty
		/// schema becomes a non-breaking space so the cell keeps its height.
		/// </summary>
		private string GetHtmlReport_DbDetailsIteration(List<DatabaseObjectDetailsRow> databaseDetailsRowList)
		{
			StringBuilder sbDatabaseObjectDetailsIteration = new StringBuilder();
			string databaseObjectDetailsRow = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportDbDetailsRowTemplate;
			
			// The foreach casts each base-typed row to DatabaseDetailsRow, so this list must hold
			// only rows added by DatabaseStatistics.
			foreach (DatabaseDetailsRow rowItem in databaseDetailsRowList)
			{
				StringBuilder databaseInfoBlock = new StringBuilder(databaseObjectDetailsRow);
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_ID + HTMLREPORT_TAG_END, rowItem.ID.ToString());
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_STATUS + HTMLREPORT_TAG_END, getFormattedVerdict(rowItem.Status));
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_CATEGORY + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(rowItem.Category));
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_SEVERITY + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(rowItem.Severity));
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_RULENAME + HTMLREPORT_TAG_END, getFormattedString(rowItem.RuleName, 30));
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_PARENTOBJECTTYPE + HTMLREPORT_TAG_END, rowItem.ParentType);
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_PARENTOBJECTNAME + HTMLREPORT_TAG_END, getFormattedString(rowItem.ParentName, 30));
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_OBJECTTYPE + HTMLREPORT_TAG_END, rowItem.ObjectType);
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_OBJECTNAME + HTMLREPORT_TAG_END, getFormattedString(rowItem.ObjectName, 30));
				// Only the empty string gets the placeholder. A null schema is encoded as is.
				string schemaStr = rowItem.Schema == "" ? "&nbsp;" : WebUtility.HtmlEncode(rowItem.Schema);
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_SCHEMA + HTMLREPORT_TAG_END, schemaStr);
				string impactStr = rowItem.Impact == 0 ? "0" : getFormattedNumber(rowItem.Impact);
				databaseInfoBlock.Replace(HTMLREPORT_TAG_BEG_DB_DETAILS_IMPACT + HTMLREPORT_TAG_END, impactStr);

				sbDatabaseObjectDetailsIteration.Append(databaseInfoBlock);
			} // foreach			
			return sbDatabaseObjectDetailsIteration.ToString();
		}
		private string GetHtmlReport_DbViolationsByCategoryIteration(List<ViolationStatisticsByCategory> violationStatsByCategoryList)
		{
			StringBuilder sbDbViolationsByCategoryIterationString = new StringBuilder();
			// Sorts the caller's list in place by category name with a culture-aware comparison,
			// so rows appear alphabetically.
			violationStatsByCategoryList.Sort(delegate (ViolationStatisticsByCategory x, ViolationStatisticsByCategory y) { return String.Compare(x.Category.Name, y.Category.Name); });
			foreach (ViolationStatisticsByCategory violViol in violationStatsByCategoryList)
			{
				sbDbViolationsByCategoryIterationString.Append("<tr><td>" + WebUtility.HtmlEncode(violViol.Category.Name) + "</td>");
				// Cells follow descending severity impact to line up with the header. Each shows
				// "count/impact", for example "3/15" for three violations worth 15, and a zero
				// count gives an empty cell.
				foreach (KeyValuePair<SeverityModel, Controller.ViolationCountImpactPair> VIP in SortBySeverityImpact(violViol.ViolationStats))
				{
					if (VIP.Value.ViolationCount == 0)
					{
						sbDbViolationsByCategoryIterationString.Append("<td>&nbsp;</td>");
					}
					else
					{
						sbDbViolationsByCategoryIterationString.Append("<td>" + getFormattedNumber(VIP.Value.ViolationCount) + "/" + getFormattedNumber(VIP.Value.Impact) + "</td>");
					}
				} // foreach
			}
			return sbDbViolationsByCategoryIterationString.ToString();
		}
		private string GetHtmlReport_DbViolationsByObjectTypeIteration(List<ViolationStatisticsByObjectType> violationStatsByObjectType, Dictionary<SqlObjectType, int> totalViolationsByObjectType, Dictionary<SqlObjectType, uint> totalImpactByObjectType)
		{
			StringBuilder sbDbViolationsByObjectTypeIteration = new StringBuilder();
			// Object-type rows are sorted alphabetically by type name, in place.
			violationStatsByObjectType.Sort(delegate (ViolationStatisticsByObjectType x, ViolationStatisticsByObjectType y) { return String.Compare(x.ObjectType.Name, y.ObjectType.Name); });
			foreach (ViolationStatisticsByObjectType violViol in violationStatsByObjectType)
			{
				sbDbViolationsByObjectTypeIteration.Append("<tr><td>" + WebUtility.HtmlEncode(violViol.ObjectType.Name) + "</td>");

				// Each cell holds just the violation count for that severity, in descending impact
				// order, or a blank for zero.
				foreach (KeyValuePair<SeverityModel, int> VIP in SortBySeverityImpact(violViol.ViolationStats))
				{
					if (VIP.Value == 0)
					{
						sbDbViolationsByObjectTypeIteration.Append("<td>&nbsp;</td>");
					}
					else
					{
						sbDbViolationsByObjectTypeIteration.Append("<td>" + getFormattedNumber(VIP.Value) + "</td>");
					}
				} // foreach

				// Both totals are read from dictionaries seeded with every object type, so the
				// lookup finds the row's type.
				int dbViolationsByObjectTypeSum = totalViolationsByObjectType[violViol.ObjectType];
				if (dbViolationsByObjectTypeSum == 0)
				{
					sbDbViolationsByObjectTypeIteration.Append("<td>&nbsp;</td>");
				}
				else
				{
					sbDbViolationsByObjectTypeIteration.Append("<td>" + getFormattedNumber(dbViolationsByObjectTypeSum) + "</td>");
				}

				uint dbImpactByObjectTypeSum = totalImpactByObjectType[violViol.ObjectType];
				if (dbImpactByObjectTypeSum == 0)
				{
					sbDbViolationsByObjectTypeIteration.Append("<td>&nbsp;</td>");
				}
				else
				{
					sbDbViolationsByObjectTypeIteration.Append("<td>" + getFormattedNumber(dbImpactByObjectTypeSum) + "</td>");
				}

				sbDbViolationsByObjectTypeIteration.Append("</tr>");
			}
			return sbDbViolationsByObjectTypeIteration.ToString();
		}
		/// <summary>
		/// One row per remaining severity. RemoveBlankRows has already dropped severities with no
		/// violations, so zero counts seldom reach here.
		/// </summary>
		private string GetHtmlReport_DbViolationsBySeverityIteration(Dictionary<SeverityModel, int> violationsBySeverity)
		{
			StringBuilder sbDbViolationsBySeverityIterationString = new StringBuilder();
			string dbViolationsBySeverityRowTemplate = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportDbViolationsBySeverityRowTemplate;
			foreach (KeyValuePair<SeverityModel, int> violSev in violationsBySeverity)
			{
				// The second cell is count times the severity's Impact: 3 violations at impact 5
				// show "3" and "15". A zero product shows a blank.
				string violationCountString = violSev.Value == 0 ? "&nbsp;" : getFormattedNumber(violSev.Value);
				string violationTotalString = violSev.Value * violSev.Key.Impact == 0 ? "&nbsp;" : getFormattedNumber(violSev.Value * violSev.Key.Impact);

				sbDbViolationsBySeverityIterationString.Append(dbViolationsBySeverityRowTemplate);
				sbDbViolationsBySeverityIterationString.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_VIOLATIONNAME + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(violSev.Key.Name));
				sbDbViolationsBySeverityIterationString.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_VIOLATIONSNUMBER + HTMLREPORT_TAG_END, violationCountString);
				sbDbViolationsBySeverityIterationString.Replace(HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_TOTALS + HTMLREPORT_TAG_END, violationTotalString);
			} // foreach
			return sbDbViolationsBySeverityIterationString.ToString();
		}
		/// <summary>
		/// Emits the JavaScript that opens the report's panels. One boxShow call opens the
		/// Databases panel, then one templated call per database follows. With no databases the
		/// script is empty.
		/// </summary>
		private string GetHtmlReport_ExpandDbPanelsMethodCalls(Resultset rs, IList<ResultsetItem> items)
		{
			StringBuilder sbExpandDbPanelMethodCalls = new StringBuilder();
			string expandDbPanel = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportExpandDbPanelsMethodCalls;
			ICollection<Database> databases = rs.GetDatabases(items);
			if (databases.Count > 0)
			{
				sbExpandDbPanelMethodCalls.AppendLine("boxShow('" + "Databases" + "');");
				foreach (Database db in databases)
				{
					sbExpandDbPanelMethodCalls.Append(expandDbPanel + "\n");
					// Names are escaped for a JavaScript literal rather than HTML-encoded, because
					// they land inside a quoted script argument.
					sbExpandDbPanelMethodCalls.Replace(HTMLREPORT_TAG_BEG_DB_NAME + HTMLREPORT_TAG_END, getJavaScriptString(db.Name));
				}
			}
			return sbExpandDbPanelMethodCalls.ToString();
		}
		/// <summary>
		/// Same layout as the database detail rows but without parent or schema columns, and names
		/// are cut at 40 characters instead of 30.
		/// </summary>
		private string GetHtmlReport_ServerDetailsIteration(List<DatabaseObjectDetailsRow> serverDetailsRowList)
		{
			StringBuilder sbServerDetailsIteration = new StringBuilder();
			string serverDetailsRow = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportServerDetailsRowTemplate;

			foreach (ServerDetailsRow rowItem in serverDetailsRowList)
			{
				StringBuilder infoBlock = new StringBuilder(serverDetailsRow);
				infoBlock.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_ID + HTMLREPORT_TAG_END, rowItem.ID.ToString());
				infoBlock.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_STATUS + HTMLREPORT_TAG_END, getFormattedVerdict(rowItem.Status));
				infoBlock.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_CATEGORY + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(rowItem.Category));
				infoBlock.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_SEVERITY + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(rowItem.Severity));
				infoBlock.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_RULENAME + HTMLREPORT_TAG_END, getFormattedString(rowItem.RuleName, 40));
				infoBlock.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_OBJECTTYPE + HTMLREPORT_TAG_END, rowItem.ObjectType);
				infoBlock.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_OBJECTNAME + HTMLREPORT_TAG_END, getFormattedString(rowItem.ObjectName, 40));
				string impactStr = rowItem.Impact == 0 ? "0" : getFormattedNumber(rowItem.Impact);
				infoBlock.Replace(HTMLREPORT_TAG_BEG_SERVER_DETAILS_IMPACT + HTMLREPORT_TAG_END, impactStr);

				sbServerDetailsIteration.Append(infoBlock);
			} // foreach
			return sbServerDetailsIteration.ToString();
		}
		/// <summary>
		/// Server-level variant of the category table, with identical sorting and cell format.
		/// </summary>
		private string GetHtmlReport_ServerViolationsByCategoryIteration(List<ViolationStatisticsByCategory> violationStatsByCategoryList)
		{
			StringBuilder sbServerViolationsByCategoryIteration = new StringBuilder();			
			violationStatsByCategoryList.Sort(delegate (ViolationStatisticsByCategory x, ViolationStatisticsByCategory y) { return String.Compare(x.Category.Name, y.Category.Name); });
			foreach (ViolationStatisticsByCategory violViol in violationStatsByCategoryList)
			{
				sbServerViolationsByCategoryIteration.Append("<tr><td>" + WebUtility.HtmlEncode(violViol.Category.Name) + "</td>");
				foreach (KeyValuePair<SeverityModel, Controller.ViolationCountImpactPair> VIP in SortBySeverityImpact(violViol.ViolationStats))
				{
					if (VIP.Value.ViolationCount == 0)
					{
						sbServerViolationsByCategoryIteration.Append("<td>&nbsp;</td>");
					}
					else
					{
						sbServerViolationsByCategoryIteration.Append("<td>" + getFormattedNumber(VIP.Value.ViolationCount) + "/" + getFormattedNumber(VIP.Value.Impact) + "</td>");
					}
				} // foreach
			} // foreach
			return sbServerViolationsByCategoryIteration.ToString();
		}
		/// <summary>
		/// Server-level variant of the severity rows, with a per-severity count and count times
		/// Impact.
		/// </summary>
		private string GetHtmlReport_ServerViolationsBySeverityIteration(Dictionary<SeverityModel, int> violationsBySeverity)
		{
			StringBuilder sbServerViolationsBySeverityIterationString = new StringBuilder();
			string serverViolationsBySeverityRowTemplate = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportServerViolationsBySeverityRowTemplate;
			foreach (KeyValuePair<SeverityModel, int> violSev in violationsBySeverity)
			{
				string violationCountString = violSev.Value == 0 ? "&nbsp;" : getFormattedNumber(violSev.Value);
				string violationTotalString = violSev.Value * violSev.Key.Impact == 0 ? "&nbsp;" : getFormattedNumber(violSev.Value * violSev.Key.Impact);

				sbServerViolationsBySeverityIterationString.Append(serverViolationsBySeverityRowTemplate);
				sbServerViolationsBySeverityIterationString.Replace(HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_VIOLATIONNAME + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(violSev.Key.Name));
				sbServerViolationsBySeverityIterationString.Replace(HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_VIOLATIONSNUMBER + HTMLREPORT_TAG_END, violationCountString);
				sbServerViolationsBySeverityIterationString.Replace(HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_TOTALS + HTMLREPORT_TAG_END, violationTotalString);
			} // foreach
			return sbServerViolationsBySeverityIterationString.ToString();
		}
		/// <summary>
		/// One header cell per severity, in descending impact order. The category tables' data
		/// cells rely on this order.
		/// </summary>
		private string GetHtmlReport_SeveritiesIteration(List<SeverityModel> severities)
		{
			StringBuilder sbSeveritiesIteration = new StringBuilder();
			string severitiesIterations = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportSeveritiesIteration;
			foreach (SeverityModel sevMod in severities)
			{
				sbSeveritiesIteration.Append(severitiesIterations.Replace(HTMLREPORT_TAG_BEG_SEVERITY_NAME + HTMLREPORT_TAG_END, WebUtility.HtmlEncode(sevMod.Name)));
			}
			return sbSeveritiesIteration.ToString();
		}
		/// <summary>
		/// Totals row under the category table: one cell per severity holding "count/impact", or a
		/// blank when the count formats as "0".
		/// </summary>
		private string GetHtmlReport_TotalDbViolationsByCategoryRow(Dictionary<SeverityModel, Controller.ViolationCountImpactPair> totalViolsByCat)
		{
			StringBuilder sbTotalDbViolationsByCategoryRow = new StringBuilder();
			string totalRowTemplate = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportCellTemplate;
			foreach (KeyValuePair<SeverityModel, Controller.ViolationCountImpactPair> VIP in totalViolsByCat)
			{
				string violCountStr = getFormattedNumber(VIP.Value.ViolationCount);
                string violImpactStr = getFormattedNumber(VIP.Value.Impact);                
                string violStr = violCountStr == "0" ? "&nbsp;" : violCountStr + "/" + violImpactStr;

                string newCell = totalRowTemplate;
                sbTotalDbViolationsByCategoryRow.Append(newCell.Replace(HTMLREPORT_TAG_BEG_ITEM + HTMLREPORT_TAG_END, violStr));
			} // foreach
			return sbTotalDbViolationsByCategoryRow.ToString();
		}
		/// <summary>
		/// Totals row under the object-type table. It shows only the counts, taken from the same
		/// per-severity category totals.
		/// </summary>
		private string GetHtmlReport_TotalDbViolationsByObjectTypeRow(Dictionary<SeverityModel, Controller.ViolationCountImpactPair> totalViolsByCat)
		{
			StringBuilder sbTotalDbViolationsByObjectTypeRow = new StringBuilder();
			string totalRowTemplate = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportCellTemplate;
			foreach (KeyValuePair<SeverityModel, Controller.ViolationCountImpactPair> VIP in totalViolsByCat)
			{
				string violCountStr = getFormattedNumber(VIP.Value.ViolationCount);
				string violStr = violCountStr == "0" ? "&nbsp;" : violCountStr;

				string newCell = totalRowTemplate;
				sbTotalDbViolationsByObjectTypeRow.Append(newCell.Replace(HTMLREPORT_TAG_BEG_ITEM + HTMLREPORT_TAG_END, violStr));
			} // foreach
			return sbTotalDbViolationsByObjectTypeRow.ToString();
		}
		/// <summary>
		/// Server copy of the category totals row, with the same cell rules.
		/// </summary>
		private string GetHtmlReport_TotalServerViolationsByCategoryRow(Dictionary<SeverityModel, Controller.ViolationCountImpactPair> totalViolsByCat)
		{
			StringBuilder sbTotalServerViolationsByCategoryRow = new StringBuilder();
			string totalRowTemplate = global::SelsaRen.Enforce.Engine.Properties.Resources.HtmlReportCellTemplate;
			foreach (KeyValuePair<SeverityModel, Controller.ViolationCountImpactPair> VIP in totalViolsByCat)
			{
				string violCountStr = getFormattedNumber(VIP.Value.ViolationCount);
				string violImpactStr = getFormattedNumber(VIP.Value.Impact);
				
				string violStr = violCountStr == "0" ? "&nbsp;" : violCountStr + "/" + violImpactStr;

				string newCell = totalRowTemplate;
				sbTotalServerViolationsByCategoryRow.Append(newCell.Replace(HTMLREPORT_TAG_BEG_ITEM + HTMLREPORT_TAG_END, violStr));
			} // foreach
			return sbTotalServerViolationsByCategoryRow.ToString();
		}
		/// <summary>
		/// Copies the project's severities and sorts them by descending Impact. These are the
		/// column headers of the category tables.
		/// </summary>
		private List<SeverityModel> GetSeverities()
		{
			Severities severities = Controller.Instance.Severities;
			List<SeverityModel> result = new List<SeverityModel>();
			foreach (SeverityModel severity in severities)
			{
				result.Add(severity);
			} // foreach
			// sev1 is compared with sev0, which reverses the order: impacts 10, 5, 1 come out in
			// that order.
			result.Sort(delegate (SeverityModel sev0, SeverityModel sev1) { return sev1.Impact.CompareTo(sev0.Impact); });

			return result;
		}
		/// <summary>
		/// Rebuilds the dictionary by adding keys in descending Impact order. Callers enumerate the
		/// result to emit one cell per severity in header order.
		/// </summary>
		private Dictionary<SeverityModel, Controller.ViolationCountImpactPair> SortBySeverityImpact(Dictionary<SeverityModel, Controller.ViolationCountImpactPair> input)
		{
			var result = new Dictionary<SeverityModel, Controller.ViolationCountImpactPair>();
			List<SeverityModel> severities = new List<SeverityModel>();
			severities.AddRange(input.Keys);
			severities.Sort(delegate (SeverityModel sev0, SeverityModel sev1) { return sev1.Impact.CompareTo(sev0.Impact); });

			foreach (SeverityModel sev in severities)
			{
				result.Add(sev, input[sev]);
			} // foreach
			return result;
		}
		/// <summary>
		/// Same reordering for dictionaries of plain counts, used by the object-type rows.
		/// </summary>
		private Dictionary<SeverityModel, int> SortBySeverityImpact(Dictionary<SeverityModel, int> input)
		{
			var result = new Dictionary<SeverityModel, int>();
			List<SeverityModel> severities = new List<SeverityModel>();
			severities.AddRange(input.Keys);
			severities.Sort(delegate (SeverityModel sev0, SeverityModel sev1) { return sev1.Impact.CompareTo(sev0.Impact); });

			foreach (SeverityModel sev in severities)
			{
				result.Add(sev, input[sev]);
			} // foreach
			return result;
		}
        /// <summary>
        /// Compiles the script with the rule's cached per-language host and reports whether the
        /// compiler returned 0. Multi rules compile against the type of their first MultiObjects
        /// entry. Any exception, including one from an empty MultiObjects, gives false with the
        /// exception's message as the one error.
        /// </summary>
        public bool CanCompile(EnforceRulePrincipal aRule, string aScript, ConditionLanguage aLanguage, SqlObjectTypeScope anObjTypeValue, out CompilerErrorCollection errors)
        {
            // Starts optimistic. Only the compiler's return value or a thrown exception turns the
            // result false.
            bool result = true;
            errors = null;
            try
            {
                ScriptHost theScriptHost = GetScriptHost(aRule);
                Type rType = EnforceApplicationObject.GetEnforceRuleTypeFor(
                                        aRule.ObjectTypeValue == SqlObjectTypeScope.Multi 
                                        ? aRule.MultiObjects[0] : aRule.ObjectTypeValue);
                // "MyRule" must match the class name that GetScriptHeader writes around a
                // condition, and the rule itself is passed as the constructor argument.
                var compiler = theScriptHost.CompileExecutor("MyRule", rType, aScript, new object[] { aRule });
                result = compiler.NativeCompilerReturnValue == 0;
                errors = compiler.Errors;
            }
            catch (Exception ex)
            {
                result = false;
                errors = new CompilerErrorCollection { new CompilerError { ErrorText = ex.Message } };
            }
            return result;
        }
		/// <summary>
		/// Counts against the connected Server field. Because GetResultItemsCountOnServer opens the
		/// run's log, call this before RunRules.
		/// </summary>
		public int GetResultItemsCount(List<EnforceRulePrincipal> theRules)
		{
			return GetResultItemsCountOnServer(Server, theRules);
		}
		/// <summary>
		/// Closes what GetScriptHeader opened: the Execute body and the class. A script therefore
		/// reads header, then condition, then footer.
		/// </summary>
		public string GetScriptFooter(ConditionLanguage aLanguage)
		{
			if ((ScriptLanguage)aLanguage == ScriptLanguage.CSharp)
			{
				return "\n}\n}";
			}
			else
			{
				return "\n\nEnd Sub\nEnd Class";
			}
		}
		/// <summary>
		/// Builds the visible wrapper a rule condition is written inside: the host's imports, a
		/// MyRule class deriving from GenericEnforceRule of the object's metadata type and
		/// implementing IExecutor, a typed ActiveObject field, and the opening of the explicit
		/// Execute method. The condition text continues inside that method.
		/// </summary>
		public string GetScriptHeader(SqlObjectType anObjectType, ConditionLanguage aLanguage)
		{
			StringBuilder sb = new StringBuilder();
			// The language's shared host supplies the imports, so the header lists exactly what
			// CreateScriptHost registered.
			ScriptHost host = GetScriptHost(aLanguage);
			// The metadata type is found from the object type's scope value and written by full
			// name, so no extra import is needed for it.
			var objTypeFullName = EnforceApplicationObject.GetMetaDataObjectType(anObjectType.ObjectTypeValue).FullName;
			if ((ScriptLanguage)aLanguage == ScriptLanguage.CSharp)
			{
				foreach (string ns in host.ImportedNamespaces)
				{
					sb.Append("using ");
					sb.Append(ns);
					sb.AppendLine(";");
				}
				sb.AppendLine();
				string baseType = "GenericEnforceRule<" + objTypeFullName + ">";
				string className = string.Format("public class MyRule : {0}, {1}", baseType,
					                                 typeof(IExecutor).FullName);
				sb.AppendLine(className);
				sb.AppendLine("{");
				sb.AppendLine("/// <summary>Active object. Rule's condition checked against this object.</summary>");
				string activeObjDecl = "public readonly " + objTypeFullName + " ActiveObject;";
				sb.AppendLine(activeObjDecl);
				sb.AppendLine("/// <summary>For internal use only.</summary>");
				sb.AppendLine("void SelsaRen.Enforce.ScriptingHost.IExecutor.Execute() {");
			}
			else
			{
				foreach (string ns in host.ImportedNamespaces)
				{
					sb.Append("Imports ");
					sb.AppendLine(ns);
				}
				sb.AppendLine();
				sb.AppendLine();
				// The VB form spells out Inherits and Implements, and implements Execute through a
				// Sub with an Implements clause, mirroring the C# explicit implementation.
				sb.AppendLine("Public Class MyRule");
				{
					string baseType = "GenericEnforceRule (Of " + objTypeFullName + ")";
					sb.AppendLine(" Inherits " + baseType);
					sb.AppendLine(" Implements " + typeof(IExecutor).FullName);
					sb.AppendLine();
					sb.AppendLine("''' <summary>Active object. Rule's condition checked against this object.</summary>");
					sb.AppendLine("Public ReadOnly ActiveObject As " + objTypeFullName);
					sb.AppendLine();
					sb.AppendLine("''' <summary>For internal use only.</summary>");
					sb.AppendLine("Sub SelsaRen_Common_ScriptHost_IExecutor_Execute() Implements SelsaRen.Enforce.ScriptingHost.IExecutor.Execute");
					sb.AppendLine();
					sb.AppendLine();
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// Runs the given rules against the connected server and the current resultset.
		/// AddNewResultset must have run, and GetResultItemsCount should have run first, because
		/// only it opens the log header that EndLogging closes.
		/// </summary>
		public void RunRules(ICollection<EnforceRulePrincipal> theRules)
		{
			// Per-run tallies start at zero. RunRuleVsObject and OnViolate add to them.
			curRunErrorCount = 0;
			curRunImpactScore = 0;
			curRunViolationsCount = 0;
			// Running silences the selection events, and RunRuleVsObject evaluates nothing unless
			// State is not Idle. Stop flips it back.
			State = EngineState.Running;
			CurrentResultsetItem = null;
			scriptHost = null;

			InitContexts();
			// RunRulesOnServer sets scriptHost per rule. Clearing it before and after keeps a host
			// from one run out of the next.
			RunRulesOnServer(Server, theRules);
			CurrentResultset.ComputeStatistics();
			EndLogging();

            State = EngineState.Idle;
            scriptHost = null;
		}
		/// <summary>
		/// Expands Multi rules for a run. Each Multi rule gets one clone per entry in MultiObjects,
		/// with ObjectType set to that type. The clones are appended to theRules, which is
		/// returned. The originals stay in the list.
		/// </summary>
		public List<EnforceRulePrincipal> SeparateMulties(List<EnforceRulePrincipal> theRules)
		{
			bool multiExists = false;
			List<EnforceRulePrincipal> clones = new List<EnforceRulePrincipal>();
			foreach (var rule in theRules) 
			{
				if (rule.ObjectTypeValue == SqlObjectTypeScope.Multi) 
				{
					multiExists = true;
					foreach (var objType in rule.MultiObjects) 
					{
						// A Multi rule covering Table and View adds two clones. The list grows
						// from n to n + 2 while the original remains.
						var clone = (EnforceRulePrincipal)rule.MultiClone();
						clone.ObjectType = ObjectTypes[objType];
						clones.Add(clone);
					}
				}
			}
			if (multiExists) 
			{
				foreach(var clone in clones) 
				{
					theRules.Add(clone);
				}
			}
			return theRules;
		}
		#region Private methods
		/// <summary>
		/// Returns the ticks since the last call, plus one, and moves the start mark forward. With
		/// m_curStart 5,000 and now 5,300 it returns 301 and the next interval starts at 5,300.
		/// RunRuleVsObject sets the mark before each script runs.
		/// </summary>
		private ulong GetElapsedTime()
		{
			ulong curCounter = (ulong)DateTime.Now.Ticks;
			ulong result = curCounter + 1 - m_curStart;
			m_curStart = curCounter;
			return result;
		}
		/// <summary>
		/// Returns the table's first index whose key type is PrimaryKey, or null. Both the counting
		/// pass and the run pass skip tables without one.
		/// </summary>
		private static Index GetPrimaryKey(TableViewBase tvb)
		{
			foreach (Index i in tvb.Indexes)
			{
				if (i.IndexKeyType == IndexKeyType.PrimaryKey)
				{
					return i;
				}
			} // foreach
			return null;
		}
		private void InitContexts()
		{
		}
		/// <summary>
		/// Maps the connected server's major version to the rule's per-version flag. Major 10 is
		/// split by minor 50 into the 2008R2 flag versus the 2008 flag. Unknown majors count as
		/// supported.
		/// </summary>
		private bool IsServerVersionSupported(EnforceRulePrincipal aRule)
		{
			switch (Server.Information.Version.Major)
			{
				case 7:
					return aRule.MSSQL7;
				case 8:
					return aRule.MSSQL2000;
				case 9:
					return aRule.MSSQL2005;
				case 10:
					if (Server.Information.Version.Minor == 50)
					{
						return aRule.MSSQL2008R2;
					}
					else
					{
						return aRule.MSSQL2008;
					}
				case 11:
					return aRule.MSSQL2012;
				case 12:
					return aRule.MSSQL2014;
				case 13:
					return aRule.MSSQL2016;
				case 14:
					return aRule.MSSQL2017;
				case 15:
					return aRule.MSSQL2019;
				default:
					return true;
			}
		}
		/// <summary>
		/// Writes the entries to the trace log when logging is enabled. Under the ErrorsAndTraces
		/// filter a Pass is skipped. It returns AppendInfo's result, or an empty string when
		/// nothing was written.
		/// </summary>
		private string LogResultItem(StringCollection logEntries)
		{
			String outputStr = string.Empty;
			if (Logger.IsEnabled)
			{
				// Reads CurrentResultsetItem, so the item must already hold its final result when
				// this is called.
				if (
					(Options.LogFilterType.RunningValue != LoggerFilterType.ErrorsAndTraces)
					|| (CurrentResultsetItem.EvalResult != RunResultScope.Pass)
					)
				{
					logEntries.Add(LOG_SINGLE_LINE);
					outputStr = Logger.AppendInfo(logEntries);
				}
			}
			return outputStr;
		}
		/// <summary>
		/// Handler for a script reporting a pass on a sub-object. It completes the current item as
		/// Pass with the time since the last report, files it as visible or filtered out, then
		/// starts a fresh item for the next report. RunRuleVsObject sees the item in
		/// m_localResultSet and skips its own single result.
		/// </summary>
		private void OnPass(object sender, string message)
		{
			ResultsetItem result = CurrentResultsetItem;
			// Reads m_curRule, m_curItemDatabase and m_curObject, which RunRuleVsObject assigns
			// before the script runs.
			result.Put(m_curRule, m_curItemDatabase, m_curObject, RunResultScope.Pass, GetElapsedTime(), null, message, m_curRule.Impact);
			result.SubObject = sender;
			result.Impact = 0;
			result.Advice = string.Empty;
			// An unsupported server version or an IgnoreDataBind match turns the pass into Ignore
			// with an explanatory note.
			if ((!IsServerVersionSupported(m_curRule)) || (CurrentResultset.IgnoreDataBind(CurrentResultsetItem)))
			{
				CurrentResultsetItem.EvalResult = RunResultScope.Ignore;
				CurrentResultsetItem.Notes = CurrentResultset.SetMessage(CurrentResultsetItem);
			}
			if (Options.DisplayResultPassed.RunningValue)
			{
				CurrentResultset.Add(result);
			}
			else
			{
				CurrentResultset.FilteredOutResults.Add(result);
			}
			// The replacement item is pre-filled as Pass so a later report, or the final put in
			// RunRuleVsObject, starts from clean values.
			CurrentResultsetItem = CurrentResultset.NewItem;
			CurrentResultsetItem.Put(m_curRule, m_curItemDatabase, m_curObject, RunResultScope.Pass, 0, null, string.Empty, m_curRule.Impact);
			m_curRule.Result = CurrentResultsetItem;
			// Recording in m_localResultSet is what tells RunRuleVsObject that the script reported
			// its own results.
			m_localResultSet.Add(result);
			RunInfoBase ri = null;
			string db_name = string.Empty;
			// Only database-level rules with a known database look up or create a per-database run
			// record. Passes add nothing to its tallies, but a suspended record still logs why.
			if (!m_curRule.IsServerRelated())
			{
				if (m_curItemDatabase != null)
				{
					db_name = m_curItemDatabase.Name;
					if (CurrentResultset.RunInfoNamed.ContainsKey(db_name))
					{
						ri = CurrentResultset.RunInfoNamed[db_name];
					} // if
					else
					{
						ri = new DatabaseRunInfo(db_name);
						CurrentResultset.RunInfoNamed.Add(db_name, ri);
					} // else
				}
			} // if
			if (ri != null && ri.Suspended)
			{
				switch (ri.SuspendReason)
				{
					case RunInfoBase.SuspendReasonTypes.Violations:
						{
							m_curLogEntries.Add(string.Format(
								Properties.Resources.MaxDBViolationCount, db_name));
							break;
						}
					case RunInfoBase.SuspendReasonTypes.Impact:
					default:
						{
							m_curLogEntries.Add(string.Format(
								Properties.Resources.MaxDBImpactScore, db_name));
							break;
						}
				} // switch
			} // if
		}
		/// <summary>
		/// Handler for a script reporting a violation. A null SubObject is turned into a
		/// ViolationException, which ends the script, so RunRuleVsObject records one Fail itself.
		/// Otherwise the current item is completed as Fail with context, filed, counted in the run
		/// tallies and in the database's run record, and replaced by a fresh item.
		/// </summary>
		private void OnViolate(object sender, ViolateEventArgs eventArgs)
		{
			if (eventArgs.SubObject == null)
			{
				throw new ViolationException(eventArgs.Message);
			}

			ResultsetItem result = CurrentResultsetItem;
			result.Put(m_curRule, m_curItemDatabase, m_curObject, RunResultScope.Fail, GetElapsedTime(), null, eventArgs.Message, m_curRule.Impact);
			result.SubObject = eventArgs.SubObject;
			result.Context = eventArgs.Context;
			result.ContextIndex = eventArgs.Index;
			if ((!IsServerVersionSupported(m_curRule)) || (CurrentResultset.IgnoreDataBind(CurrentResultsetItem)))
			{
				CurrentResultsetItem.EvalResult = RunResultScope.Ignore;
				CurrentResultsetItem.Notes = CurrentResultset.SetMessage(CurrentResultsetItem);
			}
			if (Options.DisplayResultFailed.RunningValue)
			{
				CurrentResultset.Add(result);
			}
			else
			{
				CurrentResultset.FilteredOutResults.Add(result);
			}
			CurrentResultsetItem = CurrentResultset.NewItem;
			CurrentResultsetItem.Put(m_curRule, m_curItemDatabase, m_curObject, RunResultScope.Pass, 0, null, string.Empty, m_curRule.Impact);
			m_curRule.Result = CurrentResultsetItem;
			m_localResultSet.Add(result);
			// Each reported violation counts once and adds the rule's full Impact: three reports
			// from a rule of impact 5 add 3 violations and 15 to the run's score.
			curRunViolationsCount++;
			curRunImpactScore += m_curRule.Impact;
			RunInfoBase ri = null;
			string db_name = string.Empty;
			if (!m_curRule.IsServerRelated())
			{
				if (m_curItemDatabase != null)
				{
					db_name = m_curItemDatabase.Name;
					if (CurrentResultset.RunInfoNamed.ContainsKey(db_name))
					{
						ri = CurrentResultset.RunInfoNamed[db_name];
					} // if
					else
					{
						ri = new DatabaseRunInfo(db_name);
						CurrentResultset.RunInfoNamed.Add(db_name, ri);
					} // else
					// Per-database tallies feed the run record's Suspended state, which makes
					// RunRuleVsObject return Ignore for later objects in that database.
					ri.Violations++;
					ri.Impact += m_curRule.Impact;
				}
			} // if
			if (ri != null && ri.Suspended)
			{
				switch (ri.SuspendReason)
				{
					case RunInfoBase.SuspendReasonTypes.Violations:
						{
							m_curLogEntries.Add(string.Format(
								Properties.Resources.MaxDBViolationCount, db_name));
							break;
						}
					case RunInfoBase.SuspendReasonTypes.Impact:
					default:
						{
							m_curLogEntries.Add(string.Format(
								Properties.Resources.MaxDBImpactScore, db_name));
							break;
						}
				} // switch
			} // if
		}
		/// <summary>
		/// Evaluates one rule against one object and records the outcome. It returns Pass
		/// immediately when stopped and Ignore when the database's run record is suspended.
		/// Otherwise it runs the cached compiled condition, classifies any exception into a result,
		/// and, unless the script already reported items through OnPass or OnViolate, files a
		/// single item, updates the tallies and writes a log entry.
		/// </summary>
		private RunResultScope RunRuleVsObject(EnforceRulePrincipal aRule, IRuledObjectBase anObject)
		{
			Exception resultException = null;
			RunResultScope result = RunResultScope.Pass;
			CurrentExceptionRule = aRule;
			m_curRule = aRule;
			m_curObject = anObject;
			// Cleared before anything else so results reported for the previous object cannot leak
			// into this one.
			m_localResultSet.Clear();
			RunInfoBase ri = null;
			string dbName = string.Empty;

			// After Stop the run loops keep iterating but every call lands here, so the remaining
			// objects are visited without being evaluated or recorded.
			if (State == EngineState.Idle)
			{
				return result;
			} // if

			// Database-level rules check the active database's run record. Once it is suspended
			// the object is skipped as Ignore without creating an item.
			if (!aRule.IsServerRelated())
			{
				dbName = Server.Databases.ActiveDatabase.Name;
				if (CurrentResultset.RunInfoNamed.ContainsKey(dbName))
				{
					if (CurrentResultset.RunInfoNamed[dbName].Suspended)
					{
						return RunResultScope.Ignore;
					} // if
				} // if
			} // if

			// The handlers read m_curRule, m_curObject and m_curItemDatabase. These are all
			// assigned before the script executes. Subscribing here, after the early returns,
			// leaves nothing to undo on them.
			aRule.OnPass+=new EventHandler<string>(OnPass);
			aRule.OnViolation+=new EventHandler<ViolateEventArgs>(OnViolate);
			ulong firstCounter, lastCounter;
			DateTime dt = DateTime.Now;
			firstCounter = (ulong)dt.Ticks;
			m_curStart = firstCounter;
			lastCounter = firstCounter;
			string err = string.Empty;
			// Takes a fresh item from the current resultset. During a run the setter raises no UI
			// event because State is Running.
			CurrentResultsetItem = CurrentResultset.NewItem;
			StringCollection helpfulLog = new StringCollection();
			m_curLogEntries = helpfulLog;
			SignalSqlObjectChanged(anObject);
			Database db = null;
			if (!aRule.IsServerRelated())
			{
				db = Server.Databases.ActiveDatabase;
			} // if
			m_curItemDatabase = db;
			// Pre-filled as Pass with the rule's impact, so the script, and the handlers that
			// complete it, see the rule, database and object.
			CurrentResultsetItem.Put(aRule, db, anObject, RunResultScope.Pass, 0, null, string.Empty, aRule.Impact);
			if (OnBeforeRunRule != null)
			{
				OnBeforeRunRule(this, new ResultsetItemEventArgs(CurrentResultsetItem));
			} // if
			try
			{
				aRule.ActiveObject = anObject;
				aRule.Result = CurrentResultsetItem;
				// Binds object and rule for the script's global access. The finally block resets
				// the binding to null so nothing outlives this evaluation.
				EnforceApplicationObject.Init(anObject, aRule);
				Type enforceRuleType = EnforceApplicationObject.GetEnforceRuleTypeFor(anObject);
				// Rules not enabled for the server version, or items matched by IgnoreDataBind,
				// are marked Ignore before any compilation, so their conditions are never built
				// here.
				if ((!IsServerVersionSupported(aRule)) || (CurrentResultset.IgnoreDataBind(CurrentResultsetItem)))
				{
					result = RunResultScope.Ignore;
				}
				else
				{
					// The executor is compiled once per rule, from the prefix returned by
					// SafeDataManipulation followed by the condition, and is then reused for every
					// later object while it stays set on the rule.
					if (aRule.Executor == null)
					{
						aRule.Executor = scriptHost.CreateExecutor("MyRule", enforceRuleType, SafeDataManipulation(aRule) + aRule.Condition, new object[] { aRule });
					}
					aRule.Executor.Execute();
					result = RunResultScope.Pass;
				}
			}
			catch (CompilerErrorException cee)
			{
				// Only the first compiler error is kept. A Compiler result later falls into the
				// default branch and is recorded as Error.
				resultException = new Exception(cee.Errors[0].ErrorText);
				err = cee.Errors[0].ErrorText;
				result = RunResultScope.Compiler;
			}
			catch (ScriptRuntimeException sre)
			{
				resultException = sre;
				// Script failures are classified by the inner exception: an SMO unknown property
				// becomes Error, IgnoreException becomes Ignore, ViolationException becomes Fail
				// with no error text, EnforceException becomes Forced, and anything else stays
				// Script.
				err = sre.InnerException.Message;
				result = RunResultScope.Script;
				if (sre.InnerException is Microsoft.SqlServer.Management.Smo.UnknownPropertyException)
				{
					err = "Unsupported property";
					result = RunResultScope.Error;
				}
				else if (sre.InnerException is IgnoreException)
				{
					err = "Ignored";
					result = RunResultScope.Ignore;
				}
				else if (sre.InnerException is ViolationException)
				{
					result = RunResultScope.Fail;
					err = string.Empty;
				}
				else if (sre.InnerException is EnforceException)
				{
					result = RunResultScope.Forced;
				}
			}
			catch (ViolationException vex)
			{
				// A violation raised directly, including the one OnViolate throws for a null
				// SubObject, becomes Fail carrying its message.
				result = RunResultScope.Fail;
				err = vex.Message;
			}
			catch (IgnoreException)
			{
				err = "Ignored";
				result = RunResultScope.Ignore;
			}
			catch (Exception ex)
			{
				if (ex is System.Threading.ThreadAbortException)
				{
					// This is needed. Otherwise, SMO object enumeration using foreach loop is executing forever.
					Thread.ResetAbort();
				}
				// Any other exception is recorded as Error with its message. For a
				// ThreadAbortException, the abort is reset first.
				resultException = ex;
				err = ex.Message;
				result = RunResultScope.Error;
			}
			finally
			{
				// The end time is taken before the bindings are released, so the measured duration
				// covers the script and its exception handling only.
				dt = DateTime.Now;
				lastCounter = (ulong)dt.Ticks;
				aRule.ActiveObject = null;
				aRule.Result = null;
				EnforceApplicationObject.Init(null, null);
			}

			// A script that returned normally but reported any Fail through OnViolate makes the
			// overall result Fail.
			if (result == RunResultScope.Pass)
			{
				// Check old resultsets, of the current connection, for this item
				foreach (ResultsetItem item in m_localResultSet)
				{
					if (item.EvalResult == RunResultScope.Fail)
					{
						result = RunResultScope.Fail;
						break;
					} // if
				} // foreach
			} // if

			// The rest of the recording happens only when the handlers reported nothing. Otherwise
			// their items are already filed and counted.
			if (m_localResultSet.Count == 0)
			{
				// Duration in DateTime ticks plus one: a start of 1,000,000 and an end of
				// 1,250,000 give 250,001.
				ulong duration = lastCounter + 1 - firstCounter;
				string sqlObjectName, sqlObjectFullName;
				// Only sub-objects have a name and a full display name. Anything else is logged as
				// "n/a".
				SqlServerSubObject sobB = anObject as SqlServerSubObject;
				if (sobB != null)
				{
					sqlObjectName = sobB.Name;
					sqlObjectFullName = EnforceApplicationObject.GetDisplayName(anObject);
				}
				else
				{
					sqlObjectFullName = sqlObjectName = "n/a";
				}
				helpfulLog.Add(string.Format("RULE ID.........: {0}", aRule.ID));
				helpfulLog.Add(string.Format("RULE NAME.......: {0}", aRule.Name));
				helpfulLog.Add(string.Format("OBJECT NAME.....: {0}", sqlObjectName));
				helpfulLog.Add(string.Format("FULL OBJECT NAME: {0}", sqlObjectFullName));
				helpfulLog.Add(string.Format("OBJECT TYPE.....: {0}", anObject.SqlObjectType));
				helpfulLog.Add(string.Format("RESULT..........: {0}", result));
				// The error text is logged only for Error and Compiler results. Messages carried
				// by Fail or Ignore results are left out of this line.
				helpfulLog.Add(string.Format("ERROR...........: {0}", result == RunResultScope.Error || result == RunResultScope.Compiler ? err : string.Empty));
				if (CurrentResultsetItem.LogInfo.Length > 0)
				{
					helpfulLog.Add(CurrentResultsetItem.LogInfo);
				}

				// The impact kept is the current item's, which equals the rule's impact unless the
				// script changed it.
				CurrentResultsetItem.Put(aRule, db, anObject, result, duration, resultException, err, currentResultsetItem.Impact);

				switch (result)
				{
					// A pass carries no impact or advice. The DisplayResultPassed option chooses
					// between the visible list and the filtered-out list.
					case RunResultScope.Pass:
						{
							CurrentResultsetItem.Impact = 0;
							CurrentResultsetItem.Advice = string.Empty;
							if (Options.DisplayResultPassed.RunningValue)
							{
								CurrentResultset.Add(CurrentResultsetItem);
							}
							else
							{
								CurrentResultset.FilteredOutResults.Add(CurrentResultsetItem);
							}
							break;
						}
					case RunResultScope.Fail:
						{
							if (Options.DisplayResultFailed.RunningValue)
							{
								CurrentResultset.Add(CurrentResultsetItem);
							}
							else
							{
								CurrentResultset.FilteredOutResults.Add(CurrentResultsetItem);
							}
							// Both run tallies grow on a fail. The per-database record is created
							// on the first fail in that database.
							curRunViolationsCount++;
							curRunImpactScore += aRule.Impact;
							if (!aRule.IsServerRelated())
							{
								if (db != null)
								{
									dbName = db.Name;
									if (CurrentResultset.RunInfoNamed.ContainsKey(dbName))
									{
										ri = CurrentResultset.RunInfoNamed[dbName];
									} // if
									else
									{
										ri = new DatabaseRunInfo(dbName);
										CurrentResultset.RunInfoNamed.Add(dbName, ri);
									} // else
									ri.Violations++;
									ri.Impact += aRule.Impact;
								}
							} // if
							// Once the record is suspended, a line in the log explains why, based
							// on its suspend reason.
							if (ri != null && ri.Suspended)
							{
								switch (ri.SuspendReason)
								{
									case RunInfoBase.SuspendReasonTypes.Violations:
										{
											helpfulLog.Add(string.Format(
												Properties.Resources.MaxDBViolationCount, dbName));
											break;
										}
									case RunInfoBase.SuspendReasonTypes.Impact:
									default:
										{
											helpfulLog.Add(string.Format(
												Properties.Resources.MaxDBImpactScore, dbName));
											break;
										}
								} // switch
							} // if
							break;
						}
					// Ignored results carry no impact and add to no tally. They are filed only
					// when ignored results are displayed and IgnoreDataBind matches the item.
					// Otherwise they go to neither list.
					case RunResultScope.Ignore:
						{
							CurrentResultsetItem.Impact = 0;
							if ((Options.DisplayResultIgnored.RunningValue) && (CurrentResultset.IgnoreDataBind(CurrentResultsetItem)))
							{
								CurrentResultset.Add(CurrentResultsetItem);
								CurrentResultsetItem.Advice = string.Empty;
								CurrentResultsetItem.Notes = CurrentResultset.SetMessage(CurrentResultsetItem);
							} // if
							break;
						}
					default:
						{
							// Compiler, Script, Forced and Error results are all stored as Error
							// with no impact or advice.
							CurrentResultsetItem.EvalResult = RunResultScope.Error;
							CurrentResultsetItem.Impact = 0;
							CurrentResultsetItem.Advice = string.Empty;

							if (Options.DisplayResultErrors.RunningValue)
							{
								CurrentResultset.Add(CurrentResultsetItem);
							}
							else
							{
								CurrentResultset.FilteredOutResults.Add(CurrentResultsetItem);
							}
							// Errors raise the run's error tally and the database record's Errors,
							// which can also suspend the database.
							curRunErrorCount++;
							if (!aRule.IsServerRelated())
							{
								if (db != null)
								{
									dbName = db.Name;
									// ri was null with 'Exec-Sp: IgnoreTableOutput FALSE'.
									if (CurrentResultset.RunInfoNamed.ContainsKey(dbName))
									{
										ri = CurrentResultset.RunInfoNamed[dbName];
									} // if
									else
									{
										ri = new DatabaseRunInfo(dbName);
										CurrentResultset.RunInfoNamed.Add(dbName, ri);
									} // else
									ri.Errors++;
								}
							} // if
							if (ri != null && ri.Suspended)
							{
								helpfulLog.Add(string.Format(
									Properties.Resources.MaxDBErrorCount, dbName));
							}
							break;
						}
				}
				// Logging runs after the result is final because LogResultItem reads
				// CurrentResultsetItem.EvalResult.
				string output = LogResultItem(helpfulLog);
				// Add only unique path strings
				if ((!CurrentResultset.LogFiles.Contains(output)) && (output.Length > 0))
                {
					CurrentResultset.LogFiles.Add(output);
                }
			} // if
			// Listeners get one event per item the script reported, or a single event for the item
			// recorded above.
			if (OnAfterRunRule != null)
			{
				if (m_localResultSet.Count > 0)
				{
					foreach (ResultsetItem item in m_localResultSet)
					{
						OnAfterRunRule(this, new ResultsetItemEventArgs(item));
					} // foreach
				} // if
				else
				{
					OnAfterRunRule(this, new ResultsetItemEventArgs(CurrentResultsetItem));
				}
			} // if
			// Removing with new delegate instances works because delegates compare equal when
			// target and method match. This keeps the handlers from firing for other objects that
			// share the rule.
			aRule.OnPass -= new EventHandler<string>(OnPass);
			aRule.OnViolation -= new EventHandler<ViolateEventArgs>(OnViolate);
			return result;
		}

		/// <summary>
		/// Returns code that runs ahead of every rule condition. Only the SelsaRenEnforce
		/// application issues SET FMTONLY ON on the server connection. After that, statements the
		/// condition sends there return only result metadata and process no rows. SelsaRenManage
		/// gets an empty prefix. The text is joined directly before the condition, so it must be a
		/// complete statement in the rule's language.
		/// </summary>
		private string SafeDataManipulation(EnforceRulePrincipal aRule)
		{
			string safeDataManipulationCode;

			if (Instance.Application == Controller.EngineApplication.SelsaRenEnforce)
			{
				if (aRule.Language == ConditionLanguage.CSharp)
				{
					safeDataManipulationCode = SafeDataManipulationC;
				}
				else //VB
				{
					safeDataManipulationCode = SafeDataManipulationVB;
				}
			}
			else
			{
				safeDataManipulationCode = string.Empty;
			}
			return safeDataManipulationCode;
		}
		/// <summary>
		/// Called from the counting loops with the running total, not the per-rule count.
		/// </summary>
		private void SignalResultCountChanged(int aResultCount, EnforceRulePrincipal aRule)
		{
			if (OnResultsetCountChanged != null)
			{
				OnResultsetCountChanged(this, new ResultsetItemScanEventArgs(aResultCount, aRule));
			}
		}
        #endregion

        #region Result count decisions
        /// <summary>
        /// Counts how many objects each rule will be evaluated against. It stores each rule's share
        /// in ObjectsCount, raises progress as the total grows, and returns the grand total
        /// including SQL script statements, or -1 when stopped before a rule starts. It also opens
        /// the run's log with BeginLogging.
        /// </summary>
        public int GetResultItemsCountOnServer(Server srv, List<EnforceRulePrincipal> theRules)
		{
			int result = 0;
			// State goes to Running so Stop can interrupt counting. It is set back to Idle at the
			// end.
			State = EngineState.Running;
			BeginLogging(theRules.Count);

			for (int i = 0; i < theRules.Count; i++)
			{
				int prevResult = result;
				EnforceRulePrincipal aRule = theRules[i];
				// Stop is seen at the start of each rule. The inner loops only break out of their
				// own level and leave the total as it stands.
				if (State == EngineState.Idle)
				{
					result = -1;
					break;
				} // if
				// Rules not enabled for the server version contribute nothing, and their
				// ObjectsCount is left unchanged.
				if (IsServerVersionSupported(aRule))
				{
					// Each case mirrors the matching case in RunRulesOnServer. A scope with no
					// case here, Multi among them, adds nothing.
					switch (aRule.ObjectType.ObjectTypeValue)
					{
						// A server-scope rule visits only the server object, so it counts 1.
						case (SqlObjectTypeScope.Server):
							result += 1;
							SignalResultCountChanged(result, aRule);
							break;
						// One evaluation per selected database: with 3 selected, 3 are added.
						case (SqlObjectTypeScope.Database):
							result += srv.Databases.Selected.Count;
							SignalResultCountChanged(result, aRule);
							break;
						// Database collections are summed per selected database, and progress is
						// raised only when a database adds something.
						case (SqlObjectTypeScope.Assembly):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int dbAssemblyCount = db.Assemblies.Count;
								if (dbAssemblyCount > 0)
								{
									result += dbAssemblyCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.ApplicationRole):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int dbAppRoleCount = db.ApplicationRoles.Count;
								if (dbAppRoleCount > 0)
								{
									result += dbAppRoleCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.AsymmetricKey):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int dbAsymKeyCount = db.AsymmetricKeys.Count;
								if (dbAsymKeyCount > 0)
								{
									result += dbAsymKeyCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.Certificate):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int dbCertCount = db.Certificates.Count;
								if (dbCertCount > 0)
								{
									result += dbCertCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						// Checks, like columns, indexes, statistics and triggers further down, are
						// counted per table in each selected database.
						case (SqlObjectTypeScope.Check):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (Table tbl in db.Tables)
								{
									int tableCheckCount = tbl.Checks.Count;
									if (tableCheckCount > 0)
									{
										result += tableCheckCount;
										SignalResultCountChanged(result, aRule);
									} // if
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.Column):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (Table tbl in db.Tables)
								{
									if (State == EngineState.Idle)
									{
										break;
									} // if
									result += tbl.Columns.Count;
									SignalResultCountChanged(result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.Contract):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int scCount = db.ServiceBroker.ServiceContracts.Count;
								if (scCount > 0)
								{
									result += scCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.Credential):
							result += srv.Credentials.Count;
							SignalResultCountChanged(result, aRule);
							break;
						case (SqlObjectTypeScope.DatabaseDdlTrigger):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int triggersCount = db.Triggers.Count;
								if (triggersCount > 0)
								{
									result += triggersCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.DatabaseRole):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int rolesCount = db.Roles.Count;
								if (rolesCount > 0)
								{
									result += rolesCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.Default):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int defaultCount = db.Defaults.Count;
								if (defaultCount > 0)
								{
									result += defaultCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.Endpoint):
							{
							int endpointCount = srv.Endpoints.Count;
							if (endpointCount > 0)
							{
								result += endpointCount;
								SignalResultCountChanged(result, aRule);
							} // if
							break;
						}
						case (SqlObjectTypeScope.EventNotification):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								// Both database-level notifications and notifications on each
								// service queue count, matching the two loops in the run. Progress
								// is raised once after all databases.
								result += db.EventNotifications.Count;
								foreach (ServiceQueue sq in db.ServiceBroker.Queues)
								{
									if (State == EngineState.Idle)
									{
										break;
									} // if
									result += sq.EventNotifications.Count;
								} // foreach
							} // foreach
							SignalResultCountChanged(result, aRule);
							break;
						case (SqlObjectTypeScope.ForeignKey):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (Table tbl in db.Tables)
								{
									if (State == EngineState.Idle)
									{
										break;
									} // if
									foreach (ForeignKey fk in tbl.ForeignKeys)
									{
										if (State == EngineState.Idle)
										{
											break;
										} // if
										// Per-object counting raises progress for every single
										// foreign key.
										SignalResultCountChanged(++result, aRule);
									} // foreach
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.FullTextCatalog):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (FullTextCatalog ftc in db.FullTextCatalogs)
								{
									SignalResultCountChanged(++result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.FullTextStoplist):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (FullTextStoplist fts in db.FullTextStoplists)
								{
									SignalResultCountChanged(++result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.Index):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (Table tbl in db.Tables)
								{
									if (State == EngineState.Idle)
									{
										break;
									} // if
									foreach (Index idx in tbl.Indexes)
									{
										if (State == EngineState.Idle)
										{
											break;
										} // if
										result++;
									} // foreach
									// Progress is raised once per table after its indexes are
									// counted.
									SignalResultCountChanged(result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.Login):
							result += srv.Logins.Count;
							SignalResultCountChanged(result, aRule);
							break;
						case (SqlObjectTypeScope.MessageType):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int mtCount = db.ServiceBroker.MessageTypes.Count;
								if (mtCount > 0)
								{
									result += mtCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.PartitionFunction):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int pfCount = db.PartitionFunctions.Count;
								if (pfCount > 0)
								{
									result += pfCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.PartitionScheme):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int psCount = db.PartitionSchemes.Count;
								if (psCount > 0)
								{
									result += psCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.PrimaryKey):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (Table tbl in db.Tables)
								{
									if (State == EngineState.Idle)
									{
										break;
									} // if
									// A table counts 1 only when GetPrimaryKey finds an index for
									// it, matching the run, which skips tables without one.
									result += (GetPrimaryKey(tbl) != null ? 1 : 0);
								} // foreach
								// Progress for primary keys is raised once per database rather
								// than per table.
								SignalResultCountChanged(result, aRule);
							} // foreach
							break;
						case (SqlObjectTypeScope.Queue):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int qsCount = db.ServiceBroker.Queues.Count;
								if (qsCount > 0)
								{
									result += qsCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.RemoteServiceBinding):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int rsbCount = db.ServiceBroker.RemoteServiceBindings.Count;
								if (rsbCount > 0)
								{
									result += rsbCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.Route):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int routeCount = db.ServiceBroker.Routes.Count;
								if (routeCount > 0)
								{
									result += routeCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.Rule):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (Rule r in db.Rules)
								{
									SignalResultCountChanged(++result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.ServerDdlTrigger):
							{
							int sdCount = srv.Triggers.Count;
							if (sdCount > 0)
							{
								result += sdCount;
								SignalResultCountChanged(result, aRule);
							} // if
							break;
						}
						case (SqlObjectTypeScope.ServerRole):
							result += srv.Roles.Count;
							SignalResultCountChanged(result, aRule);
							break;
						case (SqlObjectTypeScope.Service):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int bsCount = db.ServiceBroker.Services.Count;
								if (bsCount > 0)
								{
									result += bsCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.Schema):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int schCount = db.Schemas.Count;
								if (schCount > 0)
								{
									result += schCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.Statistic):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (Table tbl in db.Tables)
								{
									if (State == EngineState.Idle)
									{
										break;
									} // if
									result += tbl.Statistics.Count;
									SignalResultCountChanged(result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.StoredProcedure):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								result += db.StoredProcedures.Count;
								SignalResultCountChanged(result, aRule);
							} // foreach
							break;
						// Parameters are counted over every stored procedure in each selected
						// database.
						case (SqlObjectTypeScope.StoredProcedureParameter):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (StoredProcedure storedProc in db.StoredProcedures)
								{
									result += storedProc.Parameters.Count;
									SignalResultCountChanged(result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.SymmetricKey):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int skCount = db.SymmetricKeys.Count;
								if (skCount > 0)
								{
									result += skCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.Synonym):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								result += db.Synonyms.Count;
								SignalResultCountChanged(result, aRule);
							} // foreach
							break;
						case (SqlObjectTypeScope.Table):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								result += db.Tables.Count;
								SignalResultCountChanged(result, aRule);
							} // foreach
							break;
						case (SqlObjectTypeScope.Trigger):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (Table tbl in db.Tables)
								{
									result += tbl.Triggers.Count;
									SignalResultCountChanged(result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.User):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (User user in db.Users)
								{
									SignalResultCountChanged(++result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.UserDefinedDataType):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int udtCount = db.UserDefinedDataTypes.Count;
								if (udtCount > 0)
								{
									result += udtCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.UserDefinedTableType):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int udttCount = db.UserDefinedTableTypes.Count;
								if (udttCount > 0)
								{
									result += udttCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
						case (SqlObjectTypeScope.UserDefinedFunction):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								result += db.UserDefinedFunctions.Count;
								SignalResultCountChanged(result, aRule);
							} // foreach
							break;
						case (SqlObjectTypeScope.UserDefinedFunctionParameter):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (UserDefinedFunction udf in db.UserDefinedFunctions)
								{
									result += udf.Parameters.Count;
									SignalResultCountChanged(result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.View):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								foreach (View view in db.Views)
								{
									SignalResultCountChanged(++result, aRule);
								} // foreach
							} // foreach
							break;
						case (SqlObjectTypeScope.XmlSchemaCollection):
							foreach (Database db in srv.Databases.Selected)
							{
								if (State == EngineState.Idle)
								{
									break;
								} // if
								int xsCount = db.XmlSchemaCollections.Count;
								if (xsCount > 0)
								{
									result += xsCount;
									SignalResultCountChanged(result, aRule);
								} // if
							} // foreach
							break;
					} // switch
					// Only this rule's share is stored. If the total was 10 and a table rule adds
					// 3 and 4 tables from two databases, the total becomes 17 and ObjectsCount is
					// 7.
					aRule.ObjectsCount = result - prevResult;
				} // if
			} // for (int i = 0; i < theRules.Count; i++)
			// SQL scripts are counted with the first selected database active, as in the run.
			srv.Databases.ActiveDatabase = srv.Databases.Selected[0];
			foreach (SQLScript s in srv.SqlScripts)
			{
				result += GetResultItemsCountOnSqlScript(s, theRules);
			} // foreach
			// The active database is cleared so no later code sees the counting pass's selection.
			srv.Databases.ActiveDatabase = null;
			State = EngineState.Idle;
			return result;
		}
		/// <summary>
		/// Dispatches each rule to every object of its object type. Before each call to
		/// RunRuleVsObject it sets the active database, and where used the active table or child,
		/// because RunRuleVsObject and the rule scripts read these. It then runs the rules over the
		/// loaded SQL scripts.
		/// </summary>
		private void RunRulesOnServer(Server srv, ICollection<EnforceRulePrincipal> theRules)
		{
			// Starts with no active database, so server-level rules run without a database
			// context.
			srv.Databases.ActiveDatabase = null;
			foreach (EnforceRulePrincipal aRule in theRules)
			{
				// RunRuleVsObject compiles through the scriptHost field, so the rule's language
				// host must be installed before any of its objects run.
				scriptHost = GetScriptHost(aRule);
				switch (aRule.ObjectType.ObjectTypeValue)
				{
					// A server-scope rule runs once against the server object itself.
					case (SqlObjectTypeScope.Server):
						RunRuleVsObject(aRule, srv);
						break;
					// A database-scope rule runs once per selected database, with that database
					// active.
					case (SqlObjectTypeScope.Database):
						foreach (Database db in srv.Databases.Selected)
						{
							srv.Databases.ActiveDatabase = db;
							RunRuleVsObject(aRule, db);
						}
						break;
					case (SqlObjectTypeScope.ApplicationRole):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (ApplicationRole dbTmp in db.ApplicationRoles)
								{
									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Assembly):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (SqlAssembly dbTmp in db.Assemblies)
								{
									srv.Databases.ActiveDatabase = db;
									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.AsymmetricKey):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (AsymmetricKey dbTmp in db.AsymmetricKeys)
								{
									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Certificate):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (Certificate dbTmp in db.Certificates)
								{
									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Check):
						foreach (Database db in srv.Databases.Selected)
						{
							foreach (Table t in db.Tables)
							{
								foreach (Check chk in t.Checks)
								{
									// Child objects get the full chain set, database, table and
									// then the check, so the script's context matches the object
									// being tested.
									srv.Databases.ActiveDatabase = db;

									db.Tables.ActiveTable = t;
									t.Checks.ActiveCheck = chk;

									RunRuleVsObject(aRule, chk);
								}
							}
						}
						break;
					case (SqlObjectTypeScope.Column):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (Table t in db.Tables)
								{
									foreach (Column col in t.Columns)
									{
										srv.Databases.ActiveDatabase = db;

										db.Tables.ActiveTable = t;
										t.Columns.ActiveColumn = col;

										RunRuleVsObject(aRule, col);
									}
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Contract):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (ServiceContract sc in db.ServiceBroker.ServiceContracts)
								{
									srv.Databases.ActiveDatabase = db;
									RunRuleVsObject(aRule, sc);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Credential):
						foreach (Credential cred in srv.Credentials)
						{
							// Credentials are server-level, so the active database is cleared for
							// each.
							srv.Databases.ActiveDatabase = null;
							RunRuleVsObject(aRule, cred);
						}
						break;
					case (SqlObjectTypeScope.DatabaseDdlTrigger):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (DatabaseDdlTrigger trg in db.Triggers)
								{
									srv.Databases.ActiveDatabase = db;
									RunRuleVsObject(aRule, trg);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.DatabaseRole):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (DatabaseRole dbTmp in db.Roles)
								{
									srv.Databases.ActiveDatabase = db;

									db.Roles.ActiveRole = dbTmp;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Default):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (Default dbTmp in db.Defaults)
								{
									srv.Databases.ActiveDatabase = db;

									db.Defaults.ActiveDefault = dbTmp;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Endpoint):
						foreach (Endpoint tmp in srv.Endpoints)
						{
							RunRuleVsObject(aRule, tmp);
						}
						break;
					// Event notifications are visited twice over: those on the database and those
					// on each service queue, always with the owning database active.
					case (SqlObjectTypeScope.EventNotification):
						foreach (Database db in srv.Databases.Selected)
						{
							foreach (EventNotification evtNotif in db.EventNotifications)
							{
								srv.Databases.ActiveDatabase = db;
								RunRuleVsObject(aRule, evtNotif);
							} // foreach
							foreach (ServiceQueue sq in db.ServiceBroker.Queues)
							{
								foreach (EventNotification evtNotif in sq.EventNotifications)
								{
									srv.Databases.ActiveDatabase = db;
									RunRuleVsObject(aRule, evtNotif);
								} // foreach
							} // foreach
						} // foreach
						break;
					case (SqlObjectTypeScope.ForeignKey):
						foreach (Database db in srv.Databases.Selected)
						{
							foreach (Table tbl in db.Tables)
							{
								foreach (ForeignKey fk in tbl.ForeignKeys)
								{
									srv.Databases.ActiveDatabase = db;

									db.Tables.ActiveTable = tbl;
									tbl.ForeignKeys.ActiveForeignKey = fk;

									RunRuleVsObject(aRule, fk);
								}
							}
						}
						break;
					case (SqlObjectTypeScope.FullTextCatalog):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (FullTextCatalog ftc in db.FullTextCatalogs)
								{
									srv.Databases.ActiveDatabase = db;

									db.FullTextCatalogs.ActiveFullTextCatalog = ftc;

									RunRuleVsObject(aRule, ftc);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.FullTextStoplist):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (FullTextStoplist fts in db.FullTextStoplists)
								{
									srv.Databases.ActiveDatabase = db;

									db.FullTextStoplists.ActiveFullTextStoplist = fts;

									RunRuleVsObject(aRule, fts);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Index):
						foreach (Database db in srv.Databases.Selected)
						{
							foreach (Table tbl in db.Tables)
							{
								foreach (Index idx in tbl.Indexes)
								{
									srv.Databases.ActiveDatabase = db;

									db.Tables.ActiveTable = tbl;
									tbl.Indexes.ActiveIndex = idx;

									RunRuleVsObject(aRule, idx);
								}
							}
						}
						break;
					case (SqlObjectTypeScope.MessageType):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (MessageType mt in db.ServiceBroker.MessageTypes)
								{
									RunRuleVsObject(aRule, mt);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Login):
						foreach (Login tmp in srv.Logins)
						{
							RunRuleVsObject(aRule, tmp);
						}
						break;
					case (SqlObjectTypeScope.PartitionFunction):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (PartitionFunction pf in db.PartitionFunctions)
								{
									RunRuleVsObject(aRule, pf);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.PartitionScheme):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (PartitionScheme ps in db.PartitionSchemes)
								{
									RunRuleVsObject(aRule, ps);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.PrimaryKey):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (Table tbl in db.Tables)
								{
									srv.Databases.ActiveDatabase = db;
									// Only tables with a primary-key index are evaluated. The
									// index object is what the rule receives.
									Index idx = GetPrimaryKey(tbl);
									if (idx != null)
									{
										db.Tables.ActiveTable = tbl;
										RunRuleVsObject(aRule, idx);
									} // if
								} // foreach
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Queue):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (ServiceQueue sq in db.ServiceBroker.Queues)
								{
									srv.Databases.ActiveDatabase = db;
									RunRuleVsObject(aRule, sq);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.RemoteServiceBinding):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (RemoteServiceBinding rsb in db.ServiceBroker.RemoteServiceBindings)
								{
									srv.Databases.ActiveDatabase = db;
									RunRuleVsObject(aRule, rsb);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Route):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (ServiceRoute sr in db.ServiceBroker.Routes)
								{
									RunRuleVsObject(aRule, sr);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Rule):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (Rule dbTmp in db.Rules)
								{
									srv.Databases.ActiveDatabase = db;

									db.Rules.ActiveRule = dbTmp;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Schema):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (Schema s in db.Schemas)
								{
									RunRuleVsObject(aRule, s);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.ServerDdlTrigger):
						foreach (ServerDdlTrigger sdt in srv.Triggers)
						{
							RunRuleVsObject(aRule, sdt);
						}
						break;
					case (SqlObjectTypeScope.ServerRole):
						foreach (ServerRole dbTmp in srv.Roles)
						{
							RunRuleVsObject(aRule, dbTmp);
						}
						break;
					case (SqlObjectTypeScope.Service):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (BrokerService bs in db.ServiceBroker.Services)
								{
									RunRuleVsObject(aRule, bs);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Statistic):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (Table tbl in db.Tables)
								{
									foreach (Statistic stat in tbl.Statistics)
									{
										srv.Databases.ActiveDatabase = db;

										RunRuleVsObject(aRule, stat);
									}
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.StoredProcedure):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (StoredProcedure dbTmp in db.StoredProcedures)
								{
									srv.Databases.ActiveDatabase = db;

									db.StoredProcedures.ActiveStoredProcedure = dbTmp;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.StoredProcedureParameter):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (StoredProcedure dbStoredProc in db.StoredProcedures)
								{
									foreach (Parameter dbTmp in dbStoredProc.Parameters)
									{
										srv.Databases.ActiveDatabase = db;

										db.StoredProcedures.ActiveStoredProcedure = dbStoredProc;
										dbStoredProc.Parameters.ActiveParameter = dbTmp;

										RunRuleVsObject(aRule, dbTmp);
									}
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.SymmetricKey):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								srv.Databases.ActiveDatabase = db;
								foreach (SymmetricKey dbTmp in db.SymmetricKeys)
								{
									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Synonym):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (Synonym dbTmp in db.Synonyms)
								{
									srv.Databases.ActiveDatabase = db;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Table):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (Table tblTmp in db.Tables)
								{
									srv.Databases.ActiveDatabase = db;

									db.Tables.ActiveTable = tblTmp;

									RunRuleVsObject(aRule, tblTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.Trigger):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (Table tbl in db.Tables)
								{
									foreach (Trigger trg in tbl.Triggers)
									{
										srv.Databases.ActiveDatabase = db;

										db.Tables.ActiveTable = tbl;
										tbl.Triggers.ActiveTrigger = trg;

										RunRuleVsObject(aRule, trg);
									}

								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.User):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (User usr in db.Users)
								{
									srv.Databases.ActiveDatabase = db;

									db.Users.ActiveUser = usr;

									RunRuleVsObject(aRule, usr);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.UserDefinedDataType):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (UserDefinedDataType dbTmp in db.UserDefinedDataTypes)
								{
									srv.Databases.ActiveDatabase = db;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.UserDefinedTableType):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (UserDefinedTableType dbTmp in db.UserDefinedTableTypes)
								{
									srv.Databases.ActiveDatabase = db;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.UserDefinedFunction):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (UserDefinedFunction dbTmp in db.UserDefinedFunctions)
								{
									srv.Databases.ActiveDatabase = db;

									db.UserDefinedFunctions.ActiveUserDefinedFunction = dbTmp;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.UserDefinedFunctionParameter):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (UserDefinedFunction dbTmp in db.UserDefinedFunctions)
								{
									foreach (Parameter dbTmp2 in dbTmp.Parameters)
									{
										srv.Databases.ActiveDatabase = db;

										db.UserDefinedFunctions.ActiveUserDefinedFunction = dbTmp;
										dbTmp.Parameters.ActiveParameter = dbTmp2;

										RunRuleVsObject(aRule, dbTmp2);
									}
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.View):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (View dbTmp in db.Views)
								{
									srv.Databases.ActiveDatabase = db;

									db.Views.ActiveView = dbTmp;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
					case (SqlObjectTypeScope.XmlSchemaCollection):
						foreach (Database db in srv.Databases)
						{
							if (db.Selected)
							{
								foreach (XmlSchemaCollection dbTmp in db.XmlSchemaCollections)
								{
									srv.Databases.ActiveDatabase = db;

									RunRuleVsObject(aRule, dbTmp);
								}
							} // if
						} // foreach
						break;
				}
			} // foreach
			// SQL script statements run with the first selected database active.
			srv.Databases.ActiveDatabase = srv.Databases.Selected[0];
			RunRulesOnSqlScripts(srv, theRules);
			// The active database is cleared after the run, as after counting.
			srv.Databases.ActiveDatabase = null;
		}
		#region SQLScripts
		/// <summary>
		/// Counts the statements in one SQL script that match each rule's object type, stores each
		/// rule's share in ObjectsCount, and returns -1 when stopped before a rule.
		/// </summary>
		public int GetResultItemsCountOnSqlScript(SQLScript scrpt, List<EnforceRulePrincipal> theRules)
		{
			int result = 0;
			for (int i = 0; i < theRules.Count; i++)
			{
				int prevResult = result;
				EnforceRulePrincipal aRule = theRules[i];
				if (State == EngineState.Idle)
				{
					result = -1;
					break;
				} // if

				if (IsServerVersionSupported(aRule))
				{
					// The count is the size of the script's collection for the rule's object type.
					result += scrpt.CollectionBySqlObjType(aRule.ObjectType.ObjectTypeValue).Count;

					SignalResultCountChanged(result, aRule);
					aRule.ObjectsCount = result - prevResult;
				} // if
			} // for (int i = 0; i < theRules.Count; i++)
			return result;
		}
		/// <summary>
		/// Each rule runs against every matching statement of every loaded script, rule by rule.
		/// </summary>
		private void RunRulesOnSqlScripts(Server srv, ICollection<EnforceRulePrincipal> theRules)
		{
			foreach (EnforceRulePrincipal aRule in theRules)
			{
				foreach (SQLScript tmp in srv.SqlScripts)
				{
					tmp.CollectionBySqlObjType(aRule.ObjectType.ObjectTypeValue).ForEach(
						delegate (Statement s)
						{
							RunRuleVsObject(aRule, s);
						}
						);
				}
			} // foreach
		}
		#endregion
		#endregion
		#region CRUD
		/// <summary>
		/// Unlinks the category from its rules, then removes it from the collection and from the
		/// rulebase DataSet. A missing DataSet row is tolerated. The project is marked dirty and
		/// listeners are notified.
		/// </summary>
		public void Delete(Category category)
		{
			// Rules survive with a null Category. They are not deleted along with it.
			foreach (EnforceRulePrincipal rule in category.Rules)
			{
				rule.Category = null;
			} // foreach
			Categories.Remove(category);
			DsRulebase.CategoryRow row = Rulebase.Category.FindBycategory_id(category.ID);
			if (row != null)
			{
				row.Delete();
			}
			this.Project.IsDirty = true;
			if (OnCategoryChanged != null)
			{
				OnCategoryChanged(this, null);
			} // if
		}
		/// <summary>
		/// Same sequence for severities: rules keep a null SeverityValue, the row is deleted if
		/// found, and OnSeverityChanged fires.
		/// </summary>
		public void Delete(SeverityModel severity)
		{
			foreach (EnforceRulePrincipal rule in severity.Rules)
			{
				rule.SeverityValue = null;
			} // foreach
			Severities.Remove(severity);
			DsRulebase.SeverityRow row = Rulebase.Severity.FindByseverity_id(severity.ID);
			if (row != null)
			{
				row.Delete();
			}
			this.Project.IsDirty = true;
			if (OnSeverityChanged != null)
			{
				OnSeverityChanged(this, null);
			} // if
		}
		/// <summary>
		/// Removes the rule from the collection and the DataSet, then refreshes the rule lists of
		/// its object type, severity and category, and the active list, so no view still holds it.
		/// </summary>
		public void Delete(EnforceRulePrincipal aRule)
		{
			Rules.Remove(aRule);
			DsRulebase.RuleRow row = Rulebase.Rule.FindByrule_id(aRule.ID);
			if (row != null)
			{
				row.Delete();
			} // if

			if (aRule.ObjectType != null)
			{
				aRule.ObjectType.UpdateRules();
			} // if

			if (aRule.SeverityValue != null)
			{
				aRule.SeverityValue.UpdateRules();
			} // if

			if (aRule.Category != null)
			{
				aRule.Category.UpdateRules();
			} // if
			Rules.UpdateActiveRules();
			SignalRuleChanged(aRule);
		}
		/// <summary>
		/// Raises OnEnforceRule flagged as a change. Unlike the CurrentRule setter, this fires
		/// regardless of State.
		/// </summary>
		public void SignalRuleChanged(EnforceRulePrincipal aRule)
		{
			if (OnEnforceRule != null)
			{
				OnEnforceRule(this, new EnforceRuleEventArgs(aRule, true));
			}
		}
		/// <summary>
		/// Creates a severity when severity is null or still has ID -1, and renames and edits it
		/// otherwise. Names must be non-empty and unique among severities. The item is saved to the
		/// rulebase before the collection is touched for new items.
		/// </summary>
		public SeverityModel Update(SeverityModel severity, string newName, int newImageIndex,
			string newDesc, uint newImpact)
		{
			// A null newName throws before any check, because Length is read.
			if (newName.Length == 0)
			{
				throw new ArgumentException("Severity name cannot be empty.");
			}
			if (severity == null)
			{
				severity = Severities.NewItem;
			} // if
			// A null argument is replaced by NewItem above, and that item is assumed to carry ID
			// -1 so it is treated as new.
			bool isNew = severity.ID == -1;
			if ((isNew) && (Severities.Contains(newName)))
			{
				throw new EnforceException("Severity name already exists.", RunResultScope.Model);
			}
			// Renaming an existing severity to its own name passes, because the name maps back to
			// the same object.
			if ((!isNew) && (Severities.Contains(newName)))
			{
				if (!ReferenceEquals(Severities[newName], severity))
				{
					throw new EnforceException("Severity name already exists.", RunResultScope.Model);
				} // if
			} // if
			try
			{
				if (!isNew)
				{
					// The collection key is changed before Name, so it is re-keyed under the new
					// name while the old one can still be found.
					Severities.ChangeItemKey(severity, newName);
				} // if
				severity.Name = newName;
				severity.ImageIndex = newImageIndex;
				severity.Description = newDesc;
				severity.Impact = newImpact;
				severity.Save(this.Project.Rulebase);
				if (isNew)
				{
					Severities.Add(severity);
				} // if
			} // try
			catch (ArgumentException aex)
			{
                // Collection or DataSet argument errors are logged and rethrown as a model-level
                // EnforceException.
                Common.Logging.Logger.Exception(aex);
				throw new EnforceException(aex.Message, RunResultScope.Model);
			} // catch
			this.Project.IsDirty = true;
			if (OnSeverityChanged != null)
			{
				OnSeverityChanged(this, null);
			} // if
			return severity;
		}
		/// <summary>
		/// Category version of the severity update: same empty-name, duplicate-name, re-key, save
		/// and notify steps, without image or impact.
		/// </summary>
		public Category Update(Category category, string newName, string newDesc)
		{
			if (newName.Length == 0)
			{
				throw new EnforceException("Category name cannot be empty.", RunResultScope.Model);
			}

			if (category == null)
			{
				category = Categories.NewItem;
			} // if
			bool isNew = category.ID == -1;

			if ((isNew) && (Categories.Contains(newName)))
			{
				throw new EnforceException("Category name already exists.", RunResultScope.Model); ;
			}
			if ((!isNew) && (Categories.Contains(newName)))
			{
				if (!ReferenceEquals(Categories[newName], category))
				{
					throw new EnforceException("Category name already exists.", RunResultScope.Model); ;
				} // if
			} // if

			try
			{
				if (!isNew)
				{
					Categories.ChangeItemKey(category, newName);
				} // if
				category.Name = newName;
				category.Description = newDesc;
				category.Save(this.Project.Rulebase);
				if (isNew)
				{
					Categories.Add(category);
				} // if
			} // try
			catch (ArgumentException aex)
			{
                Common.Logging.Logger.Exception(aex);
				throw new EnforceException(aex.Message, RunResultScope.Model);
			} // catch
			this.Project.IsDirty = true;
			if (OnCategoryChanged != null)
			{
				OnCategoryChanged(this, null);
			} // if
			return category;
		}
		/// <summary>
		/// Toggles activity and saves the rule without the extra save work that the two-argument
		/// Save may do. batchMode suppresses the change signal, so callers toggling many rules can
		/// signal once themselves.
		/// </summary>
		public void Update(EnforceRulePrincipal aRule, bool newIsActive, bool batchMode)
		{
			bool oldIsActive = aRule.IsActive;
			aRule.IsActive = newIsActive;
			this.Project.IsDirty = true;
			aRule.Save(this.Project.Rulebase, false);
			aRule.ObjectType.UpdateRules();
			if (!batchMode)
			{
				SignalRuleChanged(aRule);
			} // if

		}
		/// <summary>
		/// Validates and applies every editable field of a rule, saves it to the rulebase, adds it
		/// to Rules when new, and refreshes the active list. Validation failures throw before any
		/// field changes.
		/// </summary>
		public void Update(EnforceRulePrincipal aRule, string newName,
			SqlObjectType newObjectType, Category newCategory, SeverityModel newSeverity,
			uint newImpact, bool newIsActive, string newDesc, string newAdvice, string newCondition, ConditionLanguage newLanguage,
			bool v7, bool v2000, bool v2005, bool v2008, bool v2008R2, bool v2012, bool v2014, 
            bool v2016, bool v2017, bool v2019, string newArguments, List<SqlObjectTypeScope> newMultis = null)
		{
			// The name is trimmed before both checks, so trailing blanks neither count toward the
			// 64-character limit nor make an otherwise empty name valid.
			newName = newName.Trim();
			if (newName.Length > 64)
			{
				throw new EnforceException("Rule name must be less then " + 64.ToString() +
					" characters long.", RunResultScope.Model);
			}
			if (newName.Length == 0)
			{
				throw new EnforceException("Rule name must be known.", RunResultScope.Model);
			}
			// The duplicate-name check applies only to new rules, so renaming an existing rule is
			// not checked against other names here.
			bool isNew = !Rules.Contains(aRule);
			if ((isNew) && (Rules.Contains(newName)))
			{
				throw new EnforceException("Rule with the same name already exists.", RunResultScope.Model);
			}
			if (newObjectType == null)
			{
				throw new EnforceException("Object type cannot be empty.", RunResultScope.Model);
			} // if
			if (newCategory == null)
			{
				throw new EnforceException("Category cannot be empty.", RunResultScope.Model);
			} // if
			if (newSeverity == null)
			{
				throw new EnforceException("Severity cannot be empty.", RunResultScope.Model);
			} // if
			try
			{
				aRule.Name = newName;
				aRule.ObjectType = newObjectType;
				// A null newMultis keeps the rule's current MultiObjects list.
				if (newMultis != null) {
					aRule.MultiObjects = newMultis;
				}
				aRule.Category = newCategory;
				aRule.SeverityValue = newSeverity;
				aRule.Impact = newImpact;
				aRule.IsActive = newIsActive;
				aRule.Description = newDesc;
				aRule.Advice = newAdvice;
				// The condition is cleared before the language changes and then set again in the
				// new language.
				aRule.SetCondition(String.Empty, false);
				aRule.Language = newLanguage;
				aRule.SetCondition(newCondition, false);
				aRule.MSSQL7 = v7;
				aRule.MSSQL2000 = v2000;
				aRule.MSSQL2005 = v2005;
				aRule.MSSQL2008 = v2008;
				aRule.MSSQL2008R2 = v2008R2;
				aRule.MSSQL2012 = v2012;
				aRule.MSSQL2014 = v2014;
				aRule.MSSQL2016 = v2016;
				aRule.MSSQL2017 = v2017;
				aRule.MSSQL2019 = v2019;
				aRule.Arguments = newArguments;
				// Saved before being added to Rules, so a save failure leaves a new rule out of
				// the collection.
				aRule.Save(this.Project.Rulebase);
				if (isNew)
				{
					Rules.Add(aRule);
				} // if
				Rules.UpdateActiveRules();
			} // try
			catch (ArgumentException aex)
			{
                Common.Logging.Logger.Exception(aex);
				throw new EnforceException(aex.Message, RunResultScope.Model);
			} // catch
			this.Project.IsDirty = true;
			// The field is set directly to avoid the setter's idle-only event and its reset of the
			// exception rule. The explicit event below fires unconditionally.
			currentRule = aRule;
			if (OnEnforceRule != null)
			{
				OnEnforceRule(this, new EnforceRuleEventArgs(aRule, true));
			} // if
		}
		public void SignalEditCondition(EnforceRuleEventArgs args)
		{
			if (OnEnforceRuleConditionEdit != null)
			{
				OnEnforceRuleConditionEdit(this, args);
			} // if
		}
		#endregion

		#region Connection setup etc.

		/// <summary>
		/// Only flips State. Running loops notice at their next check, and RunRuleVsObject returns
		/// without evaluating from then on.
		/// </summary>
		public void Stop()
		{
			State = EngineState.Idle;
		}
        #endregion

        #region Private methods

        private void PostConnectToServer(string selectedDatabase)
        {
            try
            {
                // The server is rebuilt from the stored connection string, and the run host is
                // cleared so nothing compiled against the old connection is reused.
                server = Server.GetServer(this.connectionString);
                Server newServer = server;
                scriptHost = null;

                // With no requested database, the Selected flags are rewritten by name across
                // every database, so exactly the databases the new server reports as selected stay
                // selected.
                if (string.IsNullOrEmpty(selectedDatabase))
                {
                    StringCollection selectedDatabases = new StringCollection();
                    foreach (Database db in newServer.Databases.Selected)
                    {
                        selectedDatabases.Add(db.Name);
                    }
                    foreach (Database db in newServer.Databases)
                    {
                        db.Selected = selectedDatabases.Contains(db.Name);
                    }
                }
                
                // A requested database that exists is added to the selection. Whether a system
                // database may be chosen depends on Application.
                if (!string.IsNullOrEmpty(selectedDatabase) && newServer.Databases.Contains(selectedDatabase))
                {
                    Database db = newServer.Databases[selectedDatabase];
                    // SelsaRenManage selects the requested database even if it is a system
                    // database. SelsaRenEnforce never selects a system database this way.
                    if (Application == EngineApplication.SelsaRenManage)
                    {
                        db.Selected = true;
                    }
                    else
                    {
                        db.Selected = !db.IsSystemObject;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged, the connection string and server are cleared so
                // ConnectionString reads empty, and the exception is rethrown. The finally block
                // still raises OnServerChanged with null.
                Common.Logging.Logger.Exception(ex);
                connectionString = String.Empty;
                server = null;

                throw;
            }
            finally
            {
                OnServerChanged?.Invoke(this, new ServerEventArgs(server));
            }
        }

		private void PreConnectToServer()
		{
			// reset for combo output
			server = null;
		}
		/// <summary>
		/// Reports which object is about to be evaluated. RunRuleVsObject calls it for every
		/// object.
		/// </summary>
		private void SignalSqlObjectChanged(IRuledObjectBase aContext)
		{
			if (OnCurrentContext != null)
			{
				OnCurrentContext(this, new SqlDbObjectEventArgs(aContext));
			}
		}
        #endregion
		public enum RunStageScope
		{
			ScanBegin,
			ScanEnd,
			Begin,
			End
		}

		/// <summary>
		/// Idle both before and after a run. Setting it is also how a run or count is stopped.
		/// </summary>
		public enum EngineState
		{
			Idle, Running, Paused
		}

		/// <summary>
		/// Docs behaves like the second value in SafeDataManipulation, with an empty prefix, and
		/// like the first in PostConnectToServer, where system databases are not selected.
		/// </summary>
		public enum EngineApplication
		{
			SelsaRenEnforce,
			SelsaRenManage,
			Docs
		}

		#region Fields
		private static Controller instance;
		private EnforceRulePrincipal currentExceptionRule;
		private ResultsetItem currentResultsetItem;
		private EnforceRulePrincipal currentRule;
		/// <summary>
		/// Per-run tallies, reset by RunRules and raised on each fail or error.
		/// </summary>
		private uint curRunErrorCount;
		private uint curRunImpactScore;
		private uint curRunViolationsCount;
		private Logger logger;
		private Options options;
		private EnforceProject project;
		private ScriptHost scriptHost;
		private ScriptHost scriptHostCSharp;
		private ScriptHost scriptHostVB;
		private Server server;
		private EngineState state;
		/// <summary>
		/// Shared state for the evaluation in progress. RunRuleVsObject sets these and OnPass and
		/// OnViolate read them, so only one evaluation can be under way at a time.
		/// </summary>
		private Database m_curItemDatabase;
		private StringCollection m_curLogEntries;
		private IRuledObjectBase m_curObject;
		private EnforceRulePrincipal m_curRule;
		private ulong m_curStart;
		/// <summary>
		/// Items the script reported through the handlers for the current object. Its size decides
		/// whether RunRuleVsObject records a result of its own.
		/// </summary>
		private List<ResultsetItem> m_localResultSet = new List<ResultsetItem>();
		/// <summary>
		/// Keyed by Resultset.ID, which AddNewResultset uses as the key. CurrentResultsetID selects
		/// one entry.
		/// </summary>
		private readonly Dictionary<int, Resultset> resultsets = new Dictionary<int, Resultset>();
		/// <summary>
		/// Frame lines for the log: the double line around each run's header and footer, the single
		/// line after each logged item.
		/// </summary>
		private const string LOG_DOUBLE_LINE = "===================================================================================";
		private const string LOG_SINGLE_LINE = "-----------------------------------------------------------------------------------";
		private string connectionString = String.Empty;
		/// <summary>
		/// -1 means no current resultset, so CurrentResultset returns null until AddNewResultset
		/// runs.
		/// </summary>
		public int CurrentResultsetID = -1;
		private string loggerFile=string.Empty;
		private string logFilename=String.Empty;
		/// <summary>
		/// The C# and VB forms differ only in their terminator: a semicolon in C#, a line break in
		/// VB. SafeDataManipulation prepends either one verbatim to rule conditions.
		/// </summary>
		private const string SafeDataManipulationC = "ConnectionExtensions.Execute(Enforce.Server.Connection,\"SET FMTONLY ON\");";
		private const string SafeDataManipulationVB = "ConnectionExtensions.Execute(Enforce.Server.Connection,\"SET FMTONLY ON\")" + "\n";
		#endregion

		#region Tags for HTML template
		/// <summary>
		/// Each placeholder in the templates is a begin constant followed by this end, for example
		/// "[[DB_NAME" plus "]]" gives "[[DB_NAME]]".
		/// </summary>
		private const string HTMLREPORT_TAG_END = "]]";
		private const string HTMLREPORT_TAG_BEG_AUTHOR_COMPANY = "[[AUTHOR_COMPANY";
		private const string HTMLREPORT_TAG_BEG_AUTHOR_LEGAL = "[[AUTHOR_LEGAL";
		private const string HTMLREPORT_TAG_BEG_AUTHOR_NAME = "[[AUTHOR_NAME";
		private const string HTMLREPORT_TAG_BEG_CURRENT_DATE = "[[CURRENT_DATE";
		private const string HTMLREPORT_TAG_BEG_DATABASE_BLOCK_ITERATION = "[[DATABASE_BLOCK_ITERATION";
		private const string HTMLREPORT_TAG_BEG_DATABASE_INFO_ITERATION = "[[DATABASE_INFO_ITERATION";
		private const string HTMLREPORT_TAG_BEG_DATABASE_SUMMARY_ITERATION = "[[DATABASE_SUMMARY_ITERATION";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_CATEGORY = "[[DB_DETAILS_CATEGORY";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_ID = "[[DB_DETAILS_ID";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_IMPACT = "[[DB_DETAILS_IMPACT";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_ITERATION = "[[DB_DETAILS_ITERATION";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_OBJECTNAME = "[[DB_DETAILS_OBJECTNAME";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_OBJECTTYPE = "[[DB_DETAILS_OBJECTTYPE";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_PARENTOBJECTTYPE = "[[DB_DETAILS_PARENTOBJECTTYPE";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_PARENTOBJECTNAME = "[[DB_DETAILS_PARENTOBJECTNAME";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_RULENAME = "[[DB_DETAILS_RULENAME";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_SCHEMA = "[[DB_DETAILS_SCHEMA";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_SEVERITY = "[[DB_DETAILS_SEVERITY";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_STATUS = "[[DB_DETAILS_STATUS";
		private const string HTMLREPORT_TAG_BEG_DB_DETAILS_TOTAL = "[[DB_DETAILS_TOTAL";
		private const string HTMLREPORT_TAG_BEG_DB_ERRORS_ENCOUNTERED = "[[DB_ERRORS_ENCOUNTERED";
		private const string HTMLREPORT_TAG_BEG_DB_IMPACT_SCORE = "[[DB_IMPACT_SCORE";
		private const string HTMLREPORT_TAG_BEG_DB_NAME = "[[DB_NAME";
		private const string HTMLREPORT_TAG_BEG_ITEM = "[[ITEM";
		private const string HTMLREPORT_TAG_BEG_DB_OBJECTS_REVIEWED = "[[DB_OBJECTS_REVIEWED";
		private const string HTMLREPORT_TAG_BEG_DB_RULES_PROCESSED = "[[DB_RULES_PROCESSED";
		private const string HTMLREPORT_TAG_BEG_DB_TOTAL_VIOLATIONS = "[[DB_TOTAL_VIOLATIONS";
		private const string HTMLREPORT_TAG_BEG_DB_TOTAL_VIOLATIONS_BY_CATEGORY_TOTALSROW = "[[DB_TOTAL_VIOLATIONS_BY_CATEGORY_TOTALSROW";
		private const string HTMLREPORT_TAG_BEG_DB_TOTAL_VIOLATIONS_BY_OBJECTTYPE_TOTALSROW = "[[DB_TOTAL_VIOLATIONS_BY_OBJECTTYPE_TOTALSROW";
		private const string HTMLREPORT_TAG_BEG_DB_VERDICT = "[[DB_VERDICT";
		private const string HTMLREPORT_TAG_BEG_DB_IMPACT = "[[DB_IMPACT";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONS = "[[DB_VIOLATIONS";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_IMPACT_TOTAL = "[[DB_VIOLATIONSSEVERITY_IMPACT_TOTAL";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_TOTALS_TOTAL = "[[DB_VIOLATIONSSEVERITY_TOTALS_TOTAL";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_TOTALS = "[[DB_VIOLATIONSSEVERITY_TOTALS";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONS_BY_CATEGORY_ITERATION = "[[DB_VIOLATIONS_BY_CATEGORY_ITERATION";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONS_BY_OBJECTTYPE_ITERATION = "[[DB_VIOLATIONS_BY_OBJECTTYPE_ITERATION";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONS_BY_SEVERITY_ITERATION = "[[DB_VIOLATIONS_BY_SEVERITY_ITERATION";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_VIOLATIONNAME = "[[DB_VIOLATIONSSEVERITY_VIOLATIONNAME";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_VIOLATIONSNUMBER = "[[DB_VIOLATIONSSEVERITY_VIOLATIONSNUMBER";
		private const string HTMLREPORT_TAG_BEG_DB_VIOLATIONSSEVERITY_VIOLATIONSNUMBER_TOTAL = "[[DB_VIOLATIONSSEVERITY_VIOLATIONSNUMBER_TOTAL";
		private const string HTMLREPORT_TAG_BEG_EXPAND_DB_PANELS_METHODCALLS = "[[EXPAND_DB_PANELS_METHODCALLS";
		private const string HTMLREPORT_TAG_BEG_RULEBASE_NAME = "[[RULEBASE_NAME";
		private const string HTMLREPORT_TAG_BEG_RULEBASE_PATH = "[[RULEBASE_PATH";
		private const string HTMLREPORT_TAG_BEG_RULEBASE_VERSION = "[[RULEBASE_VERSION";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_CATEGORY = "[[SERVER_DETAILS_CATEGORY";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_ID = "[[SERVER_DETAILS_ID";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_IMPACT = "[[SERVER_DETAILS_IMPACT";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_ITERATION = "[[SERVER_DETAILS_ITERATION";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_OBJECTNAME = "[[SERVER_DETAILS_OBJECTNAME";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_OBJECTTYPE = "[[SERVER_DETAILS_OBJECTTYPE";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_RULENAME = "[[SERVER_DETAILS_RULENAME";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_SEVERITY = "[[SERVER_DETAILS_SEVERITY";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_STATUS = "[[SERVER_DETAILS_STATUS";
		private const string HTMLREPORT_TAG_BEG_SERVER_DETAILS_TOTAL = "[[SERVER_DETAILS_TOTAL";
		private const string HTMLREPORT_TAG_BEG_SERVER_ERRORS_ENCOUNTERED = "[[SERVER_ERRORS_ENCOUNTERED";
		private const string HTMLREPORT_TAG_BEG_SERVER_IMPACT_SCORE = "[[SERVER_IMPACT_SCORE";
		private const string HTMLREPORT_TAG_BEG_SERVER_NAME = "[[SERVER_NAME";
		private const string HTMLREPORT_TAG_BEG_SERVER_OBJECTS_REVIEWED = "[[SERVER_OBJECTS_REVIEWED";
		private const string HTMLREPORT_TAG_BEG_SERVER_RULES_PROCESSED = "[[SERVER_RULES_PROCESSED";
		private const string HTMLREPORT_TAG_BEG_SERVER_TOTAL_VIOLATIONS = "[[SERVER_TOTAL_VIOLATIONS";
		private const string HTMLREPORT_TAG_BEG_SERVER_TOTAL_VIOLATIONS_BY_CATEGORY_TOTALSROW = "[[SERVER_TOTAL_VIOLATIONS_BY_CATEGORY_TOTALSROW";
		private const string HTMLREPORT_TAG_BEG_SERVER_VIOLATIONS_BY_CATEGORY_ITERATION = "[[SERVER_VIOLATIONS_BY_CATEGORY_ITERATION";
		private const string HTMLREPORT_TAG_BEG_SERVER_VIOLATIONS_BY_SEVERITY_ITERATION = "[[SERVER_VIOLATIONS_BY_SEVERITY_ITERATION";
		private const string HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_IMPACT_TOTAL = "[[SERVER_VIOLATIONSSEVERITY_IMPACT_TOTAL";
		private const string HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_TOTALS_TOTAL = "[[SERVER_VIOLATIONSSEVERITY_TOTALS_TOTAL";
		private const string HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_VIOLATIONNAME = "[[SERVER_VIOLATIONSSEVERITY_VIOLATIONNAME";
		private const string HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_VIOLATIONSNUMBER = "[[SERVER_VIOLATIONSSEVERITY_VIOLATIONSNUMBER";
		private const string HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_VIOLATIONSNUMBER_TOTAL = "[[SERVER_VIOLATIONSSEVERITY_VIOLATIONSNUMBER_TOTAL";
		// signifies a count of violations for this severity or TOTAL
		private const string HTMLREPORT_TAG_BEG_SERVER_VIOLATIONSSEVERITY_TOTALS = "[[SERVER_VIOLATIONSSEVERITY_TOTALS";
		private const string HTMLREPORT_TAG_BEG_SEVERITIES_ITERATION = "[[SEVERITIES_ITERATION";
		private const string HTMLREPORT_TAG_BEG_SEVERITY_NAME = "[[SEVERITY_NAME";
		private const string HTMLREPORT_TAG_BEG_SESSION_DURATION = "[[SESSION_DURATION";
		private const string HTMLREPORT_TAG_BEG_SESSION_ERRORS = "[[SESSION_ERRORS";
		private const string HTMLREPORT_TAG_BEG_SESSION_IMPACTSCORE = "[[SESSION_IMPACTSCORE";
		private const string HTMLREPORT_TAG_BEG_SESSION_OBJECTS_REVIEWED = "[[SESSION_OBJECTS_REVIEWED";
		private const string HTMLREPORT_TAG_BEG_SESSION_RULES_PROCESSED = "[[SESSION_RULES_PROCESSED";
		private const string HTMLREPORT_TAG_BEG_SESSION_VIOLATIONS = "[[SESSION_VIOLATIONS";
		private const string HTMLREPORT_TAG_BEG_SQLSCRIPT = "[[SQL-SCRIPT";
		private const string HTMLREPORT_TAG_BEG_REPORT_OPTIONS_FILTER = "[[REPORT_OPTIONS_FILTER";
		private const string HTMLREPORT_TAG_BEG_REPORT_OPTIONS_FILTER_TYPE = "[[REPORT_OPTIONS_FILTER_TYPE";

		/// <summary>
		/// Section names rather than placeholders. CustomTagParser wraps them as "[[[NAME]]]" and
		/// "[[[/NAME]]]" to find the block it keeps or removes.
		/// </summary>
		private const string TAG_DATABASE_SUMMARY = "DATABASE_SUMMARY";
		private const string TAG_SERVER_VIOLATION_STATS_BY_SEVERITY = "SERVER_VIOLATION_STATS_BY_SEVERITY";
		private const string TAG_SERVER_VIOLATION_STATS_BY_CATEGORY = "SERVER_VIOLATION_STATS_BY_CATEGORY";
		private const string TAG_SERVER_DETAILS = "SERVER_DETAILS";
		private const string TAG_DATABASES = "DATABASES";
		private const string TAG_DB_VIOLATION_STATS_BY_SEVERITY = "DB_VIOLATION_STATS_BY_SEVERITY";
		private const string TAG_DB_VIOLATION_STATS_BY_CATEGORY = "DB_VIOLATION_STATS_BY_CATEGORY";
		private const string TAG_DB_STATS_BY_OBJECT_TYPE = "DB_STATS_BY_OBJECT_TYPE";
		private const string TAG_DB_DETAILS = "DB_DETAILS";
		#endregion

		#region HTML CustomTagParsers

		/// <summary>
		/// Handles the template sections delimited by "[[[NAME]]]" and "[[[/NAME]]]". A section is
		/// either removed with its content or unwrapped by stripping only its markers, and both
		/// operations repeat until no pair of that name remains.
		/// </summary>
		private static class CustomTagParser
		{
			/// <summary>
			/// True when a start marker exists and the first end marker comes after the first start
			/// marker. An end marker before any start marker does not count.
			/// </summary>
			public static bool ContainsNode(string input, string nodeName)
			{
				int nodeStart = input.IndexOf("[[[" + nodeName + "]]]", 0);
				int nodeEnd = input.IndexOf("[[[/" + nodeName + "]]]", 0);
				if (nodeStart >= 0 && nodeEnd >= 0 && nodeEnd > nodeStart)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			/// <summary>
			/// Cuts from the first start marker through the end of the first end marker:
			/// "x[[[S]]]y[[[/S]]]z" becomes "xz". It then recurses while another pair of the same
			/// name remains.
			/// </summary>
			public static string RemoveNode(string input, string nodeName)
			{
				if (ContainsNode(input, nodeName))
				{
					StringBuilder inputString = new StringBuilder();
					int tagStart = input.IndexOf("[[[" + nodeName + "]]]", 0);
					int tagEnd = input.IndexOf("[[[/" + nodeName + "]]]", 0);
					inputString.Append(input.Substring(0, tagStart));
					int endTagLength = ("[[[/" + nodeName + "]]]").Length;
					inputString.Append(input.Substring(tagEnd + endTagLength));
					if (CustomTagParser.ContainsNode(inputString.ToString(), nodeName))
					{
						inputString.Replace(inputString.ToString(), CustomTagParser.RemoveNode(inputString.ToString(), nodeName));
					}
					return inputString.ToString();
				}
				else
				{
					return input;
				}				
			}
			/// <summary>
			/// Keeps the content between the first pair and drops the markers: "x[[[S]]]y[[[/S]]]z"
			/// becomes "xyz". It recurses for further pairs.
			/// </summary>
			public static string RemoveNodeStartEndTags(string input, string nodeName)
			{
				if (ContainsNode(input, nodeName))
				{
					int tagStart = input.IndexOf("[[[" + nodeName + "]]]", 0);
					int tagEnd = input.IndexOf("[[[/" + nodeName + "]]]", 0);
					StringBuilder inputString = new StringBuilder();
					inputString.Append(input.Substring(0, tagStart));
					int startTagLength = ("[[[" + nodeName + "]]]").Length;
					int endTagLength = ("[[[/" + nodeName + "]]]").Length;
					// The end marker is one character longer than the start marker, so this equals
					// tagEnd minus tagStart minus the start length. For "[[[X]]]ab[[[/X]]]" the
					// values are 9 + 1 - 0 - 8 = 2, which selects "ab".
					int innerLength = tagEnd + 1 - tagStart - endTagLength;
					inputString.Append(input.Substring(tagStart + startTagLength, innerLength));
					inputString.Append(input.Substring(tagEnd + endTagLength));
					if (CustomTagParser.ContainsNode(inputString.ToString(), nodeName))
					{
						inputString.Replace(inputString.ToString(), CustomTagParser.RemoveNodeStartEndTags(inputString.ToString(), nodeName));
					}
					return inputString.ToString();
				}
				else
				{
					return input;
				}
			}
		}
		#endregion

		#region HTML Common

		/// <summary>
		/// Common base so the server and database detail rows share one list type. Each renderer
		/// casts back to its own subclass.
		/// </summary>
		private abstract class DatabaseObjectDetailsRow
		{
		}

		/// <summary>
		/// One database detail row: values are copied from a ResultsetItem in AddDatabaseDetailsRow
		/// and HTML-encoded or truncated when rendered.
		/// </summary>
		private class DatabaseDetailsRow : DatabaseObjectDetailsRow
		{
			public string Category;
			public int ID;
			public uint Impact;
			public string ObjectName;
			public string ObjectType;
			public string ParentName;
			public string ParentType;
			public string RuleName;
			public string Schema;
			public string Severity;
			public string Status;
		}

		/// <summary>
		/// Server detail row: no parent or schema columns, and Impact is a double here.
		/// </summary>
		private class ServerDetailsRow : DatabaseObjectDetailsRow
		{
			public string Category;
			public int ID;
			public double Impact;
			public string ObjectName;
			public string ObjectType;
			public string RuleName;
			public string Severity;
			public string Status;
		}
		/// <summary>
		/// A class rather than a struct, so the stored pairs can be updated in place through a
		/// dictionary lookup, as the populate methods do.
		/// </summary>
		private class ViolationCountImpactPair
		{
			public uint Impact;
			public int ViolationCount;

			public ViolationCountImpactPair(int violationCount, uint impact)
			{
				this.ViolationCount = violationCount;
				this.Impact = impact;
			}
		}
		private class ViolationStatisticsByCategory
		{
			public Category Category = new Category();
			public Dictionary<SeverityModel, ViolationCountImpactPair> ViolationStats = new Dictionary<SeverityModel, ViolationCountImpactPair>();

			/// <summary>
			/// Debug text listing each severity as "count/impact", for example "Violations/Impact
			/// for category 'Naming':High 2/10,".
			/// </summary>
			public override string ToString()
			{
				string result = "Violations/Impact for category '" + Category.Name + "':";
				foreach (KeyValuePair<SeverityModel, ViolationCountImpactPair> VIP in ViolationStats)
				{
					result = result + VIP.Key.Name + " " + VIP.Value.ViolationCount.ToString() + "/" + VIP.Value.Impact.ToString() + ",";
				}
				return result;
			}
		}
		/// <summary>
		/// Violation counts per severity for one object type. ToString reports their sum.
		/// </summary>
		private class ViolationStatisticsByObjectType
		{
			public SqlObjectType ObjectType;
			public Dictionary<SeverityModel, int> ViolationStats = new Dictionary<SeverityModel, int>();

			public override string ToString()
			{
				int total = 0;
				foreach (KeyValuePair<SeverityModel, int> VIP in ViolationStats)
				{
					total = total + VIP.Value;
				}
				return "Violations for object type '" + ObjectType.Name + "':" + total.ToString();
			}
		}
		/// <summary>
		/// Shared statistics for a server or a database. Compute seeds every structure with zeros
		/// for all project severities, categories and object types, tallies failures from the full
		/// item list and detail rows from the filtered list, then drops rows that stayed empty.
		/// </summary>
		private abstract class DatabaseObjectStatisticsBase
		{
			protected IList<ResultsetItem> allItems;
			public List<DatabaseObjectDetailsRow> DetailRowList = new List<DatabaseObjectDetailsRow>();
			/// <summary>
			/// Sum of the impacts of the filtered items added as detail rows, shown under the
			/// details table.
			/// </summary>
			public long DetailsTotalImpact;
			protected IList<ResultsetItem> filteredItems;
			/// <summary>
			/// Filled in BuildViolationsBySeverityStructure with the sum of every severity's Impact
			/// value, independent of how many violations occurred.
			/// </summary>
			public long ImpactTotal;
			protected string name;
			public Dictionary<SqlObjectType, uint> TotalImpactByObjectType = new Dictionary<SqlObjectType, uint>();
			public Dictionary<SqlObjectType, int> TotalViolationsByObjectType = new Dictionary<SqlObjectType, int>();
			public Dictionary<SeverityModel, ViolationCountImpactPair> TotalViolsByCat = new Dictionary<SeverityModel, ViolationCountImpactPair>();
			public Dictionary<SeverityModel, int> ViolationsBySeverity = new Dictionary<SeverityModel, int>();
			public List<ViolationStatisticsByCategory> ViolationStatsByCategoryList = new List<ViolationStatisticsByCategory>();
			public List<ViolationStatisticsByObjectType> ViolationStatsByObjectTypeList = new List<ViolationStatisticsByObjectType>();
			public int ViolationsNumberTotal;
			/// <summary>
			/// Sum of the rule impacts of all failing items in scope.
			/// </summary>
			public long ViolationsSeverityTotalsTotal;

			/// <summary>
			/// filteredItems drive the detail rows and allItems the statistics. name is the
			/// database name to match, or the server name, which ServerStatistics does not compare.
			/// </summary>
			protected DatabaseObjectStatisticsBase(IList<ResultsetItem> filteredItems, IList<ResultsetItem> allItems,
				string name)
			{
				this.filteredItems = filteredItems;
				this.allItems = allItems;
				this.name = name;
			}

			public abstract void Compute();

			/// <summary>
			/// Every dictionary gets a zero entry for each project severity, category and object
			/// type before anything is counted, so the populate methods can index without checking
			/// and every row has one cell per severity.
			/// </summary>
			protected void BuildDataStructures()
			{
				BuildViolationsBySeverityStructure();
				BuildViolationStatisticsByCategoryStructure();
				BuildTotalViolsByCatStructure();

				BuildViolationStatisticsByObjectTypeStructure();
				BuildTotalViolationsByObjectTypeStructure();
				BuildTotalImpactByObjectTypeStructure();
			}

			/// <summary>
			/// Drops severities with no violations, and category or object-type rows whose every
			/// severity count is zero. The list loops walk from the end so RemoveAt does not shift
			/// rows not yet checked.
			/// </summary>
			protected void RemoveBlankRows()
			{
				// *** Severities ***
				List<SeverityModel> toDelete = new List<SeverityModel>();
				foreach (SeverityModel curr in ViolationsBySeverity.Keys)
				{
					if (ViolationsBySeverity[curr] == 0)
					{
						toDelete.Add(curr);
					} // if
				} // foreach
				foreach (SeverityModel curr in toDelete)
				{
					ViolationsBySeverity.Remove(curr);
				} // foreach

				// *** Categories ***
				for (int i = ViolationStatsByCategoryList.Count; i > 0; i--)
				{
					bool blankRow = true;
					foreach (KeyValuePair<SeverityModel, ViolationCountImpactPair> VIP in ViolationStatsByCategoryList[i - 1].ViolationStats)
					{
						if (VIP.Value.ViolationCount > 0)
						{
							blankRow = false;
							break;
						}
					}
					if (blankRow)
					{
						ViolationStatsByCategoryList.RemoveAt(i - 1);                
					}
				} // for

				// *** Object types ***
				for (int i = ViolationStatsByObjectTypeList.Count; i > 0; i--)
				{
					bool blankRow = true;
					foreach (KeyValuePair<SeverityModel, int> KVP in ViolationStatsByObjectTypeList[i - 1].ViolationStats)
					{
						if (KVP.Value > 0)
						{
							blankRow = false;
							break;
						}
					}
					if (blankRow)
					{
						ViolationStatsByObjectTypeList.RemoveAt(i - 1);
					}
				} // for
			} // function

			private void BuildTotalImpactByObjectTypeStructure()
			{
				foreach (SqlObjectType som in Controller.Instance.ObjectTypes)
				{
					TotalImpactByObjectType.Add(som, 0);
				} // foreach

			}

			private void BuildTotalViolationsByObjectTypeStructure()
			{
				var sots = Controller.Instance.ObjectTypes;
				var s = Controller.Instance.Severities;
				foreach (SqlObjectType som in sots)
				{
					TotalViolationsByObjectType.Add(som, 0);
				} // foreach
			}

			private void BuildTotalViolsByCatStructure()
			{
				foreach (SeverityModel sev in Controller.Instance.Severities)
				{
					TotalViolsByCat.Add(sev, new ViolationCountImpactPair(0, 0));
				} // foreach
			}

			private void BuildViolationsBySeverityStructure()
			{
				foreach (SeverityModel sev in Controller.Instance.Severities)
				{
					ViolationsBySeverity.Add(sev, 0);
					// Adds each severity's Impact once. With three severities of impact 10, 5 and
					// 1, ImpactTotal becomes 16.
					ImpactTotal += sev.Impact;
				} // foreach
			}

			/// <summary>
			/// One row per project category, each holding a zeroed pair for every severity.
			/// RemoveBlankRows later prunes the rows that stay empty.
			/// </summary>
			private void BuildViolationStatisticsByCategoryStructure()
			{
				var cats = Controller.Instance.Categories;
				var sevs = Controller.Instance.Severities;
				foreach (Category cat in cats)
				{
					var violStat = new ViolationStatisticsByCategory();

					violStat.Category = cat;

					foreach (SeverityModel sev in sevs)
					{
						violStat.ViolationStats.Add(sev, new ViolationCountImpactPair(0, 0));
					}

					ViolationStatsByCategoryList.Add(violStat);
				} // foreach
			}

			/// <summary>
			/// One row per project object type with a zero count for every severity.
			/// </summary>
			private void BuildViolationStatisticsByObjectTypeStructure()
			{
				var sots = Controller.Instance.ObjectTypes;
				var sevs = Controller.Instance.Severities;
				foreach (SqlObjectType sot in sots)
				{
					var violStat = new ViolationStatisticsByObjectType();

					violStat.ObjectType = sot;

					foreach (SeverityModel sev in sevs)
					{
						violStat.ViolationStats.Add(sev, 0);
					}
					ViolationStatsByObjectTypeList.Add(violStat);
				} // foreach
			}
		}
		/// <summary>
		/// Statistics for one database: only items whose rule is not server-related and whose
		/// database carries the given name.
		/// </summary>
		private class DatabaseStatistics : DatabaseObjectStatisticsBase
		{
			public DatabaseStatistics(IList<ResultsetItem> filteredItems, IList<ResultsetItem> allItems,
				string databaseName)
				: base(filteredItems, allItems, databaseName)
			{
			}

			public override void Compute()
			{
				// build data structures
				BuildDataStructures();

				// Items with a null database pass this filter, but each populate method checks the
				// database name again, so they add nothing to the statistics.
				foreach (ResultsetItem item in allItems)
				{
					if (!item.Rule.IsServerRelated())
					{
						if (item.Database != null)
						{
							if (item.Database.Name != name)
								continue;
						}

						PopulateViolationsBySeverityOutputData(item);
						PopulateViolationStatisticsByCategoryOutputData(item);
						PopulateViolationStatisticsByObjectTypeOutputData(item);
					}
				}

				// next traverse thru violations, and generate our 2 arrays
				foreach (ResultsetItem item in filteredItems)
				{
					// The detail pass uses the same filter, so filtered items with no database do
					// become detail rows.
					if (!item.Rule.IsServerRelated())
					{
						if (item.Database != null)
						{
							if (item.Database.Name != name)
								continue;
						}

						AddDatabaseDetailsRow(item);
						DetailsTotalImpact += item.Impact;
					}
				}

				// Pruning runs after both passes so a row is judged on its final counts.
				RemoveBlankRows();
			}

			private void AddDatabaseDetailsRow(ResultsetItem anItem)
			{
				var rowItem = new DatabaseDetailsRow();
				rowItem.ID = anItem.Rule.ID;
                rowItem.Status = anItem.EvalResult.ToString();
                rowItem.Category = anItem.Rule.CategoryName;
                rowItem.Severity = anItem.Rule.Severity.Name;
                rowItem.RuleName = anItem.Rule.Name;
				rowItem.ObjectType = anItem.SqlObject.SqlObjectType.ToString();
				rowItem.ObjectName = anItem.GridDisplayName;
				// SQL script statements are their own parent, and every other object uses the
				// parent EnforceApplicationObject reports for it.
				IRuledObjectBase parent = anItem.SqlObject.SqlObjectType == SqlObjectTypeScope.SqlScript ? anItem.SqlObject : EnforceApplicationObject.GetParentFor(anItem.SqlObject);				
				rowItem.ParentType = parent.SqlObjectType.ToString();
				rowItem.ParentName = EnforceApplicationObject.GetDisplayName(parent, false);
				// The schema comes from the item's Owner. An empty value later renders as a
				// non-breaking space.
				rowItem.Schema = anItem.Owner;
				rowItem.Impact = anItem.Impact;
				DetailRowList.Add(rowItem);
			}

			private void PopulateViolationsBySeverityOutputData(ResultsetItem anItem)
			{
				if (anItem.Database != null)
				{
					if (anItem.Database.Name == name)
					{
						if (anItem.EvalResult == RunResultScope.Fail)
						{							
							ViolationsBySeverity[anItem.Severity] = ViolationsBySeverity[anItem.Severity] + 1;
							this.ViolationsNumberTotal++;
							// Counts the failure under the item's severity and adds the rule's
							// impact, not the item's, to the total.
							this.ViolationsSeverityTotalsTotal += anItem.Rule.Impact;
						} // if
					} // if
				}
			}

			private void PopulateViolationStatisticsByCategoryOutputData(ResultsetItem anItem)
			{
				if (anItem.Database != null)
				{
					if (anItem.Database.Name == name)
					{
						if (anItem.EvalResult == RunResultScope.Fail)
						{
							SeverityModel sev = anItem.Severity;
							foreach (ViolationStatisticsByCategory row in ViolationStatsByCategoryList)
							{
								// Categories are matched by name, and the item's own impact is
								// added to both the row and the per-severity totals row.
								if (row.Category.Name == anItem.Rule.CategoryName)
								{
									int violationCount = row.ViolationStats[sev].ViolationCount + 1;
									uint impact = anItem.Impact;
									row.ViolationStats[sev].ViolationCount = violationCount;
									row.ViolationStats[sev].Impact = row.ViolationStats[sev].Impact + impact;

									this.TotalViolsByCat[sev].ViolationCount++;
									this.TotalViolsByCat[sev].Impact = this.TotalViolsByCat[sev].Impact + impact;
								}
							}
						}
					}
				}
			}

			private void PopulateViolationStatisticsByObjectTypeOutputData(ResultsetItem anItem)
			{
				if (anItem.Database != null)
				{
					if (anItem.Database.Name == name)
					{
						if (anItem.EvalResult == RunResultScope.Fail)
						{
							foreach (ViolationStatisticsByObjectType row in ViolationStatsByObjectTypeList)
							{
								// Object types are matched by name. The totals dictionaries are
								// keyed by the rule's object type instance.
								if (row.ObjectType.Name == anItem.Rule.ObjectType.Name)
								{
									int violationCount = row.ViolationStats[anItem.Severity] + 1;
									row.ViolationStats[anItem.Severity] = violationCount;

									this.TotalViolationsByObjectType[anItem.Rule.ObjectType] = this.TotalViolationsByObjectType[anItem.Rule.ObjectType] + 1;
									this.TotalImpactByObjectType[anItem.Rule.ObjectType] = this.TotalImpactByObjectType[anItem.Rule.ObjectType] + anItem.Impact;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Statistics over server-related items only. No database or name filter is applied.
		/// </summary>
		private class ServerStatistics : DatabaseObjectStatisticsBase
		{
			public ServerStatistics(IList<ResultsetItem> filteredItems, IList<ResultsetItem> allItems, string serverName)
				: base(filteredItems, allItems, serverName)
			{
			}

			/// <summary>
			/// Mirrors DatabaseStatistics.Compute, with IsServerRelated deciding inclusion in both
			/// passes.
			/// </summary>
			public override void Compute()
			{
				// build data structures
				BuildDataStructures();

				foreach (ResultsetItem item in allItems)
				{
					if (item.Rule.IsServerRelated())
					{
						PopulateViolationsBySeverityOutputData(item);
						PopulateViolationStatisticsByCategoryOutputData(item);
						PopulateViolationStatisticsByObjectTypeOutputData(item);
					}
				}

				// next traverse thru violations, and generate our 2 arrays
				foreach (ResultsetItem item in filteredItems)
				{
					if (item.Rule.IsServerRelated())
					{
						AddServerDetailsRow(item);
						DetailsTotalImpact += item.Impact;
					}
				}

				RemoveBlankRows();
			}

			private void AddServerDetailsRow(ResultsetItem anItem)
			{
				var rowItem = new ServerDetailsRow();
				rowItem.ID = anItem.Rule.ID;
                rowItem.Status = anItem.EvalResult.ToString();
                rowItem.Category = anItem.Rule.CategoryName;
                rowItem.Severity = anItem.Rule.Severity.Name;
                rowItem.RuleName = anItem.Rule.Name;
				rowItem.ObjectType = anItem.SqlObject.SqlObjectType.ToString();
				// The object name is the full display name rather than the grid name, and no
				// parent is recorded.
				rowItem.ObjectName = EnforceApplicationObject.GetDisplayName(anItem.SqlObject);
				rowItem.Impact = anItem.Impact;
				DetailRowList.Add(rowItem);
			}

			/// <summary>
			/// Counts every failing server-related item with no name check, adding the rule's
			/// impact to the severity total.
			/// </summary>
			private void PopulateViolationsBySeverityOutputData(ResultsetItem anItem)
			{
				if (anItem.EvalResult == RunResultScope.Fail)
				{
					ViolationsBySeverity[anItem.Severity] = ViolationsBySeverity[anItem.Severity] + 1;
					this.ViolationsNumberTotal++;
					this.ViolationsSeverityTotalsTotal += anItem.Rule.Impact;
				}
			}

			/// <summary>
			/// Same category matching and totals as the database variant, without the database-name
			/// guard.
			/// </summary>
			private void PopulateViolationStatisticsByCategoryOutputData(ResultsetItem anItem)
			{
				if (anItem.EvalResult == RunResultScope.Fail)
				{
					SeverityModel sev = anItem.Severity;
					foreach (ViolationStatisticsByCategory row in ViolationStatsByCategoryList)
					{
						if (row.Category.Name == anItem.Rule.CategoryName)
						{
							int violationCount = row.ViolationStats[sev].ViolationCount + 1;
							uint impact = anItem.Impact;
							row.ViolationStats[sev].ViolationCount = violationCount;
							row.ViolationStats[sev].Impact = row.ViolationStats[sev].Impact + impact;

							this.TotalViolsByCat[sev].ViolationCount++;
							this.TotalViolsByCat[sev].Impact = this.TotalViolsByCat[sev].Impact + impact;
						}
					}					
				}
			}

			/// <summary>
			/// Same object-type tally as the database variant, without the database-name guard.
			/// </summary>
			private void PopulateViolationStatisticsByObjectTypeOutputData(ResultsetItem anItem)
			{
				if (anItem.EvalResult == RunResultScope.Fail)
				{
					foreach (ViolationStatisticsByObjectType row in ViolationStatsByObjectTypeList)
					{
						if (row.ObjectType.Name == anItem.Rule.ObjectType.Name)
						{
							int violationCount = row.ViolationStats[anItem.Severity] + 1;
							row.ViolationStats[anItem.Severity] = violationCount;

							this.TotalViolationsByObjectType[anItem.Rule.ObjectType] = this.TotalViolationsByObjectType[anItem.Rule.ObjectType] + 1;
							this.TotalImpactByObjectType[anItem.Rule.ObjectType] = this.TotalImpactByObjectType[anItem.Rule.ObjectType] + anItem.Impact;
						}
					}
				}
			}
		}
		#endregion
	}
}
