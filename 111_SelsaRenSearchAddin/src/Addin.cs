/*
 * Hooks a search add-in into the host IDE and routes its menu commands to an AddinIntegrator.
 * Initialize subscribes to window-show, unhandled-exception and window-close events and points
 * both loggers at one log file and folder. When the main window shows, the integrator is built
 * with delegates for reading and setting the Object Explorer selection, opening query windows and
 * listing sessions. Main-menu items are copied into the Object Explorer node menu, where each
 * copy's visibility is decided on every status query. Open search forms receive server connect and
 * disconnect notices through two private events and are unsubscribed and disposed when their
 * window closes.
 */
using SelsaRen.Common;
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Logging.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Refactor;
using SelsaRen.Search.Options;
using SelsaRen.Search.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using CommonIcons = SelsaRen.Common.Formatting.UI.Properties.CommonIcons;
using CommonStrings = SelsaRen.Common.Formatting.UI.Properties.CommonStrings;
using Environment = System.Environment;
using Window = SelsaRen.Common.Extensibility.Windows.Window;

namespace SelsaRen.Search.Addin
{
	public class Addin : Wrapper
	{
		/// <summary>
		/// Fixed literal GUIDs returned by CmdSetGuid and WrapperGuid, so they are identical on
		/// every run.
		/// </summary>
		private readonly Guid m_cmdSetGuid = new Guid("8D73F716-0079-4DF2-8EC5-64A59D2F4F30");
		private readonly Guid m_wrapperGuid = new Guid("83D3B171-A2E7-4164-B22D-02340C99CFE5");
		/// <summary>
		/// Assigned only in MainWindowShow. The menu handlers dereference it, so it stays null
		/// before that point or if its constructor throws.
		/// </summary>
		private AddinIntegrator m_searchIntegrator;

		/// <summary>
		/// Main-menu items. LoadShortcuts and UnLoadShortcuts change the shortcuts of five of them.
		/// </summary>
		private Item m_miOptions;
		private Item m_miDatabaseObjectSearch;
		private Item m_miDatabaseTextSearch;
		private Item m_miViewDependencies;
		private Item m_miEditExtendedProperties;
		private Item m_miSafeRename;
		private Item m_miResources;
		private Item m_miHelp;
		private Item m_miSendLogs;
		private Item m_miSupportCenter;
		private Item m_miProductPage;
		private Item m_miAbout;
		private Item m_miContactUs;
		private Item m_miGetUpdates;

		/// <summary>
		/// Node-menu copies of the main-menu commands. SetObjectExplorerMenuItemsVisibility handles
		/// the OnQueryStatus event of each copy.
		/// </summary>
		private Item m_oiDatabaseObjectSearch;
		private Item m_oiDatabaseTextSearch;
		private Item m_oiViewDependencies;
		private Item m_oiEditExtendedProperties;
		private Item m_oiSafeRename;

		/// <summary>
		/// Raised with a fresh Session wrapper by OnServerConnected and OnSererDisconnected. Their
		/// subscribers are the search forms currently open.
		/// </summary>
		private event Action<Session> EFServerConnected;
		private event Action<Session> EFServerDisconnected;

		public override uint ProductSupportedIde => 15484u;
		public override SelsaRenProductId ProductId => SelsaRenProductId.Search;
		public override Version ProductVersion => AddinInfo.Instance.Version;
		public override Guid CmdSetGuid => m_cmdSetGuid;
		public override Guid WrapperGuid => m_wrapperGuid;

		/// <summary>
		/// LogFileName and GetSettingsFolder are each called once per logger, so both loggers get
		/// the same file name and folder.
		/// </summary>
		public override void Initialize()
		{
			base.OnMainWindowShow += MainWindowShow;
			base.OnUnhandledException += UnhandledException;
			Window.OnClose += WindowOnClose;

			AddinLogger.LogFileName = LogFileName();
			AddinLogger.LogFolder = GetSettingsFolder();
			Common.Formatting.Logger.LogFileName = LogFileName();
			Common.Formatting.Logger.LogFolder = GetSettingsFolder();
		}

		/// <summary>
		/// Only AddinWindow instances are handled. Each form is unsubscribed before it is disposed,
		/// so later server events no longer reach a disposed control. A control of any other type
		/// is left untouched.
		/// </summary>
		private void WindowOnClose(Window window)
		{
			if (!(window is AddinWindow addinWindow))
			{
				return;
			}

			if (addinWindow.Control is DatabaseObjectSearchForm databaseObjectSearchFormObj)
			{
				DeassignObjectSearchEvents(databaseObjectSearchFormObj);
				databaseObjectSearchFormObj.Dispose();
			}

			if (addinWindow.Control is DatabaseTextSearchForm databaseTextSearchFormObj)
			{
				DeassignTextSearchEvents(databaseTextSearchFormObj);
				databaseTextSearchFormObj.Dispose();
			}
		}

