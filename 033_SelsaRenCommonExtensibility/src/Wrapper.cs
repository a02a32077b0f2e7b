/*
 * Hosts the shared core of an add-in for Visual Studio and SQL Server Management Studio: derived
 * classes supply the product identity and fill the menu lists, and this class turns host events
 * into its own events. Startup runs through the constructor (assembly resolution and add-in window
 * wiring), then InitializeMenu, RaiseOnStartup and RaiseOnMainWindowShow; RaiseOnShutdown removes
 * the hooks and the selection subscription those install. Static query-window lists and the active
 * document are shared by every instance, and the keyboard, mouse and command handlers route input
 * to the QueryWindow that matches the active DTE window or document. Server sessions are kept in
 * ConnectedServersSessions and ActiveSessions, which AddSession and RemoveSession keep in step
 * while raising connect and disconnect events.
 */
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.Misc;
using EnvDTE;
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell.Interop;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Helpers;
using SelsaRen.Common.Extensibility.Utils;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;

using SelsaRen.Common.MsSQL;
using System.Drawing;
using System.Windows.Forms;
using EnvDTE80;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Specialized;
using System.Diagnostics;

namespace SelsaRen.Common.Extensibility
{
	public abstract partial class Wrapper
	{
		#region fields
		/// <summary>
		/// Static, so every Wrapper instance in the process sees the same query windows; the key,
		/// mouse and command handlers search this list to find the window that input belongs to.
		/// </summary>
		private static List<QueryWindow> s_queryWindows = new List<QueryWindow>();
        private static readonly object s_queryWindowsLock = new Object();
        /// <summary>
        /// Maps a window key to its DTE window: under SSMS140 the key is the window's hash code,
        /// and under VS it is the query window's full document name.
        /// </summary>
        private static Dictionary<string, EnvDTE.Window> s_sqlWindows = new Dictionary<string, EnvDTE.Window>();
        private static EnvDTE.Document s_activeDocument = null;
        private static CommandEvents s_beforeExit = null;
		private static DocumentEvents s_documentEvents = null;
        private static Utils.MouseHook s_mouseHook = null;
		private static CommandEvents s_queryExecute = null;
        private static TextDocumentKeyPressEvents s_textDocumentKeyPressEvents = null;

		/// <summary>
		/// Seed for DinamicItemId; each read hands out the current value and then increments it, so
		/// ids start at 0x8000 (32768).
		/// </summary>
		private int m_dinamicItemId = 0x8000;
		private bool m_initFinished = false;

		private EnvDTE.Window m_activeDteWindow = null;
		private QueryWindow m_activeQueryWindow = null;

		private CommandBarComboBox m_availableDatabasesComboBox = null;

		/// <summary>
		/// Cleared on the first RaiseOnMainWindowShow call, so hooks are installed and
		/// OnMainWindowShow fires only once per instance.
		/// </summary>
		private bool m_needRaiseMainWindowShow = true;
		/// <summary>
		/// Sessions passed to OpenNewQuery; while it holds any entry, WindowActivated handles
		/// activation immediately instead of after a delay.
		/// </summary>
		private List<EFCurrentSession> m_querySessions = new List<EFCurrentSession>();
		private UInt32 m_defualtSelectionTextColor = 0;
        private Bitmap m_icon = null;
		private Type m_iScriptFactoryType = null;
		private KeyboardAndMouseEvents m_keyboardAndMouseEvents = null;
		/// <summary>
		/// Cookie returned by AdviseSelectionEvents in RaiseOnStartup; RaiseOnShutdown hands it
		/// back to UnadviseSelectionEvents.
		/// </summary>
		private uint m_monitorCookie = 0;
		private Type m_serviceCacheType = null;
		protected ILocalServiceProvider m_serviceProvider = null;
        private SolutionEvents m_solutionEvents = null;
        private WindowEvents m_windowsEvents = null;
        private string m_extensibilityPath = null;
		#endregion

		#region Portable interface to abstract lib issue
		//Lib Info
		internal static Guid StubCommandGroupdGuid => new Guid("3CB47562-E4A7-41EB-9829-18942E7ED211");

		public abstract Guid CmdSetGuid { get; }
        public abstract SelsaRenProductId ProductId { get; }
		public abstract Version ProductVersion{ get; }
		public abstract uint ProductSupportedIde { get; }
		public abstract Guid WrapperGuid { get; }

		//Initialize
		public abstract void Initialize();
        protected abstract void InitializeMenuInternal();
		#endregion

