/*
 * Hooks the add-in into the host IDE. It declares the identifiers, version and supported IDE set
 * that the base wrapper reads, builds a main menu and an object-explorer node menu, and turns menu
 * clicks into calls on AddinMethods. Initialize subscribes to main-window, window-close and theme
 * events. The main-window handler then creates the AddinMethods instance that every click handler
 * uses, applies the current theme and starts the update check. A launch click reads the selected
 * explorer node into a SqlNode and passes it to AddinMethods.LaunchApp, and the node-menu status
 * handler decides when the node entry is shown.
 */
using System;
using System.Reflection;
using SelsaRen.Common.Extensibility;
using SelsaRen.Generate.Addin.Properties;
using Enums = SelsaRen.Common.Extensibility.Enums;
using Windows = SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.UI;
using SelsaRen.Common.Misc;
using DevExpress.LookAndFeel;
using Theme = SelsaRen.Common.Extensibility.Enums.Theme;

namespace SelsaRen.Generate.Addin
{
    public class Addin : SelsaRen.Common.Extensibility.Wrapper
    {
        /// <summary>
        /// Both GUID strings are parsed into a new Guid each time CmdSetGuid or WrapperGuid is
        /// read.
        /// </summary>
        private const string CMD_GUID = "BA2BE91A-5111-48C3-800F-11FE16627C5C";
        private const string WRAPPER_GUID = "328DA9C0-AC88-4A08-BBE3-926018464310";

        /// <summary>
        /// Node-menu entry. Unlike the main-menu items, it has a status handler that shows it only
        /// for some object types.
        /// </summary>
        private Item m_ioGenerate;
        /// <summary>
        /// Assigned only in Program_OnMainWindowShow, and every menu handler calls through it, so
        /// clicks depend on the main window having been shown first.
        /// </summary>
        private AddinMethods m_methods;
        private Item m_miAbout;
        private Item m_miActivate;
        private Item m_miContactUs;
        private Item m_miGenerate;
        private Item m_miGetUpdates;
        private Item m_miHelp;
        private Item m_miManageUpdates;
        private Item m_miProductPage;
        private Item m_miResources;
        private Item m_miSendLogs;
        private Item m_miSupportCenter;

        public override Guid CmdSetGuid
        {
            get
            {
                return new Guid(CMD_GUID);
            }
        }

        public override SelsaRenProductId ProductId
        {
            get
            {
                return SelsaRenProductId.Generate;
            }
        }