		protected override void InitializeMenuInternal()
		{
			InitMainMenu();
			InitObjectExplorerMenus();
		}

		/// <summary>
		/// The integrator is created before the server events are hooked, because the search forms
		/// those events reach come from it. Any exception is logged and swallowed, and every later
		/// step is skipped. For example, if the constructor throws, no shortcuts are loaded and no
		/// server events are relayed.
		/// </summary>
		private void MainWindowShow()
		{
			try
			{
				// The last two delegates always return true.
				m_searchIntegrator = new AddinIntegrator(MainWindow,
					GetActiveNode,
					SetActiveNode,
					NewQueryWindow,
					GetActiveSessions,
					() => true,
					() => true);

				LoadShortcuts();
				ApplicationOptions.Instance.OptionsForm.SCCallback = CheckShortcuts;
				ApplicationOptions.Instance.OptionsForm.ShortcutsChanged += UpdateShortcuts;
				base.OnServerConnect += OnServerConnected;
				base.OnServerDisconnect += OnSererDisconnected;

				m_searchIntegrator.CheckForUpdates(true);
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}
		}

		/// <summary>
		/// Wraps the Session of each active EFCurrentSession in a new Session. The result is an
		/// empty list when there are no active sessions.
		/// </summary>
		private List<Session> GetActiveSessions()
		{
			List<Session> sessions = new List<Session>();
			foreach (EFCurrentSession session in ActiveSessions)
			{
				sessions.Add(new Session(session.Session));
			}
			return sessions;
		}

		private void UnhandledException(object sender, UnhandledExceptionEventArgs uex)
		{
			Exception ex = (Exception)uex.ExceptionObject;
			AddinLogger.Instance.Exception(ex);
		}

		/// <summary>
		/// Set as the options form's SCCallback. It returns an empty string when KeyStrokeAvilable
		/// accepts the shortcut, and otherwise returns the shortcut unchanged.
		/// </summary>
		private string CheckShortcuts(string shortcut)
		{
			if (KeyStrokeAvilable(shortcut))
			{
				return string.Empty;
			}

			return shortcut;
		}

		/// <summary>
		/// Ignores its argument and saves through the SearchOptionsForm singleton.
		/// </summary>
		private void UpdateShortcuts(SearchOptionsForm searchOptionsForm)
		{
			SearchOptionsForm.Instance.SaveShortcuts(true);
		}

		/// <summary>
		/// Resources becomes a submenu that holds the help, logs, support, product, about, contact
		/// and update items, grouped by separators.
		/// </summary>
		private void InitMainMenu()
		{
			m_miOptions = new Item(CommonStrings.OPTIONS, CommonIcons.Options_16, MifOptions);
			m_miDatabaseObjectSearch = new Item(GuiStrings.MIT_DATABASE_OBJECT_SEARCH,
						 Icons.DatabaseObjectSearch,
						 MifDatabaseObjectSerch);

			m_miDatabaseTextSearch = new Item(GuiStrings.MIT_DATABASE_TEXT_SEARCH,
						 Icons.DatabaseTextSearch,
						 MifDatabaseTextSerch);

			m_miViewDependencies = new Item(GuiStrings.MIT_VIEW_DEPENDENCIES,
						 Icons.ViewDependencies,
						 MifViewDependencies);

			m_miEditExtendedProperties = new Item(GuiStrings.MIT_EDIT_EXTENDED_PROPERTIES,
						 Icons.EditExtendedProperties,
						 MifEditExtendedPropeties);

			m_miSafeRename = new Item(GuiStrings.MIT_SAFE_RENAME,
						 Icons.SafeRename,
						 MifSafeRename);

			m_miResources = new Item(CommonStrings.RESOURCES);
			m_miHelp = new Item(CommonStrings.HELP, CommonIcons.Help_16, MifHelp);
			m_miSendLogs = new Item(CommonStrings.SEND_LOGS, CommonIcons.Send_logs_16, MifSendLogs);
			m_miSupportCenter = new Item(CommonStrings.SUPPORT_CENTER, CommonIcons.Support_center_16, MifSupportCenter);
			m_miProductPage = new Item(CommonStrings.PRODUCT_PAGE, CommonIcons.Product_Page_16, MifProductPage);
			m_miAbout = new Item(CommonStrings.ABOUT, CommonIcons.About_16, MifAbout);
			m_miContactUs = new Item(CommonStrings.CONTACT_US, CommonIcons.Contact_us_16, MifContactUs);
			m_miGetUpdates = new Item(CommonStrings.CHECK_FOR_UPDATES, CommonIcons.Check_updates_16, MifGetUpdates);
			m_miResources.Items.Add(m_miHelp);
			m_miResources.Items.Add(m_miSendLogs);
			m_miResources.Items.Add(m_miSupportCenter);
			m_miResources.Items.Add(m_miProductPage);
			m_miResources.Items.Add(Item.SEPARATOR);
			m_miResources.Items.Add(m_miAbout);
			m_miResources.Items.Add(Item.SEPARATOR);
			m_miResources.Items.Add(m_miContactUs);
			m_miResources.Items.Add(m_miGetUpdates);

			Menu.Add(this.m_miDatabaseObjectSearch);
			Menu.Add(this.m_miDatabaseTextSearch);
			Menu.Add(Item.SEPARATOR); 
			Menu.Add(this.m_miViewDependencies);
			Menu.Add(this.m_miSafeRename);
			Menu.Add(Item.SEPARATOR); 
			Menu.Add(this.m_miEditExtendedProperties);
			Menu.Add(Item.SEPARATOR); 
			Menu.Add(Item.SEPARATOR); 
			Menu.Add(this.m_miOptions);
			Menu.Add(Item.SEPARATOR); 
			Menu.Add(m_miResources);
		}

