/*
 * Hosts the refactoring add-in inside the query IDE, building the add-in's menus and turning their
 * clicks into calls on an AddinIntegrator. The integrator is built when the main window shows and
 * gets delegates for reading and writing the active query text, caret, selection, tab size, error
 * markers, shortcuts and sessions, so it never touches the IDE itself. Profile and language
 * submenus are rebuilt from the integrator's lists, and shortcuts come from ApplicationOptions.
 * Toolbar visibility, theme name and Azure interactive client id and redirect url are kept in
 * ApplicationOptions. Object Explorer item visibility is worked out from the selected node type
 * each time the IDE queries it.
 */
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Logging.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
namespace SelsaRen.Refactor.Addin
{
	/// <summary>
	/// Many members (Toolbars, Menu, NodeMenu, QueryMenus, ActiveQueryWindow, ObjectExplorer,
	/// Theme, IDE, Version and the On* events) come from the Wrapper base class.
	/// </summary>
	public class Addin : Wrapper
	{
		/// <summary>
		/// HighlightErrors turns this and any other color but green, blue or purple into the red
		/// marker box.
		/// </summary>
		private const KnownColor DEFAULT_ERROR_COLOR = KnownColor.Red;
		private readonly Guid m_cmdSetGuid = new Guid("0bea32a0-f63a-4e3e-bc5a-8262adbd9915");
		private readonly Guid m_wrapperGuid = new Guid("900E16A0-CFBC-4C8A-8F1C-D1DB50E92948");
		private AddinIntegrator m_refactorIntegrator;
		private Theme m_theme;

		public override uint ProductSupportedIde => 8188u;

		public override IProductInfo ProductInfo => AddinInfo.Instance;

		public override Guid CmdSetGuid => m_cmdSetGuid;

		public override Guid WrapperGuid
		{
			get { return m_wrapperGuid; }
		}

		/// <summary>
		/// Subscribes to IDE events and points both loggers at one file, named from the IDE and its
		/// version, inside the local application-data folder.
		/// </summary>
		public override void Initialize()
		{
			OnMainWindowShow += MainWindowShow;
			OnUnhandledException += UnhandledException;
			QueryWindow.OnKeyPress += QueryWindowOnKeyPress;
			SelsaRen.Common.Extensibility.Windows.Window.OnInit += OnQueryOpen;
			QueryWindow.OnNewConnectionForScript += OnNewConnectionForScript;

			AddinLogger.LogFileName = LogFileName();
			AddinLogger.LogFolder = GetSettingsFolder();

			Logger.LogFileName = LogFileName();
			Logger.LogFolder = GetSettingsFolder();
		}

		/// <summary>
		/// InitMainMenu must run first, because the toolbar, Object Explorer and query-menu
		/// builders copy the Item fields it creates. InitQueryMenus creates m_qiFormatSql, which
		/// UpdateFormatSqlMenu clears and fills.
		/// </summary>
		protected override void InitializeMenuInternal()
		{
			InitMainMenu();
			InitToolBar();
			InitObjectExplorerMenus();
			InitQueryMenus();

			OnStartup += OnStartUpCompleted;
			OnShutdown += OnDisconnection;
		}

		/// <summary>
		/// Applies the saved toolbar visibility to each toolbar whose text contains "Refactor",
		/// touching Visible only when it differs. It then reloads the cached Azure interactive
		/// client id and redirect url from the public options.
		/// </summary>
		private void OnStartUpCompleted()
		{
			if (Toolbars.Count > 0)
			{
				foreach (Item tb in Toolbars)
				{
					if (tb.Text.Contains("Refactor"))
					{
                        if (tb.Visible != ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarVisibilitySSMS)
                        {
                            tb.Visible = ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarVisibilitySSMS;
                        }
					}
				}
			}

            AzureInteractiveClientId = ApplicationOptions.Instance.Public.AzureInteractiveClientId;
            AzureInteractiveRedirectUrl = ApplicationOptions.Instance.Public.AzureInteractiveRedirectUrl;
		}

		/// <summary>
		/// Mirrors OnStartUpCompleted on shutdown: writes back the visibility of each "Refactor"
		/// toolbar and saves the options once for every matching toolbar. It also drops the theme
		/// handler added in MainWindowShow.
		/// </summary>
		private void OnDisconnection()
		{
			OnThemeChanged -= RefactorThemeChanged;

			if (Toolbars.Count > 0)
			{
				foreach (Item tb in Toolbars)
				{
					if (tb.Text.Contains("Refactor"))
					{
						ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarVisibilitySSMS = tb.Visible;
                        ApplicationOptions.Instance.Save();
					}
				}
			}
		}

		/// <summary>
		/// Builds the integrator with delegates for every IDE operation it needs. The integrator
		/// must come first, because UpdateFormatSqlMenu and UpdateLangaugesMenu read its Profiles
		/// and Languages lists. Any exception is logged and swallowed, so the steps after the
		/// failing one are skipped.
		/// </summary>
		private void MainWindowShow()
		{
			try
			{
				m_refactorIntegrator = new AddinIntegrator(MainWindow,
					GetActiveNode,
					GetActiveCode,
					SetActiveCode,
					GetAllCode,
					ActiveQuerySesstion,
					NewQueryWindow,
					GoToPositionInQuery,
					GetKeyboardCursorPosition,
					GetActiveQueryWindowEndLocation,
					GetSelectionStart,
					GetSelectionEnd,
					SetTabsSize,
					HighlightErrors,
					SetShortcuts, 
					KeyStrokeAvilable);

				// Caching the current theme before subscribing lets RefactorThemeChanged ignore a
				// notification that repeats it.
				m_theme = Theme;
				OnThemeChanged += RefactorThemeChanged;

				SetShortcuts();
				UpdateFormatSqlMenu();
				UpdateLangaugesMenu();
				ApplyTheme(Theme);

				OnServerConnect += OnServerConnected;
                // Unlike OnQueryOpen and OnStartUpCompleted, these two values are read from
                // ApplicationOptions.Instance itself, not from its Public section.
                AzureInteractiveClientId = ApplicationOptions.Instance.AzureInteractiveClientId;
                AzureInteractiveRedirectUrl = ApplicationOptions.Instance.AzureInteractiveRedirectUrl;

                // Reached only when every step above succeeded.
                NeedMvoCheck = false;
            }
            catch (System.Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}
		}