		#region Public properties
		public List<EFCurrentSession> ActiveSessions { get; } = new List<EFCurrentSession>();
		public ObservableCollection<AddinWindow> AddinWindows { get; } = new ObservableCollection<AddinWindow>();
		internal List<List<Item>> AllMenus { get; } = new List<List<Item>>();
		public string AzureInteractiveClientId { get; set; } = string.Empty;
        public string AzureInteractiveRedirectUrl { get; set; } = string.Empty;
        internal Dictionary<string, EFCurrentSession> ConnectedServersSessions { get; set; } = new Dictionary<string, EFCurrentSession>();
		public List<string> ExternalDlls { get; } = new List<string>();
		public List<Item> MenuInternal { get; } = new List<Item>();
		public bool NeedMvoCheck { get; set; } = true;
		public List<Item> NodeMenu { get; } = new List<Item>();
		public List<Item> QueryMenus { get; } = new List<Item>();
		public List<Item> QueryPlanMenus { get; } = new List<Item>();
		public List<Item> ResultMenu { get; } = new List<Item>();
		public List<Item> SolutionMenus { get; } = new List<Item>();
		public List<Item> Toolbars { get; } = new List<Item>();
		public List<string> ToolWindows { get; } = new List<string>();

		/// <summary>
		/// Reads ProductId and ProductVersion from the derived class during construction, so those
		/// overrides must work before the derived constructor body has run.
		/// </summary>
		protected Wrapper()
        {
			// Directory of this assembly; ResolveEventHandler probes only here and only for
			// requests that come from assemblies in the same folder.
			m_extensibilityPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			AppDomain.CurrentDomain.AssemblyResolve += ResolveEventHandler;
			ProductInfo.Instance.Initialize(ProductId, ProductVersion);
            // Subscribed here so that windows added from now on, including through NewAddinWindow,
            // are wired to this wrapper as soon as they are added.
            AddinWindows.CollectionChanged += m_addinWindows_CollectionChanged;
		}
		#endregion

		#region Object initialization
		public QueryWindow ActiveQueryWindow
		{
			get { return m_activeQueryWindow; }
		}

		public VsObjectExplorer ActiveVsObjectExplorer { get; set; }

		public Windows.Window ActiveWindow { get; private set; }

		public EnvDTE.AddIn AddInInstance { get; set; }

		public virtual string AssemblyCopyright
		{
			get { return "© 2020 Contoso Ltd. ALL RIGHTS RESERVED."; }
		}

		public virtual string AssemblyDescription
		{
			get { return ProductInfo.Instance.ProductName + " " + HostName + " Addin Component"; }
		}

		public virtual string AssemblyTitle
		{
			get { return ProductInfo.Instance.ProductName + " " + HostName + " Addin"; }
		}

		public virtual string AssemblyTrademark
		{
			get { return String.Empty; }
		}

		public string BuildVersion { get; set; }

		public virtual string CompanyName
		{
			get { return Properties.Resource.COMPANY_NAME; }
		}

		internal int DinamicItemId
		{
			// Reading the property consumes an id: the first read returns 32768, the next 32769,
			// and so on.
			get { return m_dinamicItemId++; }
		}

		internal DTE Dte { get; set; }

		private string HostName
		{
			get
			{
				// Any IDE value other than VS is reported as SQL Server Management Studio.
				if (IDE == IDE.VS)
				{
					return "Visual Studio";
				}
				return "SQL Server Management Studio";
			}
		}

		public IDE IDE { get; set; }

		public bool IntellisenseEnabled
		{
			get
			{
				// The options page holding AutoListMembers depends on the host: "SQL" for Visual
				// Studio 2010 or SSMS140, otherwise "SQL Server Tools".
				string category = (Utils.Utils.IsMsvs2010(Dte) || IDE == IDE.SSMS140) ? "SQL" : "SQL Server Tools";
				EnvDTE.Property autoListMembers = Dte.get_Properties("TextEditor", category).Item("AutoListMembers");
				// A missing property reads as disabled, and the setter silently skips it.
				if (autoListMembers == null)
				{
					return false;
				}
				return (bool)autoListMembers.Value;
			}
			set
			{
				string category = (Utils.Utils.IsMsvs2010(Dte) || IDE == IDE.SSMS140) ? "SQL" : "SQL Server Tools";
				EnvDTE.Property autoListMembers = Dte.get_Properties("TextEditor", category).Item("AutoListMembers");
				if (autoListMembers != null)
				{
					autoListMembers.Value = value;
				}
			}
		}

		public EFCurrentSession LastSession { get; set; }

		internal ILocalServiceProvider LocalServiceProvider
		{
			get { return m_serviceProvider; }
		}

		public IWin32Window MainWindow
		{
			get { return IntPtrToIWin32Window(MainWindowHandle); }
		}

		public Rectangle MainWindowBounds
		{
			get
			{
				// Without a main window handle an empty rectangle is returned rather than calling
				// the native query.
				if (MainWindowHandle == IntPtr.Zero)
				{
					return new Rectangle(0, 0, 0, 0);
				}
				return NativeMethods.GetWindowRectWrapper(new HandleRef(this, MainWindowHandle));
			}
		}