		/// <summary>
		/// Must run after InitMainMenu because it copies the m_mi items; InitializeMenuInternal
		/// keeps that order.
		/// </summary>
		private void InitObjectExplorerMenus()
		{
			m_oiDatabaseObjectSearch = m_miDatabaseObjectSearch.Copy();
			m_oiDatabaseTextSearch = m_miDatabaseTextSearch.Copy();
			m_oiViewDependencies = m_miViewDependencies.Copy();
			m_oiEditExtendedProperties = m_miEditExtendedProperties.Copy();
			m_oiSafeRename = m_miSafeRename.Copy();

			m_oiDatabaseObjectSearch.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
			m_oiDatabaseTextSearch.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
			m_oiViewDependencies.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
			m_oiEditExtendedProperties.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
			m_oiSafeRename.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;

			NodeMenu.Add(m_oiDatabaseObjectSearch);
			NodeMenu.Add(m_oiDatabaseTextSearch);
			NodeMenu.Add(m_oiViewDependencies);
			NodeMenu.Add(m_oiEditExtendedProperties);
			NodeMenu.Add(m_oiSafeRename);
		}

		/// <summary>
		/// A shortcut is assigned only when its check flag is set. An unchecked item keeps whatever
		/// shortcut it already has, which is empty after UnLoadShortcuts.
		/// </summary>
		private void LoadShortcuts()
		{
			PublicOptions publicOptions = ApplicationOptions.Instance.Public;
			if (publicOptions.ShortcutOptionsPublic.ObjectSearchCheck)
			{
				m_miDatabaseObjectSearch.Shortcut = publicOptions.ShortcutOptionsPublic.ObjectSearchLetter;
			}

			if (publicOptions.ShortcutOptionsPublic.TextSearchCheck)
			{
				m_miDatabaseTextSearch.Shortcut = publicOptions.ShortcutOptionsPublic.TextSearchLetter;
			}

			if (publicOptions.ShortcutOptionsPublic.VisualDepCheck)
			{
				m_miViewDependencies.Shortcut = publicOptions.ShortcutOptionsPublic.VisualDepLetter;
			}

			if (publicOptions.ShortcutOptionsPublic.EditExtendedCheck)
			{
				m_miEditExtendedProperties.Shortcut = publicOptions.ShortcutOptionsPublic.EditExtendedLetter;
			}

			if (publicOptions.ShortcutOptionsPublic.SmartRenameCheck)
			{
				m_miSafeRename.Shortcut = publicOptions.ShortcutOptionsPublic.SmartRenameLetter;
			}
		}

		private void UnLoadShortcuts()
		{
			m_miDatabaseObjectSearch.Shortcut = string.Empty;
			m_miDatabaseTextSearch.Shortcut = string.Empty;
			m_miViewDependencies.Shortcut = string.Empty;
			m_miEditExtendedProperties.Shortcut = string.Empty;
			m_miSafeRename.Shortcut = string.Empty;
		}

		/// <summary>
		/// Shortcuts are cleared while the options dialog runs and then reloaded. For example, if
		/// the view-dependencies check is switched off in the dialog, UnLoadShortcuts has already
		/// cleared that item and LoadShortcuts skips it, so the item ends with no shortcut.
		/// </summary>
		private void MifOptions(Item item)
		{
			UnLoadShortcuts();
			m_searchIntegrator.Options();
			LoadShortcuts();
		}