		/// <summary>
		/// Stores the Azure interactive client id and redirect url from the first
		/// ActiveDirectoryInteractive connection while none is cached yet. It updates both the
		/// saved options and the cached properties, so later connections keep the first values.
		/// </summary>
		private void OnServerConnected(EFCurrentSession obj)
		{
			if (AzureInteractiveClientId == string.Empty && obj.Session.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
			{
                ApplicationOptions.Instance.AzureInteractiveClientId = obj.Session.AzureInteractive.ClientId;
                ApplicationOptions.Instance.AzureInteractiveRedirectUrl = obj.Session.AzureInteractive.RedirectUrl;
                ApplicationOptions.Instance.Save();

                AzureInteractiveClientId = obj.Session.AzureInteractive.ClientId;
                AzureInteractiveRedirectUrl = obj.Session.AzureInteractive.RedirectUrl;
            }
		}

		private void UnhandledException(object sender, UnhandledExceptionEventArgs uex)
		{
			// The cast assumes the thrown object is an Exception, and the handler only logs it.
			Exception ex = (Exception) uex.ExceptionObject;
			AddinLogger.Instance.Exception(ex);
		}

		/// <summary>
		/// After each key press in a query window, CheckMarkers drops the error marker under the
		/// caret, if any.
		/// </summary>
		private void QueryWindowOnKeyPress(QueryWindow queryWindow, string text)
		{
			CheckMarkers(queryWindow);
		}

		/// <summary>
		/// Runs on every window init and refreshes the cached Azure values from the public options,
		/// so a value saved since startup is picked up.
		/// </summary>
		void OnQueryOpen(SelsaRen.Common.Extensibility.Windows.Window window)
		{
            AzureInteractiveClientId = ApplicationOptions.Instance.Public.AzureInteractiveClientId;
            AzureInteractiveRedirectUrl = ApplicationOptions.Instance.Public.AzureInteractiveRedirectUrl;
		}

		/// <summary>
		/// Fills the public Azure options from the script's session only while the saved client id
		/// is empty, whatever the session's authentication method. Once a value is saved, later
		/// sessions do not change it.
		/// </summary>
		void OnNewConnectionForScript(object window, EFCurrentSession currentSession)
		{
			if (ApplicationOptions.Instance.Public.AzureInteractiveClientId == string.Empty)
			{
				ApplicationOptions.Instance.Public.AzureInteractiveClientId = currentSession.Session.AzureInteractive.ClientId;
				ApplicationOptions.Instance.Public.AzureInteractiveRedirectUrl = currentSession.Session.AzureInteractive.RedirectUrl;
				ApplicationOptions.Instance.Save();
			}
		}

		/// <summary>
		/// Creates every main-menu Item with its handler, then nests the submenus and adds the
		/// top-level order to Menu. The two items built with the five-argument form ending in true
		/// (Copy Code As and Format SQL by profile) have no handler. Their children are filled
		/// later by UpdateLangaugesMenu and UpdateFormatSqlMenu.
		/// </summary>
		private void InitMainMenu()
		{
			m_miOptions = new Item(GuiStrings.MIT_OPTIONS,
				IconsExtensions.Small(Icons.CogBlue),
				MifOptions);

			m_miSafeRename = new Item(GuiStrings.MIT_SAFE_RENAME,
				IconsExtensions.Small(Icons.ABCCheck),
				MifSafeRename);

			// Filled with one child per language by UpdateLangaugesMenu.
			m_miCopyCodeAs = new Item(GuiStrings.MIT_COPY_CODE_AS, null, null, string.Empty, true);

			// Added at the end of the Copy Code As submenu by UpdateLangaugesMenu, not to Menu
			// directly.
			m_miCustomizeLanguages = new Item(GuiStrings.MIT_CUSTOMIZE_LANGUAGES, null, MifCustomizeLanguages);

			m_miUnusedVariablesAndParameters = new Item(GuiStrings.MIT_UNUSED_VARIABLES_AND_PARAMETERS,
				IconsExtensions.Small(Icons.DatabaseColumnDelete),
				MifUnusedVariablesAndParameters);

			m_miWildcardExpansion = new Item(GuiStrings.MIT_WILDCARD_EXPANSION,
				IconsExtensions.Small(Icons.DatabaseRelationship),
				MifWildcardExpansion);

			m_miQualifyObjectNames = new Item(GuiStrings.MIT_QUALIFY_OBJECT_NAMES,
				IconsExtensions.Small(Icons.FolderHorizontalTree),
				MifQualifayObjectNames);

			m_miObjectRefactors = new Item(GuiStrings.MIT_OBJECT_REFACTORS);

			m_miSplitTable = new Item(GuiStrings.MIT_SPLIT_TABLE,
				IconsExtensions.Small(Icons.DatabaseTableDelete),
				MifSplitTable);

			m_miAddSurrogageKey = new Item(GuiStrings.MIT_ADD_SURROGATE_KEY,
				IconsExtensions.Small(Icons.BoxKeyForeign),
				MifAddSurrogateKey);

			m_miChangeParameters = new Item(GuiStrings.MIT_CHANGE_PARAMETERS,
				IconsExtensions.Small(Icons.DatabaseTableColumn),
				MifChangeParameters);

			m_miReplaceOneToManyRelationship = new Item(GuiStrings.MIT_REPLACE_ONE_TO_MANY,
				IconsExtensions.Small(Icons.DatabaseAlter),
				MifReplaceOneToManyRelationship);

			m_miEncapsulateCodeAs = new Item(GuiStrings.MIT_ENCAPSULATE_CODE_AS);

			m_miEncapsulateCodeAsStoredProcedure = new Item(GuiStrings.MIT_STORED_PRODECURE, null,
				MifEncapsulateCodeAsStoredProcedure);

			m_miEncapsulateCodeAsScalarInlineFunction = new Item(GuiStrings.MIT_SCALAR_INLINE_FUNCTION, null,
				MifEncapsulateCodeAsScalarInlineFunction);

			m_miEncapsulateCodeAsTableInlineFunction = new Item(GuiStrings.MIT_TABLE_INLINE_FUNCTION, null,
				MifEncapsulateCodeAsTableInlineFunction);

			m_miEncapsulateCodeAsView = new Item(GuiStrings.MIT_VIEW, null, MifEncapsulateCodeAsView);

			// Filled with one child per formatting profile by UpdateFormatSqlMenu.
			m_miFormatSqlByProfile = new Item(GuiStrings.MIT_FORMAT_SQL_BY_PROFILE, null, null, "", true);

			// This literal is the item's initial shortcut. SetShortcuts replaces it when the
			// FormatSql check is on.
			m_miFormatSql = new Item(GuiStrings.MIT_FORMAT_SQL,
				IconsExtensions.Small(Icons.Json),
				MifFormatSql,
				"Ctrl+Shift+Alt+F");

			m_miOtherFormatting = new Item(GuiStrings.MIT_OTHER_FORMATTING);

			m_miFormatSqlObjects = new Item(GuiStrings.MIT_FORMAT_SQL_OBJECTS, null, MifFormatSqlObjects);

			m_miFormatSqlScripts = new Item(GuiStrings.MIT_FORMAT_SQL_SCRIPTS, null, MifFormatSqlScripts);

			m_miObfuscateSql = new Item(GuiStrings.MIT_OBFUSCATE_SQL,
				IconsExtensions.Small(Icons.Lock),
				MifObfuscateSql);

			m_miResources = new Item(GuiStrings.MIT_RESOURCES);

			m_miHelp = new Item(GuiStrings.MIT_HELP,
				IconsExtensions.Small(Icons.Help),
				MifHelp);

			m_miSendLogs = new Item(GuiStrings.MIT_SEND_LOGS,
				IconsExtensions.Small(Icons.MailBinder),
				MifSendLogs);

			m_miSupportCenter = new Item(GuiStrings.MIT_SUPPORT_CENTER,
				IconsExtensions.Small(Icons.Reports),
				MifSupportCenter);

			m_miProductPage = new Item(GuiStrings.MIT_PRODUCT_PAGE,
				IconsExtensions.Small(Icons.ProductPage),
				MifProductPage);

			m_miAbout = new Item(GuiStrings.MIT_ABOUT, null, MifAbout);

			m_miContactUs = new Item(GuiStrings.MIT_CONTACT_US,
				IconsExtensions.Small(Icons.ContactFlat),
				MifContactUs);

			m_miGetUpdates = new Item(GuiStrings.MIT_GET_UPDATES,
				IconsExtensions.Small(Icons.Update),
				MifGetUpdates);

			// Item.SEPARATOR is added several times, so the menus must accept the same separator
			// instance more than once.
			m_miResources.Items.Add(m_miHelp);
			m_miResources.Items.Add(m_miSendLogs);
			m_miResources.Items.Add(m_miSupportCenter);
			m_miResources.Items.Add(m_miProductPage);
			m_miResources.Items.Add(Item.SEPARATOR);
			m_miResources.Items.Add(m_miAbout);
			m_miResources.Items.Add(m_miContactUs);
			m_miResources.Items.Add(Item.SEPARATOR);
			m_miResources.Items.Add(m_miGetUpdates);

			m_miObjectRefactors.Items.Add(m_miSplitTable);
			m_miObjectRefactors.Items.Add(m_miAddSurrogageKey);
			m_miObjectRefactors.Items.Add(m_miChangeParameters);
			m_miObjectRefactors.Items.Add(m_miReplaceOneToManyRelationship);

			m_miOtherFormatting.Items.Add(m_miFormatSqlObjects);
			m_miOtherFormatting.Items.Add(m_miFormatSqlScripts);
			m_miOtherFormatting.Items.Add(m_miObfuscateSql);

			m_miEncapsulateCodeAs.Items.Add(m_miEncapsulateCodeAsStoredProcedure);
			m_miEncapsulateCodeAs.Items.Add(m_miEncapsulateCodeAsScalarInlineFunction);
			m_miEncapsulateCodeAs.Items.Add(m_miEncapsulateCodeAsTableInlineFunction);
			m_miEncapsulateCodeAs.Items.Add(m_miEncapsulateCodeAsView);

			// Top-level order of the add-in menu: rename and object refactors, then formatting and
			// code tools, then options, then resources.
			Menu.Add(m_miSafeRename);
			Menu.Add(m_miObjectRefactors);
			Menu.Add(Item.SEPARATOR);
			Menu.Add(m_miFormatSql);
			Menu.Add(m_miFormatSqlByProfile);
			Menu.Add(m_miOtherFormatting);
			Menu.Add(m_miCopyCodeAs);
			Menu.Add(m_miUnusedVariablesAndParameters);
			Menu.Add(m_miEncapsulateCodeAs);
			Menu.Add(m_miWildcardExpansion);
			Menu.Add(m_miQualifyObjectNames);
			Menu.Add(Item.SEPARATOR);
			Menu.Add(m_miOptions);
			Menu.Add(Item.SEPARATOR);
			Menu.Add(m_miResources);
		}

		/// <summary>
		/// The toolbar gets its own Format SQL item plus copies of three main-menu items.
		/// </summary>
		private void InitToolBar()
		{
			m_tiSelsaRen = new Item($"{ProductInfo.ProductName} Toolbar");

			m_tiSelsaRen.Items.Add(new Item(GuiStrings.MIT_FORMAT_SQL,
				IconsExtensions.Small(Icons.Json),
				MifFormatSql));
			m_tiSelsaRen.Items.Add(m_miQualifyObjectNames.Copy());
			m_tiSelsaRen.Items.Add(m_miWildcardExpansion.Copy());
			m_tiSelsaRen.Items.Add(m_miUnusedVariablesAndParameters.Copy());

			Toolbars.Add(m_tiSelsaRen);
		}

		/// <summary>
		/// Prefixes group the Items: m_mi for the main menu, m_ti for the toolbar, m_oi for Object
		/// Explorer copies, m_qi for the query-window menu.
		/// </summary>
		private Item m_miSplitTable;
		private Item m_miSafeRename;
		private Item m_miAddSurrogageKey;
		private Item m_miChangeParameters;
		private Item m_miReplaceOneToManyRelationship;
		private Item m_miFormatSqlByProfile;
		private Item m_miFormatSql;
		private Item m_miFormatSqlObjects;
		private Item m_miFormatSqlScripts;
		private Item m_miObfuscateSql;
		private Item m_miCopyCodeAs;
		private Item m_miCustomizeLanguages;
		private Item m_miUnusedVariablesAndParameters;
		private Item m_miEncapsulateCodeAs;
		private Item m_miEncapsulateCodeAsStoredProcedure;
		private Item m_miEncapsulateCodeAsScalarInlineFunction;
		private Item m_miEncapsulateCodeAsTableInlineFunction;
		private Item m_miEncapsulateCodeAsView;
		private Item m_miWildcardExpansion;
		private Item m_miQualifyObjectNames;
		private Item m_miOptions;
		private Item m_miResources;
		private Item m_miHelp;
		private Item m_miSendLogs;
		private Item m_miSupportCenter;
		private Item m_miProductPage;
		private Item m_miAbout;
		private Item m_miContactUs;
		private Item m_miGetUpdates;
		private Item m_miObjectRefactors;
		private Item m_miOtherFormatting;
		private Item m_tiSelsaRen;
		private Item m_oiFormatSqlObjects;
		private Item m_oiSplitTable;
		private Item m_oiSafeRename;
		private Item m_oiAddSurrogageKey;
		private Item m_oiReplaceOneToManyReplationship;
		private Item m_oiChangeParameters;
		private Item m_qiFormatSql;

		/// <summary>
		/// Object Explorer items are copies of the main-menu items, all sharing one OnQueryStatus
		/// handler. That handler tells them apart by their text, so each copy keeps its source
		/// item's text.
		/// </summary>
		private void InitObjectExplorerMenus()
		{
			m_oiFormatSqlObjects = m_miFormatSqlObjects.Copy();
			m_oiSplitTable = m_miSplitTable.Copy();
			m_oiSafeRename = m_miSafeRename.Copy();
			m_oiAddSurrogageKey = m_miAddSurrogageKey.Copy();
			m_oiReplaceOneToManyReplationship = m_miReplaceOneToManyRelationship.Copy();
			m_oiChangeParameters = m_miChangeParameters.Copy();

			m_oiFormatSqlObjects.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
			m_oiSplitTable.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
			m_oiAddSurrogageKey.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
			m_oiReplaceOneToManyReplationship.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
			m_oiSafeRename.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
			m_oiChangeParameters.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;

			NodeMenu.Add(m_oiFormatSqlObjects);
			NodeMenu.Add(m_oiSafeRename);
		}

		/// <summary>
		/// Query-window context menu: a copy of Format SQL and a separate by-profile item that
		/// UpdateFormatSqlMenu fills like m_miFormatSqlByProfile.
		/// </summary>
		private void InitQueryMenus()
		{
			QueryMenus.Add(m_miFormatSql.Copy());
			m_qiFormatSql = new Item(GuiStrings.MIT_FORMAT_SQL_BY_PROFILE, null, null, "", true);
			QueryMenus.Add(m_qiFormatSql);
		}

		/// <summary>
		/// Assigns a shortcut only where its Check flag is set; an unchecked item keeps whatever
		/// shortcut it already has. It is also handed to the integrator as a delegate, so the
		/// integrator can re-apply shortcuts.
		/// </summary>
		private void SetShortcuts()
		{
			var o = ApplicationOptions.Instance.Public;

			if (o.ShortcutOptionsPublic.CheckAddKey)
			{
				m_miAddSurrogageKey.Shortcut = o.ShortcutOptionsPublic.AddKey;
			}

			if (o.ShortcutOptionsPublic.CheckChangeParameters)
			{
				m_miChangeParameters.Shortcut = o.ShortcutOptionsPublic.ChangeParameters;
			}

			if (o.ShortcutOptionsPublic.CheckEncapsulateView)
			{
				m_miEncapsulateCodeAsView.Shortcut = o.ShortcutOptionsPublic.EncapsulateView;
			}

			if (o.ShortcutOptionsPublic.CheckExpandWildcards)
			{
				m_miWildcardExpansion.Shortcut = o.ShortcutOptionsPublic.ExpandWildcards;
			}

			if (o.ShortcutOptionsPublic.CheckFindUnused)
			{
				m_miUnusedVariablesAndParameters.Shortcut = o.ShortcutOptionsPublic.FindUnused;
			}

			if (o.ShortcutOptionsPublic.CheckFormatFiles)
			{
				m_miFormatSqlScripts.Shortcut = o.ShortcutOptionsPublic.FormatFiles;
			}

			if (o.ShortcutOptionsPublic.CheckFormatObjects)
			{
				m_miFormatSqlObjects.Shortcut = o.ShortcutOptionsPublic.FormatObjects;
			}

			if (o.ShortcutOptionsPublic.CheckObfuscation)
			{
				m_miObfuscateSql.Shortcut = o.ShortcutOptionsPublic.Obfuscate;
			}

			if (o.ShortcutOptionsPublic.CheckQualifyName)
			{
				m_miQualifyObjectNames.Shortcut = o.ShortcutOptionsPublic.QualifyName;
			}

			if (o.ShortcutOptionsPublic.CheckReplaceRelationship)
			{
				m_miReplaceOneToManyRelationship.Shortcut = o.ShortcutOptionsPublic.ReplaceRelationship;
			}

			if (o.ShortcutOptionsPublic.CheckScalarInline)
			{
				m_miEncapsulateCodeAsScalarInlineFunction.Shortcut = o.ShortcutOptionsPublic.ScalarInline;
			}

			if (o.ShortcutOptionsPublic.CheckSmartRename)
			{
				m_miSafeRename.Shortcut = o.ShortcutOptionsPublic.SmartRename;
			}

			if (o.ShortcutOptionsPublic.CheckSplitTable)
			{
				m_miSplitTable.Shortcut = o.ShortcutOptionsPublic.SplitTable;
			}

			if (o.ShortcutOptionsPublic.CheckStoredProcedure)
			{
				m_miEncapsulateCodeAsStoredProcedure.Shortcut = o.ShortcutOptionsPublic.StoredProcedure;
			}

			if (o.ShortcutOptionsPublic.CheckTableInline)
			{
				m_miEncapsulateCodeAsTableInlineFunction.Shortcut = o.ShortcutOptionsPublic.TableInline;
			}

			if (o.ShortcutOptionsPublic.CheckFormatSql)
			{
				m_miFormatSql.Shortcut = o.ShortcutOptionsPublic.FormatSql;
			}
		}

		/// <summary>
		/// Empties the shortcuts of the fifteen items listed below. Combined with SetShortcuts,
		/// this leaves an item without a shortcut once its Check flag is off.
		/// </summary>
		private void ClearShortcuts()
		{
			m_miAddSurrogageKey.Shortcut = string.Empty;
			m_miChangeParameters.Shortcut = string.Empty;
			m_miEncapsulateCodeAsView.Shortcut = string.Empty;
			m_miWildcardExpansion.Shortcut = string.Empty;
			m_miUnusedVariablesAndParameters.Shortcut = string.Empty;
			m_miFormatSqlScripts.Shortcut = string.Empty;
			m_miFormatSqlObjects.Shortcut = string.Empty;
			m_miObfuscateSql.Shortcut = string.Empty;
			m_miQualifyObjectNames.Shortcut = string.Empty;
			m_miReplaceOneToManyRelationship.Shortcut = string.Empty;
			m_miEncapsulateCodeAsScalarInlineFunction.Shortcut = string.Empty;
			m_miSafeRename.Shortcut = string.Empty;
			m_miSplitTable.Shortcut = string.Empty;
			m_miEncapsulateCodeAsStoredProcedure.Shortcut = string.Empty;
			m_miEncapsulateCodeAsTableInlineFunction.Shortcut = string.Empty;
		}

		/// <summary>
		/// The Mif handlers below forward to m_refactorIntegrator, which is null until
		/// MainWindowShow has built it.
		/// </summary>
		private void MifSplitTable(Item item)
		{
			m_refactorIntegrator.SplitTable();
		}

		private void MifSafeRename(Item item)
		{
			m_refactorIntegrator.SafeRename();
		}

		private void MifAddSurrogateKey(Item item)
		{
			m_refactorIntegrator.AddSurrogateKey();
		}

		private void MifChangeParameters(Item item)
		{
			m_refactorIntegrator.ChangeParameters();
		}

		private void MifReplaceOneToManyRelationship(Item item)
		{
			m_refactorIntegrator.ReplaceOneToManyRelationship();
		}

		/// <summary>
		/// The clicked item's text is the language name. The info message appears only when
		/// CopyCodeAs reports success.
		/// </summary>
		private void MifCopyCodeAs(Item item)
		{
			if (m_refactorIntegrator.CopyCodeAs(item.Text))
			{
				AddinMessage.Instance.Info(MainWindow, @"Code is converted and set in clipboard");
			}
		}

		private void MifUnusedVariablesAndParameters(Item item)
		{
			m_refactorIntegrator.UnusedVariablesAndParameters();
		}

		private void MifWildcardExpansion(Item item)
		{
			m_refactorIntegrator.WildcardExpansion();
		}

		private void MifQualifayObjectNames(Item item)
		{
			m_refactorIntegrator.QualifayObjectNames();
		}

		private void MifEncapsulateCodeAsStoredProcedure(Item item)
		{
			m_refactorIntegrator.EncapsulateCodeAsStoredProcedure();
		}

		private void MifEncapsulateCodeAsScalarInlineFunction(Item item)
		{
			m_refactorIntegrator.EncapsulateCodeAsScalarInlineFunction();
		}

		private void MifEncapsulateCodeAsTableInlineFunction(Item item)
		{
			m_refactorIntegrator.EncapsulateCodeAsTableInlineFunction();
		}

		private void MifEncapsulateCodeAsView(Item item)
		{
			m_refactorIntegrator.EncapsulateCodeAsView();
		}

		/// <summary>
		/// An empty profile name is passed here, whereas the by-profile items pass a name.
		/// </summary>
		private void MifFormatSql(Item item)
		{
			m_refactorIntegrator.FormatSql(string.Empty);
		}

		/// <summary>
		/// Removes the " (Active)" suffix UpdateFormatSqlMenu adds to the active profile. For
		/// example, "Mine (Active)" has 13 characters, minus 9 for the suffix, so Remove(4) leaves
		/// "Mine".
		/// </summary>
		private void MifFormatSqlByProfile(Item item)
		{
			var profile = item.Text;
			if (profile.EndsWith("(Active)"))
			{
				profile = profile.Remove(item.Text.Length - " (Active)".Length);
			}

			m_refactorIntegrator.FormatSql(profile);
		}

		private void MifFormatSqlObjects(Item item)
		{
			m_refactorIntegrator.FormatSqlObjects();
		}

		private void MifFormatSqlScripts(Item item)
		{
			m_refactorIntegrator.FormatSqlScripts();
		}

		private void MifObfuscateSql(Item item)
		{
			m_refactorIntegrator.ObfuscateSql();
		}

		/// <summary>
		/// Shortcuts are cleared before the options dialog and re-applied after it, whatever the
		/// result. The profile menu is rebuilt only when Options returns true.
		/// </summary>
		private void MifOptions(Item item)
		{
			ClearShortcuts();
			if (m_refactorIntegrator.Options())
			{
				UpdateFormatSqlMenu();
			}

			SetShortcuts();
		}

		/// <summary>
		/// The language submenu is rebuilt only when CustomizeLanguages returns true.
		/// </summary>
		private void MifCustomizeLanguages(Item item)
		{
			if (m_refactorIntegrator.CustomizeLanguages())
			{
				UpdateLangaugesMenu();
			}
		}

		private void MifHelp(Item item)
		{
			m_refactorIntegrator.Help();
		}

		private void MifSendLogs(Item item)
		{
			m_refactorIntegrator.SendLogs();
		}

		private void MifSupportCenter(Item item)
		{
			m_refactorIntegrator.SupportCenter();
		}

		private void MifProductPage(Item item)
		{
			m_refactorIntegrator.ProductPage();
		}

		private void MifAbout(Item item)
		{
			m_refactorIntegrator.About();
		}

		private void MifContactUs(Item item)
		{
			m_refactorIntegrator.ContactUs();
		}

		private void MifGetUpdates(Item item)
		{
			m_refactorIntegrator.CheckForUpdates(false);
		}

		/// <summary>
		/// Skips the work when the IDE reports the theme already applied.
		/// </summary>
		private void RefactorThemeChanged(Theme theme)
		{
			if (m_theme == theme)
			{
				return;
			}

			m_theme = theme;
			ApplyTheme(m_theme);
		}

		/// <summary>
		/// Maps the IDE theme to a theme name stored in the options. Blue and any other value fall
		/// through to the Blue name. A throwaway XtraUserControl exists while Theming.ApplyThemes
		/// runs and is disposed right after.
		/// </summary>
		public void ApplyTheme(Theme theme)
		{
			switch (theme)
			{
				case Theme.Light:
					{
						ApplicationOptions.Instance.Theme = "Visual Studio 2013 Light";
						break;
					}
				case Theme.Dark:
					{
						ApplicationOptions.Instance.Theme = "Visual Studio 2013 Dark";
						break;
					}
				case Theme.Blue:
				default:
					{
						ApplicationOptions.Instance.Theme = "Visual Studio 2013 Blue";
						break;
					}
			}

			XtraUserControl x = new XtraUserControl();
			SelsaRen.Common.UI.Theming.ApplyThemes(ApplicationOptions.Instance);
			x.Dispose();
		}

		/// <summary>
		/// Plain concatenation of the IDE enum name and the version text, with no separator.
		/// </summary>
		private string GetIdeVersion()
		{
			return IDE.ToString() + Version.ToString();
		}

		/// <summary>
		/// Produces LocalApplicationData\SelsaRen\SelsaRenAddinsLogs, the same folder for every
		/// IDE.
		/// </summary>
		private string GetSettingsFolder()
		{
			string relativeRefactorLogFolder = string.Format(@"SelsaRen\{0}", "SelsaRenAddinsLogs");

			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				relativeRefactorLogFolder);
		}