		public IntPtr MainWindowHandle
		{
			get
			{
				// Accessing the DTE main window can throw while the shell is starting or closing,
				// so any failure is reported as no handle.
				try
				{
					if (Dte == null || Dte.MainWindow == null)
					{
						return IntPtr.Zero;
					}
				}
				catch (Exception)
				{
					return IntPtr.Zero;
				}
				return Dte.MainWindow.HWnd;
			}
		}

		public List<Item> Menu
		{
			// Valid only after InitializeMenu has run. It returns the children of the product
			// menu, which sits under the single "SelsaRen" root item.
			get { return MenuInternal[0].Items[0].Items; }
		}

		public bool NeedToDisableIntellisense { get; set; }

		public ObjectExplorer ObjectExplorer { get; private set; }

		public List<QueryWindow> QueryWindows
		{
			get { return s_queryWindows; }
		}

		public List<SolutionNode> SelectedSolutionNodes
		{
			get { return WrapperQueryWindowHelper.getSolutionNodes(this); }
		}

		public Enums.Theme Theme { get; private set; }

		public int Version { get; internal set; }

		public string FullHostVersion
		{
			get { return FileVersionInfo.GetVersionInfo(Dte.FullName).ProductVersion; }
		}

		public string FullHostName
		{
			get { return WrapperLoggerHelper.GetHostNameForLogFile(this); }
		}
		#endregion

		#region Public methods
        public void FocusAvailableDatabasesComboBox()
        {
            // Needs the combo box field to have been assigned before it is called.
            m_availableDatabasesComboBox.SetFocus();
        }

		public void InitializeMenu()
		{
			// Builds the root item with the product menu as its only child; the Menu property
			// depends on this exact two-level shape.
			Item item = new Item("SelsaRen", null, null, String.Empty, false, false, true);

			string location = GetType().Assembly.Location;
			// The product menu icon is taken from the icon associated with the derived class's
			// assembly file.
			m_icon = System.Drawing.Icon.ExtractAssociatedIcon(location).ToBitmap();

			Item actualMenu = new Item(ProductInfo.Instance.ProductName, m_icon, null, string.Empty, false, false, true);

			item.Items.Add(actualMenu);
			MenuInternal.Add(item);

			// The order of these lists sets the search order in FindItem and RemoveKeystroke;
			// MenuInternal is searched first.
			AllMenus.Add(MenuInternal);
			AllMenus.Add(Toolbars);
			AllMenus.Add(QueryMenus);
			AllMenus.Add(ResultMenu);
			AllMenus.Add(NodeMenu);
			AllMenus.Add(QueryPlanMenus);
			AllMenus.Add(SolutionMenus);

			// The derived class fills the lists here, and command ids are generated only after
			// every item exists.
			InitializeMenuInternal();
			WrapperMenuItemHelper.genComandsIds(this);
		}

		public bool KeyStrokeAvilable(string keystroke)
		{
			// Availability is decided by ShortcutsHelper against the host's current key bindings.
			return ShortcutsHelper.KeyStrokeAvilable(keystroke, (DTE2)Dte, this);
		}

		public event Action<BeforeExitEventArgs> BeforeExit;

        /// <summary>
        /// Adding to AddinWindows triggers the CollectionChanged handler, so the returned window
        /// already has its owner set and OnStartup called.
        /// </summary>
        public AddinWindow NewAddinWindow(string name, string guid, Control control, WindowDocking docking = WindowDocking.Tabbed)
		{
			AddinWindow window = new AddinWindow();
			window.WindowGuid = guid;
			window.Control = control;
			window.Docking = docking;
            window.Name = name;

			AddinWindows.Add(window);

			return window;
		}

		public event Action<MouseEventArgs> OnClick;
		public event Action OnClientAreaChanged;

		public event Action OnMainWindowShow;

		public event Action<EFCurrentSession> OnServerConnect;

		public event Action<EFCurrentSession> OnServerDisconnect;
		public event Action OnShutdown;
		public event Action OnStartup;

		public event Action<Enums.Theme> OnThemeChanged;

		public event Action<object, UnhandledExceptionEventArgs> OnUnhandledException;