		/// <summary>
		/// Each click creates a new form and a separate window. The window id is a new GUID in
		/// braced "B" format, so ids never repeat.
		/// </summary>
		private void MifDatabaseObjectSerch(Item item)
		{
			DatabaseObjectSearchForm objectSearchForm = m_searchIntegrator.DatabaseObjectSearch();
			AssignObjectSearchEvents(objectSearchForm);

			AddinWindow window = NewAddinWindow(GuiStrings.MIT_DATABASE_OBJECT_SEARCH, Guid.NewGuid().ToString("B"), objectSearchForm);

			// With no Object Explorer selection, the window is still created, subscribed and
			// shown.
			window.Show(true);
		}

		private void MifDatabaseTextSerch(Item item)
		{
			DatabaseTextSearchForm textSearchForm = m_searchIntegrator.DatabaseTextSearch();
			AssignTextSearchEvents(textSearchForm);

			AddinWindow window = NewAddinWindow(GuiStrings.MIT_DATABASE_TEXT_SEARCH, Guid.NewGuid().ToString("B"), textSearchForm);

			window.Show(true);
		}

		/// <summary>
		/// Removing the handlers first means that assigning twice to the same form does not add
		/// duplicate subscriptions. Removing a handler that was never added has no effect.
		/// </summary>
		private void AssignObjectSearchEvents(DatabaseObjectSearchForm databaseObjectSearch)
		{
			DeassignObjectSearchEvents(databaseObjectSearch);
			EFServerConnected += databaseObjectSearch.OnServerConnected;
			EFServerDisconnected += databaseObjectSearch.OnServerDisconnected;
		}

		private void DeassignObjectSearchEvents(DatabaseObjectSearchForm databaseObjectSearch)
		{
			EFServerConnected -= databaseObjectSearch.OnServerConnected;
			EFServerDisconnected -= databaseObjectSearch.OnServerDisconnected;
		}

		private void DeassignTextSearchEvents(DatabaseTextSearchForm databaseTextSearch)
		{
			EFServerConnected -= databaseTextSearch.OnServerConnected;
			EFServerDisconnected -= databaseTextSearch.OnServerDisconnected;
		}

		private void AssignTextSearchEvents(DatabaseTextSearchForm databaseTextSearch)
		{
			DeassignTextSearchEvents(databaseTextSearch);
			EFServerConnected += databaseTextSearch.OnServerConnected;
			EFServerDisconnected += databaseTextSearch.OnServerDisconnected;
		}

		private void MifViewDependencies(Item item)
		{
			m_searchIntegrator.ViewDependencies();
		}

		private void MifEditExtendedPropeties(Item item)
		{
			m_searchIntegrator.EditExtendedPropeties();
		}

		private void MifSafeRename(Item item)
		{
			m_searchIntegrator.SafeRename();
		}

		private void MifHelp(Item item)
		{
			m_searchIntegrator.Help();
		}

		private void MifSendLogs(Item item)
		{
			m_searchIntegrator.SendLogs();
		}

		private void MifSupportCenter(Item item)
		{
			m_searchIntegrator.SupportCenter();
		}

		private void MifProductPage(Item item)
		{
			m_searchIntegrator.ProductPage();
		}

		private void MifAbout(Item item)
		{
			m_searchIntegrator.About();
		}

		private void MifContactUs(Item item)
		{
			m_searchIntegrator.ContactUs();
		}

		private void MifGetUpdates(Item item)
		{
			m_searchIntegrator.CheckForUpdates(false);
		}

		/// <summary>
		/// Joins the IDE enum text and Version with no separator. LogFileName appends ".log" to the
		/// result.
		/// </summary>
		private string GetIdeVersion()
		{
			return IDE.ToString() + Version;
		}