		/// <summary>
		/// Gives one log file per IDE and version, for example "&lt;IDE&gt;&lt;Version&gt;.log",
		/// inside GetSettingsFolder.
		/// </summary>
		public string LogFileName()
		{
			return $"{GetIdeVersion()}.log";
		}

		/// <summary>
		/// This and the next three position getters fall back to Point(1, 1) when no query window
		/// is active.
		/// </summary>
		private Point GetKeyboardCursorPosition()
		{
			if (ActiveQueryWindow != null)
			{
				return ActiveQueryWindow.KeyboardCursorLocation;
			}
			return new Point(1, 1);
		}

		private Point GetSelectionStart()
		{
			if (ActiveQueryWindow != null)
			{
				return ActiveQueryWindow.SelectedTextBeginLocation;
			}
			return new Point(1, 1);
		}

		private Point GetSelectionEnd()
		{
			if (ActiveQueryWindow != null)
			{
				return ActiveQueryWindow.SelectedTextEndLocation;
			}
			return new Point(1, 1);
		}

		private Point GetActiveQueryWindowEndLocation()
		{
			if (ActiveQueryWindow != null)
			{
				return ActiveQueryWindow.EndLocation;
			}
			return new Point(1, 1);
		}

		/// <summary>
		/// Calls ChangeSession once when the window has no session, and returns null if it still
		/// has none. Otherwise it wraps the window's session in a new add-in Session.
		/// </summary>
		private Session ActiveQuerySesstion()
		{
			if (ActiveQueryWindow == null) return null;

			if (ActiveQueryWindow.Session == null)
			{
				ActiveQueryWindow.ChangeSession();
			}

			if (ActiveQueryWindow.Session == null) return null;

			return new Session(ActiveQueryWindow.Session.Session);
		}