		public void OpenNewQuery(string caption, string content, EFCurrentSession session = null)
		{
			// The session is recorded even when null, which still makes the count nonzero and
			// switches WindowActivated to immediate handling.
			lock (m_querySessions)
			{
				m_querySessions.Add(session);
			}
			// A caption without an extension gets one: "Report" becomes "Report.sql", while
			// "Report.txt" is left unchanged.
			if(String.IsNullOrEmpty(Path.GetExtension(caption)))
			{
				caption += ".sql";
			}
            if (IDE == IDE.VS)
            {
                // In Visual Studio the query opens as a plain text file with the given caption,
                // and its whole content is replaced by the supplied text.
                var selection = Dte.ItemOperations
                    .NewFile(@"General\Text File", caption, "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}")
                    .Document.Selection as TextSelection;
                if (selection != null)
                {
                    selection.SelectAll();
                    selection.Text = "";
                    selection.Insert(content);
                }
            }
            else
            {
                DTE2 dte = Dte as DTE2;
                Document document = null;

                object scriptFactory = null;
                // Under SSMS the ScriptFactory is read through reflection from a static property
                // of m_serviceCacheType.
                scriptFactory = ReflectionHelper.GetProperty(m_serviceCacheType, "ScriptFactory");

                // Without a session a blank unconnected script is created, and only when the
                // script factory was found.
                if (session == null)
				{
					if(scriptFactory != null)
                        ReflectionHelper.Invoke(scriptFactory, "CreateNewBlankScript", ScriptType.Sql, true);
				}
				else
				{
                    // Builds an SSMS UIConnectionInfo from the session, using the type loaded from
                    // the already-loaded RegSvrEnum assembly, so the new script opens connected to
                    // that server.
                    var connectioninfo = Utils.Utils.GetUIConnectionInfoFromCurrentSession(AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name.Contains("Microsoft.SqlServer.RegSvrEnum")).GetType("Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo"), session);
                    ReflectionHelper.Invoke(scriptFactory, "CreateNewBlankScript", new object[] { ScriptType.Sql, connectioninfo, null }, enumConvertion: false);
                }                

                // The script just created is expected to be the active document, and the content
                // goes in at its start.
                document = dte.ActiveDocument;
				if(document != null)
                    (document.Selection as TextSelection).Insert(content, (int)vsInsertFlags.vsInsertFlagsInsertAtStart);
			}
		}

		public bool RemoveKeystroke(Item item)
		{
			// Clears the shortcut by setting it to an empty string; the result is always true.
			SetKeystroke(item, string.Empty);
			return true;
		}

		public bool RemoveKeystroke(string keystroke)
		{
			if (keystroke == null) { return false; }

			// Uses |= so that every top-level item in every menu list is visited; the result is
			// true if any of them lost the keystroke.
			bool result = false;
			foreach (List<Item> list in AllMenus)
			{
				foreach (Item element in list)
				{
					result |= WrapperMenuItemHelper.removeKeystrokeInternal(element, keystroke);
				}
			}
			return result;
		}

		public void SetKeystroke(Item item, string keystroke)
		{
			item.Shortcut = keystroke;
		}

		public bool SetKeystrokeIfAbilable(Item item, string keystroke)
		{
			// The shortcut is assigned only when it is not already taken; otherwise the item is
			// left as it was.
			if (KeyStrokeAvilable(keystroke))
			{
				SetKeystroke(item, keystroke);
				return true;
			}
			return false;
		}

		public void TempActiveWindowFocus()
		{
			Dte.ActiveWindow.SetFocus();
		}

		public bool TempIsActiveWindowFloating()
		{
			// An empty caption on the linked window frame is treated as floating.
			return (Dte.ActiveWindow.LinkedWindowFrame.Caption == string.Empty);
		}
		#endregion

		#region Internal methods
		protected virtual void AddQueryWindow(string key, EnvDTE.Window gotFocus)
		{
			// Dictionary.Add throws if the key is already present, so callers need to check
			// IsWindowPresent first.
			lock (s_sqlWindows)
				s_sqlWindows.Add(key, gotFocus);
		}

		protected virtual bool IsWindowPresent(string caption)
		{
			bool result = false;
			lock (s_sqlWindows)
				result = s_sqlWindows.ContainsKey(caption);
			return result;
		}

		protected virtual void RemoveQueryWindow(string key)
		{
            lock (s_sqlWindows)
			    s_sqlWindows.Remove(key);
		}

		internal void AddSession(string key, EFCurrentSession session)
		{
			// A key that is already present is ignored: the session is not added twice and no
			// connect event is raised.
			if (!ConnectedServersSessions.ContainsKey(key))
			{
				ConnectedServersSessions.Add(key, session);
				ActiveSessions.Add(session);
				RaiseOnServerConnected(session);
			}
		}

		internal Item FindItem(string CmdNameFull)
		{
			// Only the part after the last dot is matched, so "Menu.Options" searches for
			// "Options"; a name without a dot gives LastIndexOf -1, so the whole string is used.
			string CmdName = CmdNameFull.Substring(CmdNameFull.LastIndexOf('.') + 1); //"Menu.Options"

			Item item = null;
			// Returns the first match in AllMenus order, and null before InitializeMenu has filled
			// AllMenus.
			foreach (List<Item> lst in AllMenus)
			{
				item = WrapperMenuItemHelper.FirstOrDefaultItem(lst, CmdName);
				if (item != null)
				{
					return item;
				}
			}
			return null;
		}