		private string GetSettingsFolder()
		{
			// This yields LocalApplicationData\<CompanyName>\SelsaRenAddinsLogs.
			var publisherFolder = $"{IProductInfo.CompanyName}\\SelsaRenAddinsLogs";
			string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), publisherFolder);
			return appDataFolder;
		}

		public string LogFileName()
		{
			return $"{GetIdeVersion()}.log";
		}

		/// <summary>
		/// Returns null when nothing is selected or the selection has no session. When the node has
		/// no Parent object, only ParentName is filled in, and the parent schema and parent type
		/// stay null.
		/// </summary>
		private SqlNode GetActiveNode()
		{
			string type = null;
			string parentType = null;
			string parentSchema = null;
			string parentName = null;
			string schema = null;

			if (ObjectExplorer.SelectedSQLNode == null || ObjectExplorer.SelectedSQLNode.Session == null)
			{
				return null;
			}

			if (ObjectExplorer.SelectedSQLNode.Parent != null)
			{
				parentName = ObjectExplorer.SelectedSQLNode.Parent.Name;
				parentSchema = ObjectExplorer.SelectedSQLNode.Parent.Schema;
				parentType = ObjectExplorer.SelectedSQLNode.Parent.Type;
			}
			else
			{
				parentName = ObjectExplorer.SelectedSQLNode.ParentName;
			}

			type = ObjectExplorer.SelectedSQLNode.Type;
			schema = ObjectExplorer.SelectedSQLNode.Schema;

			return new SqlNode(ObjectExplorer.SelectedSQLNode.Name,
				schema,
				parentName,
				parentSchema,
				type,
				parentType,
				new Session(ObjectExplorer.SelectedSQLNode.Session.Session));
		}

		/// <summary>
		/// The session is rebuilt with Guid.Empty as its IDE guid. The selection changes only when
		/// GetNode finds a matching node; otherwise the call does nothing.
		/// </summary>
		private void SetActiveNode(SqlNode node)
		{
			if (node == null)
			{
				return;
			}

			EFCurrentSession session = new EFCurrentSession(node.Session.CurrentSession, Guid.Empty);

			SQLNode selectNode = ObjectExplorer.GetNode(session, node.Type, node.SchemaName, node.ObjectName, node.ParentName);

			if (selectNode != null)
			{
				ObjectExplorer.SelectedSQLNode = selectNode;
			}
		}

		/// <summary>
		/// A non-empty ServerType is parsed as a GUID, and a string that is not in GUID format
		/// makes the Guid constructor throw a FormatException. When no session is given, a default
		/// EFCurrentSession is used.
		/// </summary>
		private void NewQueryWindow(string caption = "", string content = "", Session session = null)
		{
			if (session != null)
			{
				Guid ideGuid = Guid.Empty;
				if (!string.IsNullOrEmpty(session.ServerType))
				{
					ideGuid = new Guid(session.ServerType);
				}
				OpenNewQuery(caption, content, new EFCurrentSession(session.CurrentSession, ideGuid));
			}
			else
			{
				OpenNewQuery(caption, content, new EFCurrentSession());
			}
		}

		/// <summary>
		/// SSMS provides the type through SelectedNodeType. Other IDEs read it from
		/// SelectedSQLNode, and with no selected node the item's visibility is left unchanged.
		/// </summary>
		private void SetObjectExplorerMenuItemsVisibility(object s, EventArgs e)
		{
			ServerObjectType type = default(ServerObjectType);

			if (s == null || ObjectExplorer == null)
			{
				return;
			}

			if (!(s is Item curItem))
			{
				return;
			}

			if (IDE == IDE.SSMS)
			{
				type = ObjectExplorer.SelectedNodeType;
			}
			else
			{
				SQLNode curSqlNode = ObjectExplorer.SelectedSQLNode;
				if (curSqlNode == null)
				{
					return;
				}

				type = curSqlNode.ObjType;
			}

			// Items are identified by their displayed Text, so these four commands are always
			// shown.
			if (string.Equals(curItem.Text, GuiStrings.MIT_DATABASE_OBJECT_SEARCH) ||
				string.Equals(curItem.Text, GuiStrings.MIT_DATABASE_TEXT_SEARCH) ||
				string.Equals(curItem.Text, GuiStrings.MIT_VIEW_DEPENDENCIES) ||
				string.Equals(curItem.Text, GuiStrings.MIT_EDIT_EXTENDED_PROPERTIES))
			{
				curItem.Visible = true;
				return;
			}

			if (string.Equals(curItem.Text, GuiStrings.MIT_SAFE_RENAME))
			{
				// Safe Rename is shown only for these four object types. For example, a selected
				// Table shows it, while any other type hides it.
				curItem.Visible = type == ServerObjectType.StoredProcedure ||
								  type == ServerObjectType.UserDefinedFunction ||
								  type == ServerObjectType.Table ||
								  type == ServerObjectType.View;
			}
		}

		/// <summary>
		/// Relays the host's server events to subscribed forms. With no subscribers, the
		/// null-conditional call makes this a no-op.
		/// </summary>
		private void OnServerConnected(EFCurrentSession efSession)
		{
			EFServerConnected?.Invoke(new Session(efSession.Session));
		}

		private void OnSererDisconnected(EFCurrentSession efSession)
		{
			EFServerDisconnected?.Invoke(new Session(efSession.Session));
		}
	}
}