		/// <summary>
		/// Returns null when nothing is selected or the selected node has no session. For index and
		/// constraint nodes, parentName comes from the grandparent, while parentSchema and
		/// parentType still come from the direct parent.
		/// </summary>
		private SqlNode GetActiveNode()
		{
			string type = null;
			string parentType = null;
			string parentSchema = null;
			string parentName = null;
			string schema = null;

			if (ObjectExplorer.SelectedSQLNode == null || ObjectExplorer.SelectedSQLNode.Session == null) return null;

			if (ObjectExplorer.SelectedSQLNode.Parent != null)
			{
				if (ObjectExplorer.SelectedNodeType == ServerObjectType.pTableIndex ||
					ObjectExplorer.SelectedNodeType == ServerObjectType.pTableConstraint)
				{
					parentName = ObjectExplorer.SelectedSQLNode.Parent.Parent.Name;
				}
				else
				{
					parentName = ObjectExplorer.SelectedSQLNode.Parent.Name;
				}
				parentSchema = ObjectExplorer.SelectedSQLNode.Parent.Schema;
				parentType = ObjectExplorer.SelectedSQLNode.Parent.Type;
			}

			type = ObjectExplorer.SelectedSQLNode.Type;
			schema = ObjectExplorer.SelectedSQLNode.Schema;

			return new SqlNode(ObjectExplorer.SelectedSQLNode.Name,
				schema, parentName, parentSchema, type, parentType, new Session(ObjectExplorer.SelectedSQLNode.Session.Session));
		}