		internal void OnToolWindowCreated(object w)
		{
			// The tool window pane's SearchCategory, read through reflection, is used as its
			// window guid.
			string guid = ReflectionHelper.GetProperty(w, "SearchCategory").ToString();
			foreach (AddinWindow window in AddinWindows) {
				// Guids are compared case-insensitively, and a pane whose guid is already
				// registered is left alone.
				if (window.WindowGuid.ToLower().CompareTo(guid.ToLower()) == 0) {
					return; // Addin created
				}
			}
			var win = new AddinWindow();
			// Only guids listed in ToolWindows may create a new add-in window; any other guid
			// throws NotSupportedException.
			if (ToolWindows.FindIndex(x => x.Equals(guid, StringComparison.OrdinalIgnoreCase)) == -1)
			{
				throw new NotSupportedException($"Can not find ToolWindow associated with {guid}");
			}
			win.WindowGuid = guid;
			// Adding first runs the CollectionChanged handler, which wires the window and calls
			// OnStartup before it is bound to the pane.
			AddinWindows.Add(win);
			win.InitFromTooWindowPane(w);
		}

		internal void RaiseBeforeExit(BeforeExitEventArgs arg)
		{
			if (BeforeExit != null)
			{
				BeforeExit(arg);
			}
		}

		Assembly ResolveEventHandler(object sender, ResolveEventArgs args)
		{
			try
			{
				// Requests from assemblies outside this folder are left to other resolvers.
				if (string.Compare(Path.GetDirectoryName(args.RequestingAssembly.Location), m_extensibilityPath, StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					return null;
				}
			}
			catch
			{
				// If the requesting assembly or its location cannot be read, the failure is logged
				// and probing still continues.
				ExtensibilityLogger.Instance.Error("Can't get assembly directory name");
			}

			AssemblyName assemblyName = new AssemblyName(args.Name);
			string name = assemblyName.Name;
			string guessName = Path.Combine(m_extensibilityPath, name + ".dll");
			if (File.Exists(guessName))
			{
				ExtensibilityLogger.Instance.Info($"[EF7.0] Resolving assembly: {name} {assemblyName.Version} from {m_extensibilityPath}");
				return Assembly.LoadFrom(guessName);
			}
			return null;
		}

		internal void RaiseOnMainWindowShow()
		{
			if (m_needRaiseMainWindowShow == false) { return; }
			m_needRaiseMainWindowShow = false;

            // Hooks the main window procedure so that resize and move messages reach
            // ContainerWindowProcedureCallback.
            WindowProcedureHooker.HookWindow(MainWindowHandle, ContainerWindowProcedureCallback);

			if (m_keyboardAndMouseEvents == null)
			{
                m_keyboardAndMouseEvents = new KeyboardAndMouseEvents();
                m_keyboardAndMouseEvents.Enabled = true;
			}

			m_keyboardAndMouseEvents.MouseMove += m_keyboardAndMouseEvents_MouseMove;
			m_keyboardAndMouseEvents.MouseUp += m_keyboardAndMouseEvents_MouseUp;
			m_keyboardAndMouseEvents.MouseDown += m_keyboardAndMouseEvents_MouseDown;
			m_keyboardAndMouseEvents.MouseWheel += m_keyboardAndMouseEvents_MouseWheel;
			m_keyboardAndMouseEvents.KeyDown += m_keyboardAndMouseEvents_KeyDown;
			m_keyboardAndMouseEvents.KeyUp += m_keyboardAndMouseEvents_KeyUp;

			// The mouse hook is static, so it is installed once per process and shared by all
			// instances.
			if (s_mouseHook == null)
			{
				s_mouseHook = new Utils.MouseHook(Utils.HookType.WH_GETMESSAGE);
                s_mouseHook.Install();
			}

			s_mouseHook.MouseHover += m_mouseHook_MouseHover;

			if (OnMainWindowShow != null)
			{
				OnMainWindowShow();
			}
		}

		internal void RaiseOnMouseClick(MouseEventArgs arg)
		{
			if (OnClick != null)
			{
				OnClick(arg);
			}
		}

		internal void RaiseOnServerConnected(EFCurrentSession session)
		{
			if (OnServerConnect != null)
			{
				OnServerConnect(session);
			}
		}

		internal void RaiseOnServerDisconnect(EFCurrentSession session)
		{
			if (OnServerDisconnect != null)
			{
				OnServerDisconnect(session);
			}
		}

		internal void RaiseOnShutdown()
		{
			if (OnShutdown != null)
			{
				OnShutdown();
			}

			// OnShutdown is raised before the hooks are removed, so subscribers still receive
			// input events while they clean up.
			if (m_keyboardAndMouseEvents != null)
			{
				m_keyboardAndMouseEvents.MouseMove -= m_keyboardAndMouseEvents_MouseMove;
				m_keyboardAndMouseEvents.MouseUp -= m_keyboardAndMouseEvents_MouseUp;
				m_keyboardAndMouseEvents.MouseDown -= m_keyboardAndMouseEvents_MouseDown;
				m_keyboardAndMouseEvents.MouseWheel -= m_keyboardAndMouseEvents_MouseWheel;
				m_keyboardAndMouseEvents.KeyDown -= m_keyboardAndMouseEvents_KeyDown;
				m_keyboardAndMouseEvents.KeyUp -= m_keyboardAndMouseEvents_KeyUp;
                m_keyboardAndMouseEvents.Dispose();
				m_keyboardAndMouseEvents = null;
			}

			if (s_mouseHook != null)
			{
				s_mouseHook.Uninstall();
				s_mouseHook = null;
			}

			ObjectExplorer.OnShutdown();

			((IVsMonitorSelection)m_serviceProvider.GetServiceLocal(typeof(SVsShellMonitorSelection))).UnadviseSelectionEvents(m_monitorCookie);
		}

		internal void RaiseOnStartup()
		{
			// Sets owner, service provider and DTE on every window, including those already wired
			// by the CollectionChanged handler, since the service provider may not have existed
			// when they were added.
			foreach (AddinWindow window in AddinWindows)
			{
				window.WrapperOwner = this;
				window.ServiceProvider = m_serviceProvider;
				window.DteOwner = Dte;
				window.OnStartup();
			}

			((IVsMonitorSelection)m_serviceProvider.GetServiceLocal(typeof(SVsShellMonitorSelection))).AdviseSelectionEvents(new WinVsSelectionEvents(this), out m_monitorCookie);

			if (OnStartup != null)
			{
				OnStartup();
			}
		}

		internal void RaiseOnThemeChanged()
		{
			if (OnThemeChanged != null)
			{
				OnThemeChanged(Theme);
			}
		}

		internal void RaiseOnUnhandledException(object o, UnhandledExceptionEventArgs arg)
		{
			if (OnUnhandledException != null)
			{
				OnUnhandledException(o, arg);
			}
		}

		internal void RemoveSession(string key)
		{
			// An unknown key is ignored; otherwise the session leaves both collections and
			// OnServerDisconnect is raised.
			if (ConnectedServersSessions.ContainsKey(key))
			{
				EFCurrentSession session = ConnectedServersSessions[key];
				ConnectedServersSessions.Remove(key);
				ActiveSessions.Remove(session);
				RaiseOnServerDisconnect(session);
			}
		}

		internal void UpdateSelectionColor(QueryWindow queryWindow)
		{
            // Recolors only when the given window is the one matching the active DTE window.
            if (m_activeDteWindow != null)
			{
				QueryWindow activeWindow = WrapperQueryWindowHelper.FindByWindow(m_activeDteWindow, s_queryWindows);
				if (activeWindow != null && activeWindow == queryWindow)
				{
					WrapperQueryWindowHelper.UpdateSelectionColorForWindow(queryWindow, Dte);
				}
			}
		}
		#endregion

		#region Private methods
        private void AvailableDatabasesComboBoxChange(CommandBarComboBox ctrl)
        {
            // The database name is the combo box entry at the selected index.
            string dbName = ctrl.get_List(ctrl.ListIndex);

            if (ActiveQueryWindow != null)
            {
                EFCurrentSession session = ActiveQueryWindow.Session;
                if (session != null)
                {
                    // The session is re-keyed: removed under its connection string before the
                    // database name changes and added back under the string read afterwards, which
                    // raises disconnect and then connect.
                    RemoveSession((session.Session as Db.BaseConnectionInfo).ConnectionString);
                    (session.Session as Db.BaseConnectionInfo).DatabaseName = dbName.Replace("<multiple>", "master");
                    AddSession((session.Session as Db.BaseConnectionInfo).ConnectionString, session);
                    ActiveQueryWindow.RaiseOnSessionChange();
                }
            }
        }

        private int ContainerWindowProcedureCallback(IntPtr windowHandle, uint message, uint wParam, int lParam, ref bool handled)
        {
            // The message is never marked handled, so the original window procedure still
            // processes it; the return value is always 0.
            handled = false;
            if (message == (uint)WindowMessageId.WM_SIZE
               || message == (uint)WindowMessageId.WM_WINDOWPOSCHANGED)
			{
				if(OnClientAreaChanged != null)
				{
					OnClientAreaChanged();
				}
            }
            return 0;
        }

		private static void DocumentSaved(Document document)
		{
			// Saves of documents that are not tracked query windows are ignored.
			QueryWindow window = WrapperQueryWindowHelper.FindByDocument(document, s_queryWindows);
			if(window != null)
			{
				window.RaiseOnSave();
			}
		}

		private void ExitBeforeExecute(string guid, int id, object customin, object customout, ref bool canceldefault)
		{
			ExtensibilityLogger.Instance.Info("Begin BeforeExit");
			// The shell's cancel flag is passed in, and any subscriber may set IsCancel; copying
			// it back lets a subscriber stop the exit.
			BeforeExitEventArgs arg = new BeforeExitEventArgs()
			{
				IsCancel = canceldefault
			};
			RaiseBeforeExit(arg);
			canceldefault = arg.IsCancel;
		}

		private void InternalThemeChanged(object arg)
		{
			Enums.Theme p = Theme;
			// The theme is re-read, and OnThemeChanged fires only when it actually differs from
			// the previous value.
			Theme = ThemeUtil.GetCurrentTheme(this);
			if (Theme != p)
			{
				RaiseOnThemeChanged();
			}
		}

		// to track hdesktop owner of modal dialog, we use IWin32Window and IntPtrToIWin32Window
		private static IWin32Window IntPtrToIWin32Window(IntPtr hwnd)
		{
			// Wraps a raw handle so it can be passed as the owner of WinForms dialogs.
			return new WindowWrapper(hwnd);
		}

		// IWin32Window workaround class
		private class WindowWrapper : IWin32Window
		{
			public WindowWrapper(IntPtr handle)
			{
				Handle = handle;
			}

			public IntPtr Handle { get; }
		}

		private void m_addinWindows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Runs only for additions; removed windows are not touched here.
			if (e.NewItems != null)
			{
				foreach (AddinWindow window in e.NewItems)
				{
					window.WrapperOwner = this;
					window.ServiceProvider = m_serviceProvider;
					window.DteOwner = Dte;
					window.OnStartup();
				}
			}
		}