        public override Version ProductVersion
        {
            get
            {
                // Reads the add-in assembly's own version, the same value that Initialize passes
                // to ProductInfo.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        public override uint ProductSupportedIde
        {
            get
            {
                // Combines the IDE_VERSION flags into one bitmask and returns it as uint, with one
                // bit for each supported host.
                return (uint)(
                    Enums.IDE_VERSION.VS_2013 |
                    Enums.IDE_VERSION.VS_2015 |
                    Enums.IDE_VERSION.VS_2017 |
                    Enums.IDE_VERSION.VS_2019 |
                    Enums.IDE_VERSION.SSMS_2012 |
                    Enums.IDE_VERSION.SSMS_2014 |
                    Enums.IDE_VERSION.SSMS_2016 |
                    Enums.IDE_VERSION.SSMS_2017 |
                    Enums.IDE_VERSION.SSMS_2018);
            }
        }

        public override Guid WrapperGuid
        {
            get
            {
                return new Guid(WRAPPER_GUID);
            }
        }

        public override void Initialize()
        {
            OnMainWindowShow += Program_OnMainWindowShow;
            Windows.Window.OnClose += Window_OnClose;
            // Removing the handler before adding it keeps a single theme handler even if
            // Initialize runs more than once.
            OnThemeChanged -= Addin_OnThemeChanged;
            OnThemeChanged += Addin_OnThemeChanged;
            ProductInfo.Instance.Initialize(SelsaRenProductId.Generate, Assembly.GetExecutingAssembly().GetName().Version);
        }

        protected override void InitializeMenuInternal()
        {
            // Launch and the node-menu entry share MifLaunchApp, so both open the generator with
            // whatever node is selected at click time.
            m_miGenerate = new Item(
                "Launch",
                IconsExtensions.Small(Icons.SelsaRenGenerate),
                MifLaunchApp);

            m_miResources = new Item(Strings.Resources);
            m_miHelp = new Item(
                Strings.Help,
                IconsExtensions.Small(Icons.Help),
                MifGetHelp);
            m_miSendLogs = new Item(
                "Send logs",
                IconsExtensions.Small(Icons.SendLogs),
                MifSendLogs);
            m_miSupportCenter = new Item(
                "Support center",
                IconsExtensions.Small(Icons.SupportCenter),
                MifSupportCenter);
            m_miProductPage = new Item(
                "Product page",
                IconsExtensions.Small(Icons.ProductPage),
                MifProductPage);
            m_miAbout = new Item(
                "About...",
                IconsExtensions.Small(Icons.About),
                MifAbout);
            m_miContactUs = new Item(
                "Contact us",
                IconsExtensions.Small(Icons.ContactUs),
                MifContactUs);
            m_miGetUpdates = new Item(
                "Get updates...",
                IconsExtensions.Small(Icons.GetSelsaRenUpdates),
                MifGetUpdates);
            m_miManageUpdates = new Item(
                "Manage updates",
                IconsExtensions.Small(Icons.ManageUpdates),
                MifManageUpdates);
            m_miActivate = new Item(
                "Activate",
                IconsExtensions.Small(Icons.Check),
                MiActivateProduct);

            // Builds the Resources submenu in display order: help and support links, a separator,
            // about and contact, a separator, then the activation and update items.
            m_miResources.Items.Add(m_miHelp);
            m_miResources.Items.Add(m_miSendLogs);
            m_miResources.Items.Add(m_miSupportCenter);
            m_miResources.Items.Add(m_miProductPage);
            m_miResources.Items.Add(Item.SEPARATOR);
            m_miResources.Items.Add(m_miAbout);
            m_miResources.Items.Add(m_miContactUs);
            m_miResources.Items.Add(Item.SEPARATOR);
            m_miResources.Items.Add(m_miActivate);
            m_miResources.Items.Add(m_miGetUpdates);
            m_miResources.Items.Add(m_miManageUpdates);

            // The top-level menu is Launch, then a separator, then the Resources submenu.
            Menu.Add(m_miGenerate);
            Menu.Add(Item.SEPARATOR);
            Menu.Add(m_miResources);

            m_ioGenerate = new Item(
                    "Generate test data",
                    IconsExtensions.Small(Icons.SelsaRenGenerate),
                    MifLaunchApp);
            // Visibility is recomputed on each status query, so the entry follows the current
            // explorer selection.
            m_ioGenerate.OnQueryStatus += M_ioGenerate_OnQueryStatus;

            NodeMenu.Add(m_ioGenerate);
        }

        private void Addin_OnThemeChanged(Theme theme)
        {
            ApplyTheme(theme);
        }

        /// <summary>
        /// Maps the host theme to a DevExpress skin name. Unknown themes fall back to "Office
        /// 2013", the same as VS2010.
        /// </summary>
        private void ApplyTheme(Theme theme)
        {
            switch (theme)
            {
                case Enums.Theme.VS2010:
                    UserLookAndFeel.Default.SetSkinStyle("Office 2013");
                    break;
                case Enums.Theme.VS2012Dark:
                    UserLookAndFeel.Default.SetSkinStyle("Visual Studio 2013 Dark");
                    break;
                case Enums.Theme.VS2012Blue:
                case Enums.Theme.VS2017BlueEC:
                    UserLookAndFeel.Default.SetSkinStyle("Visual Studio 2013 Blue");
                    break;
                default:
                    UserLookAndFeel.Default.SetSkinStyle("Office 2013");
                    break;
            }
        }

        /// <summary>
        /// Copies the explorer's current selection into a SqlNode. It returns null when nothing is
        /// selected or the node has no session, and LaunchApp then starts the generator with no
        /// arguments.
        /// </summary>
        private SqlNode GetActiveNode()
        {
            string type = null, schema = null;
            if (ObjectExplorer.SelectedSQLNode == null || ObjectExplorer.SelectedSQLNode.Session == null)
                return null;

            string n;
            // With a parent node, the parent name, schema and type come from that node. Without
            // one, only ParentName is known, and the parent schema and type stay null.
            if (ObjectExplorer.SelectedSQLNode.Parent != null)
            {
                n = ObjectExplorer.SelectedSQLNode.Parent.Name;
                schema = ObjectExplorer.SelectedSQLNode.Parent.Schema;
                type = ObjectExplorer.SelectedSQLNode.Parent.Type;
            }
            else
            {
                n = ObjectExplorer.SelectedSQLNode.ParentName;
            }

            string t = ObjectExplorer.SelectedSQLNode.Type;
            string s = ObjectExplorer.SelectedSQLNode.Schema;

            // The session is rebuilt from the node's connection string, which Session parses into
            // server, database, login and password.
            return new SqlNode(
                ObjectExplorer.SelectedSQLNode.Name,
                s,
                n,
                schema,
                t,
                type,
                new Session(ObjectExplorer.SelectedSQLNode.Session.Session.ConnectionString));
        }

        private void M_ioGenerate_OnQueryStatus(object sender, EventArgs e)
        {
            // Table is the default, so unless IDE is SSMS or SSMS140 the selected node type is
            // never read and the entry stays visible.
            Enums.ServerObjectType type = Enums.ServerObjectType.Table;

            if (sender == null || ObjectExplorer == null)
                return;

            Item item = sender as Item;
            if (item == null)
                return;

            if (IDE == Enums.IDE.SSMS || IDE == Enums.IDE.SSMS140)
            {
                type = ObjectExplorer.SelectedNodeType;
            }

            // Only the item whose text matches the node-menu caption exactly is affected, so the
            // check depends on that caption string.
            if (string.Equals(item.Text, "Generate test data"))
            {
                // Example: a selected Database, Schema or Table node shows the entry, and any
                // other node type hides it.
                item.Visible =
                    type == Enums.ServerObjectType.Database ||
                    type == Enums.ServerObjectType.Schema ||
                    type == Enums.ServerObjectType.Table;
            }
        }

        private void MiActivateProduct(Item obj)
        {
            m_methods.Activate();
        }

        private void MifAbout(Item obj)
        {
            m_methods.ShowAbout();
        }

        private void MifContactUs(Item obj)
        {
            m_methods.ContactUs();
        }

        private void MifGetHelp(Item obj)
        {
            m_methods.GetHelp();
        }

        private void MifGetUpdates(Item obj)
        {
            m_methods.GetUpdates();
        }

        private void MifLaunchApp(Item obj)
        {
            m_methods.LaunchApp(GetActiveNode());
        }

        private void MifManageUpdates(Item obj)
        {
            m_methods.ManageUpdates();
        }

        private void MifProductPage(Item obj)
        {
            m_methods.ProductPage();
        }

        private void MifSendLogs(Item obj)
        {
            m_methods.SendLogs();
        }

        private void MifSupportCenter(Item obj)
        {
            m_methods.Support();
        }

        /// <summary>
        /// Runs when the host main window appears, and that window becomes the owner of every
        /// dialog AddinMethods opens.
        /// </summary>
        private void Program_OnMainWindowShow()
        {
            try
            {
                m_methods = new AddinMethods(MainWindow);
                // Theme is the host's current theme, applied once here; later changes arrive
                // through Addin_OnThemeChanged.
                ApplyTheme(Theme);
            }
            catch(Exception ex)
            {
                // Failures while creating the helper or applying the skin are logged and not
                // rethrown.
                GenerateAddInLogger.Instance.Exception(ex);
            }
            m_methods.GetUpdatesAtStartup();
        }

        private void Window_OnClose(Windows.Window window)
        {
        }
    }
}