		/// <summary>
		/// The whole window text regardless of selection, or null without an active query window.
		/// </summary>
		private string GetAllCode()
		{
			string code = null;
			if (ActiveQueryWindow != null)
			{
				code = ActiveQueryWindow.Text;
			}
			return code;
		}

		/// <summary>
		/// Returns the selection when there is one, otherwise the whole text. A failure while
		/// reading is logged and null is returned.
		/// </summary>
		private string GetActiveCode()
		{
			string code = null;
			if (ActiveQueryWindow != null)
			{
				try
				{
					if (string.IsNullOrEmpty(ActiveQueryWindow.SelectedText))
					{
						code = ActiveQueryWindow.Text;
					}
					else
					{
						code = ActiveQueryWindow.SelectedText;
					}
				}
				catch (Exception ex)
				{
					AddinLogger.Instance.Exception(ex);
				}

			}
			return code;
		}

		/// <summary>
		/// Replaces the selection when one exists, else the whole text, matching what GetActiveCode
		/// read. A null or empty value, or no active window, leaves the window untouched.
		/// </summary>
		private void SetActiveCode(string value)
		{
			if (ActiveQueryWindow == null || string.IsNullOrEmpty(value))
			{
				return;
			}

			if (!string.IsNullOrEmpty(ActiveQueryWindow.SelectedText))
			{
				ActiveQueryWindow.SelectedText = value;
			}
			else
			{
				ActiveQueryWindow.Text = value;
			}
		}