		#region KeyboardMouseHooks
		private void m_keyboardAndMouseEvents_KeyDown(object sender, KeyEventArgs e)
		{
			if (m_activeDteWindow != null)
			{
				QueryWindow windows = WrapperQueryWindowHelper.FindByWindow(m_activeDteWindow, s_queryWindows);
				if (windows != null)
				{
					windows.RaiseOnKeyDown(e);
				}
			}
		}

		[CLSCompliant(false)]
		public static void AfterKeyPressEventHandler(string keyPress, TextSelection selection, bool inStatementCompletion)
		{
			// Static handler; it finds the query window through the shared active document rather
			// than through any instance's active window.
			QueryWindow qw = WrapperQueryWindowHelper.FindByDocument(s_activeDocument, s_queryWindows);
			if (qw == null)
				return;

			qw.RaiseOnKeyPress(keyPress);
		}

		private void m_keyboardAndMouseEvents_KeyUp(object sender, KeyEventArgs e)
		{
			if (m_activeDteWindow != null)
			{
				QueryWindow windows = WrapperQueryWindowHelper.FindByWindow(m_activeDteWindow, s_queryWindows);
				if (windows != null)
				{
					windows.RaiseOnKeyUp(e);
				}
			}
		}

		private void m_keyboardAndMouseEvents_MouseDown(object sender, MouseEventArgs e)
		{
			if (m_activeDteWindow != null)
			{
				QueryWindow windows = WrapperQueryWindowHelper.FindByWindow(m_activeDteWindow, s_queryWindows);
				if (windows != null)
				{
					windows.RaiseOnMouseDown(e);
				}
			}
		}