		/// <summary>
		/// This and GoToPositionInQuery use ActiveQueryWindow without a null check, so an active
		/// query window is required.
		/// </summary>
		private void SetTabsSize(int tabSize)
		{
			ActiveQueryWindow.TabSize = tabSize;
		}

		private void GoToPositionInQuery(Point position)
		{
			ActiveQueryWindow.KeyboardCursorLocation = position;
		}

		/// <summary>
		/// Opens a query bound to the given session, taking the server-type Guid from
		/// session.ServerType when present and the fixed Guid otherwise. new Guid throws
		/// FormatException on a non-Guid string. Without a session, a default EFCurrentSession is
		/// used.
		/// </summary>
		private void NewQueryWindow(string caption = "", string content = "", Session session = null)
		{
			if (session != null)
			{
				Guid sessionServerType = Guid.Empty;
				if (!string.IsNullOrEmpty(session.ServerType))
				{
					sessionServerType = new Guid(session.ServerType);
				}
				else
				{
					sessionServerType = new Guid("8c91a03d-f9b4-46c0-a305-b5dcc79ff907");
				}

				OpenNewQuery(caption, content, new EFCurrentSession(session.CurrentSession, sessionServerType));
			}
			else
			{
				OpenNewQuery(caption, content, new EFCurrentSession());
			}
		}

		/// <summary>
		/// Rebuilds both by-profile menus from m_refactorIntegrator.Profiles. The four names listed
		/// below go to the built-in group and all others to the custom group. The active index gets
		/// " (Active)" before sorting. For example, Profiles ["SelsaRen", "Mine", "Compact"] with
		/// ActiveProfileIndex 1 gives built-in ["Compact", "SelsaRen"] and custom ["Mine
		/// (Active)"].
		/// </summary>
		private void UpdateFormatSqlMenu()
		{
			m_miFormatSqlByProfile.ClearDynamicMenu();

			m_qiFormatSql.ClearDynamicMenu();

			var builtInProfiles = new List<string>();
			var customProfiles = new List<string>();

			for (int i = 0; i < m_refactorIntegrator.Profiles.Count; i++)
			{
				if (m_refactorIntegrator.Profiles[i] == "Compact" || m_refactorIntegrator.Profiles[i] == "SelsaRen"
					|| m_refactorIntegrator.Profiles[i] == "Extended" || m_refactorIntegrator.Profiles[i] == "MSDN SQL BOL")
				{
					builtInProfiles.Add(m_refactorIntegrator.Profiles[i] +
										(i == m_refactorIntegrator.ActiveProfileIndex ? " (Active)" : ""));
				}
				else
				{
					customProfiles.Add(m_refactorIntegrator.Profiles[i] +
									   (i == m_refactorIntegrator.ActiveProfileIndex ? " (Active)" : ""));
				}
			}

			builtInProfiles.Sort();
			customProfiles.Sort();

			for (int i = 0; i < builtInProfiles.Count; i++)
			{
				// Each query-menu entry is a copy of the main-menu entry, which is the one given
				// the OnClick handler here.
				var item = new Item(builtInProfiles[i]);
                item.OnClick += MifFormatSqlByProfile;
                m_miFormatSqlByProfile.Items.Add(item);
				m_qiFormatSql.Items.Add(item.Copy());
			}

			// The separator is added even when one of the groups is empty.
			m_miFormatSqlByProfile.Items.Add(Item.SEPARATOR);
			m_qiFormatSql.Items.Add(Item.SEPARATOR);

			for (int i = 0; i < customProfiles.Count; i++)
			{
				var item = new Item(customProfiles[i]);
                item.OnClick += MifFormatSqlByProfile;
                m_miFormatSqlByProfile.Items.Add(item);
				m_qiFormatSql.Items.Add(item.Copy());
			}
            m_miFormatSqlByProfile.RefreshDynamicMenu();
            m_qiFormatSql.RefreshDynamicMenu();
		}

		/// <summary>
		/// Rebuilds Copy Code As from m_refactorIntegrator.Languages. The first eight entries form
		/// the built-in group and the rest the custom group, each sorted on its own; with 11
		/// languages, that is 8 built-in and 3 custom. GetRange throws ArgumentException when fewer
		/// than eight languages exist.
		/// </summary>
		private void UpdateLangaugesMenu()
		{
			m_miCopyCodeAs.ClearDynamicMenu();

			var buitInLanguages = m_refactorIntegrator.Languages.GetRange(0, 8);
			buitInLanguages.Sort();

			var customLanguages = m_refactorIntegrator.Languages.GetRange(8, m_refactorIntegrator.Languages.Count - 8);
			customLanguages.Sort();

			foreach (string language in buitInLanguages)
			{
				Item item = new Item(language);
                item.OnClick += MifCopyCodeAs;
				m_miCopyCodeAs.Items.Add(item);

				// The Copy Code As default shortcut goes to the item matching DefaultLanguage, and
				// only while its Check flag is set.
				if (ApplicationOptions.Instance.Public.DefaultLanguage == language
					&& ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckCopyCodeAsDefault)
				{
					item.Shortcut = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CopyCodeAsDefault;
				}
			}

			m_miCopyCodeAs.Items.Add(Item.SEPARATOR);

			foreach (string language in customLanguages)
			{
				Item item = new Item(language);
                item.OnClick += MifCopyCodeAs;
				m_miCopyCodeAs.Items.Add(item);

				if (ApplicationOptions.Instance.Public.DefaultLanguage == language
					&& ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckCopyCodeAsDefault)
				{
					item.Shortcut = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CopyCodeAsDefault;
				}
			}

			m_miCopyCodeAs.Items.Add(Item.SEPARATOR);

			// Customize Languages always ends the submenu, after the second separator.
			m_miCopyCodeAs.Items.Add(m_miCustomizeLanguages);
            m_miCopyCodeAs.RefreshDynamicMenu();
        }