		private void m_keyboardAndMouseEvents_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_activeDteWindow != null)
			{
				QueryWindow windows = WrapperQueryWindowHelper.FindByWindow(m_activeDteWindow, s_queryWindows);
				if (windows != null)
				{
					windows.RaiseOnMouseMove(e);
				}
			}
		}

		private void m_keyboardAndMouseEvents_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_activeDteWindow != null)
			{
				QueryWindow windows = WrapperQueryWindowHelper.FindByWindow(m_activeDteWindow, s_queryWindows);
				if (windows != null)
				{
					// A query window that reports a click gets MouseUp; otherwise, or when no
					// query window is active, the click is raised as this wrapper's OnClick.
					bool raiseMouseClick = windows.RaiseOnMouseClick(e);
					if (raiseMouseClick)
					{
						windows.RaiseOnMouseUp(e);
					}
					else
					{
						RaiseOnMouseClick(e);
					}
				}
				else
				{
					RaiseOnMouseClick(e);
				}
			}
		}

		private void m_keyboardAndMouseEvents_MouseWheel(object sender, MouseEventArgs e)
		{
			if (m_activeDteWindow != null)
			{
				QueryWindow windows = WrapperQueryWindowHelper.FindByWindow(m_activeDteWindow, s_queryWindows);
				if (windows != null)
				{
					windows.RaiseOnMouseWeel(e);
				}
			}
		}

		private void m_mouseHook_MouseHover(object sender, MouseEventArgs e)
		{
			if (m_activeDteWindow != null)
			{
				QueryWindow windows = WrapperQueryWindowHelper.FindByWindow(m_activeDteWindow, s_queryWindows);
				if (windows != null)
				{
					windows.RaiseOnMouseHover(e);
				}
			}
		}

		private static void QueryExecuteBeforeExecute(string guid, int id, object customin, object customout, ref bool canceldefault)
		{
			ExtensibilityLogger.Instance.Info("Begin QueryExecuteBeforeExecute");
			// Leaves canceldefault untouched when there is no active document or no matching query
			// window.
			if (s_activeDocument == null) { return; }
			QueryWindow window = WrapperQueryWindowHelper.FindByDocument(s_activeDocument, s_queryWindows);
			if (window == null) { return; }
			BeforeQueryExecutionEventArgs arg = new BeforeQueryExecutionEventArgs()
			{
				IsCancel = canceldefault
			};
			// Subscribers can cancel the execution; OnExecute is raised only when nobody set
			// IsCancel.
			window.RaiseBeforeQueryExecute(arg);
			canceldefault = arg.IsCancel;

			if (!canceldefault)
			{
				window.RaiseOnExecute();
			}
		}

		#endregion
		#region DTE Event

		private void WindowActivated(EnvDTE.Window gotFocus, EnvDTE.Window lostFocus)
		{
			// SSMS140, or a query opened through OpenNewQuery, is handled at once; in other cases
			// handling is delayed by 200 ms.
			if (IDE == IDE.SSMS140 || m_querySessions.Count > 0)
			{
				WindowActivatedDellayed(gotFocus, lostFocus);
			}
			else
			{
				System.Windows.Forms.Timer tmpTimew = new System.Windows.Forms.Timer();
				tmpTimew.Interval = 200;
				// The timer is stopped on its first tick so it fires once, runs the delayed
				// handler with the captured windows, and is then disposed.
				tmpTimew.Tick += (object s, EventArgs e) =>
				{
					tmpTimew.Stop();
					WindowActivatedDellayed(gotFocus, lostFocus);
					tmpTimew.Dispose();
				};
				tmpTimew.Start();
			}
		}

		private void WindowClosing(EnvDTE.Window window)
		{
			try
			{
                // An add-in window whose control is the closing window's object gets handle -1.
                var obj = window.Object;
                foreach (var win in AddinWindows)
                {
                    if (win.Control == obj)
                        win.Handle = new IntPtr(-1);
                }

				if (window.Kind == "Document" && window.Type == vsWindowType.vsWindowTypeDocument)
				{
					// The lock covers both the key removal and the query-window list update so
					// that they happen together.
					lock (s_queryWindowsLock)
					{
						if (IDE == IDE.SSMS140)
						{
							//window.Caption is changed when SSMS 2017 disconnects session
							var key = window.GetHashCode().ToString() ?? "";
							if (IsWindowPresent(key))
								RemoveQueryWindow(key);
						}

						QueryWindow sqlWindow = WrapperQueryWindowHelper.FindByWindow2(window, s_queryWindows);
						if (sqlWindow != null)
						{
							// Under Visual Studio, query windows are keyed by their full document
							// name.
							if (IDE == IDE.VS)
							{
								RemoveQueryWindow(sqlWindow.FullDocumentName);
							}
							// Clears the active query window first, so nothing routes input to a
							// closed window.
							if (m_activeQueryWindow == sqlWindow)
							{
								m_activeQueryWindow.IsActive = false;
								m_activeQueryWindow = null;
							}
							sqlWindow.OnWindowClose();
							sqlWindow.RaiseOnClose();
							s_queryWindows.Remove(sqlWindow);
						}
					}
				}
			}
			catch (Exception e)
			{
				// Errors are logged and not rethrown, so a failure here never stops the host from
				// closing the window.
				ExtensibilityLogger.Instance.Exception(e);
			}
		}
		#endregion

		#endregion

		#region Nested types
		public class BeforeExitEventArgs : EventArgs
		{
			public bool IsCancel { get; set; }
		}

		private class WinVsSelectionEvents : IVsSelectionEvents
		{
			private Wrapper m_owner;

			public WinVsSelectionEvents(Wrapper owner)
			{
				m_owner = owner;
			}

			public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
			{
				return VSConstants.S_OK;
			}

			public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
			{
				// Only window-frame changes are handled; ActiveWindow is set even when no add-in
				// window matches, which clears it.
				if (elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame)
				{
					Windows.Window focusedWindow = WrapperQueryWindowHelper.FindWindowByFrame(varValueNew, m_owner);
					m_owner.ActiveWindow = focusedWindow;
					if (focusedWindow != null)
					{
						focusedWindow.RaiseOnFocus();
					}
				}
				return VSConstants.S_OK;
			}

			public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, ISelectionContainer pSCNew)
			{
				return VSConstants.S_OK;
			}
		}
		#endregion
	}
}