		/// <summary>
		/// Replaces all markers in the active window with one marker per error, all in one style
		/// chosen from the color. A null or empty list therefore just clears the markers.
		/// </summary>
		private void HighlightErrors(IList<SyntaxError> errors, KnownColor color)
		{
			if (ActiveQueryWindow != null)
			{
				ActiveQueryWindow.Markers.Clear();

				MarkerStyle markerStyle;
				if (color == KnownColor.Green)
				{
					markerStyle = MarkerStyle.MarkerStyleGreenBox;
				}
				else if (color == KnownColor.Blue)
				{
					markerStyle = MarkerStyle.MarkerStyleBlueBox;
				}
				else if (color == KnownColor.Purple)
				{
					markerStyle = MarkerStyle.MarkerStylePurpleBox;
				}
				else
				{
					markerStyle = MarkerStyle.MarkerStyleRedBox;
				}

				int offset = ActiveQueryWindow.SelectedTextBeginLocation.Y != 0 ? ActiveQueryWindow.SelectedTextBeginLocation.Y : 0;

				// No shift applies when nothing is selected or the selection is the whole text,
				// since then the whole text was checked.
				if (ActiveQueryWindow.SelectedText == ActiveQueryWindow.Text || ActiveQueryWindow.SelectedText == string.Empty)
				{
					offset = 0;
				}


				if (errors != null && errors.Count > 0)
				{
					foreach (SyntaxError error in errors)
					{
						Point begin = new Point(error.BeginLocation.Column, error.BeginLocation.Line + offset);
						Point end = new Point(error.EndLocation.Column, error.EndLocation.Line + offset);
						Marker marker = new Marker(begin, end, error.Message, markerStyle);

						ActiveQueryWindow.Markers.Add(marker);
					}
				}
			}
		}

		/// <summary>
		/// Removes at most one marker: the first whose start compares below the caret and whose
		/// end, widened by one column, compares at or above it. Removal waits until after the loop,
		/// so Markers is not changed while it is enumerated.
		/// </summary>
		private void CheckMarkers(QueryWindow queryWindow)
		{
			Marker markerToRemove = null;

			foreach (Marker marker in queryWindow.Markers)
			{
				Point endTmpLocation = new Point(marker.EndLocation.X + 1, marker.EndLocation.Y);

				if (QueryWindow.ComparePoint(marker.StartLocation, queryWindow.KeyboardCursorLocation) < 0 &&
					QueryWindow.ComparePoint(endTmpLocation, queryWindow.KeyboardCursorLocation) >= 0)
				{
					markerToRemove = marker;

					break;
				}
			}

			if (markerToRemove != null)
			{
				queryWindow.Markers.Remove(markerToRemove);
			}
		}

		/// <summary>
		/// Called for each Object Explorer item when the IDE queries its status. The item is
		/// recognised by its text, and its Visible flag is set from the selected node's type.
		/// </summary>
		private void SetObjectExplorerMenuItemsVisibility(object s, EventArgs e)
		{
			// pNone stays the type only if neither branch below assigns one, which hides every
			// item in the checks that follow.
			ServerObjectType type = ServerObjectType.pNone;

			if (s == null || ObjectExplorer == null) return;

			Item item = s as Item;
			if (item == null) return;

			string text = item.Text;

			// Outside the selsaRenComplete IDE, the node type comes from SelectedSQLNode. Any
			// failure reading it hides the item instead of letting the exception reach the menu
			// query.
			if (IDE == SelsaRen.Common.Extensibility.Enums.IDE.selsaRenComplete)
			{
				type = ObjectExplorer.SelectedNodeType;
			}
			else
			{
				try
				{
					SQLNode sqlObjectNode = ObjectExplorer.SelectedSQLNode;

					if (sqlObjectNode == null)
					{
						item.Visible = false;
						return;
					}

					type = sqlObjectNode.ObjType;
				}
				catch
				{
					item.Visible = false;
					return;
				}
			}

			// Formatting objects is offered only on a non-system database node.
			if (string.Equals(text, GuiStrings.MIT_FORMAT_SQL_OBJECTS))
			{
				if (type == ServerObjectType.pDatabase && !SqlHelper.IsSystemDatabase(ObjectExplorer.SelectedSQLNode.Database))
				{
					item.Visible = true;
				}
				else
				{
					item.Visible = false;
				}
			}
			else if (string.Equals(item.Text, GuiStrings.MIT_SPLIT_TABLE) || string.Equals(item.Text, GuiStrings.MIT_ADD_SURROGATE_KEY) || string.Equals(item.Text, GuiStrings.MIT_REPLACE_ONE_TO_MANY))
			{
				// Split table, add surrogate key and replace one-to-many apply to table nodes
				// only.
				item.Visible = type == ServerObjectType.pTable;
			}
			else if (string.Equals(item.Text, GuiStrings.MIT_SAFE_RENAME))
			{
				SQLNode node = ObjectExplorer.SelectedSQLNode;

				// Safe rename is offered for the listed table, index, constraint, view, function
				// and procedure types, and is hidden when the node is a system object.
				switch (type)
				{
					case ServerObjectType.pTable:
					case ServerObjectType.pTableIndex:
					case ServerObjectType.pTableConstraint:
					case ServerObjectType.pView:
					case ServerObjectType.pInlineFunction:
					case ServerObjectType.pScalarFunction:
					case ServerObjectType.pXmlFunction:
					case ServerObjectType.pStoredProcedure:
					case ServerObjectType.pSystemStoredProcedure:
						item.Visible = !node.IsSystemObject;
						break;
					default:
						item.Visible = false;
						break;
				}
			}
			else if (string.Equals(item.Text, GuiStrings.MIT_CHANGE_PARAMETERS))
			{
				// Change parameters is offered for inline functions, scalar functions and stored
				// procedures.
				switch (type)
				{
					case ServerObjectType.pInlineFunction:
					case ServerObjectType.pScalarFunction:
					case ServerObjectType.pStoredProcedure:
						{
							item.Visible = true;
							break;
						}
					default:
						item.Visible = false;
						break;
				}
			}
		}
	}
}
