/*
 * Holds the state and the controls of the options dialog, a DevExpress XtraForm that also
 * implements IUpdaterOptions. That state covers connection strings, server and database name
 * lists, per-server sessions, known IP addresses, global exclusion lists and a queue of
 * DmiEventArgs items. Field initializers run before either constructor body, so every collection
 * exists before InitializeComponent builds the controls. The IUIDialogProviders constructor then
 * stores the provider and attaches ComparisonPageMouseWheel to the form's MouseWheel event.
 * ScCallback keeps no value of its own and passes through to the shortcuts control, while Instance
 * returns whatever m_instance.Value yields on each read.
 */
using System;
using SelsaRen.SourceControlTool.Options.Public;
using SelsaRen.SourceControlTool.Options.Internal;
using SelsaRen.SourceControlTool.Options.Controls;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using SelsaRen.Common;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.Common.UI;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.SourceControl;
using DevExpress.XtraBars.Navigation;
using SelsaRen.SourceControlTool.Properties;
using System.ComponentModel;
using System.Resources;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.Db;
using SelsaRen.SourceControlTool.Properties;
using DevExpress.XtraLayout;

namespace SelsaRen.SourceControlTool.Options
{
    public partial class OptionsDialogForm : DevExpress.XtraEditors.XtraForm, IUpdaterOptions
    {
        /// <summary>
        /// Uses the default ordinal, case-sensitive string comparer, so keys that differ only in
        /// case are separate entries. Add with an existing key throws, while the indexer overwrites
        /// the old value. Being readonly, the dictionary object stays the same for the form's
        /// lifetime, though its contents can change freely.
        /// </summary>
        private readonly Dictionary<string, string> m_connectionStrings = new Dictionary<string, string>();
        /// <summary>
        /// Same shape and key rules as m_connectionStrings. It is initialized at declaration and
        /// readonly, so it is never null and can be cleared or filled at any point after
        /// construction begins.
        /// </summary>
        private readonly Dictionary<string, string> m_databasesForSystemObjects = new Dictionary<string, string>();
        /// <summary>
        /// This list and the next two keep insertion order and accept duplicates, unlike the
        /// dictionaries above. A name added twice appears twice unless the caller checks Contains
        /// first. All three start empty, never null.
        /// </summary>
        private readonly List<string> m_listOfAllConnectedSharedDbs = new List<string>();
        private readonly List<string> m_listOfAllConnectedDbs = new List<string>();
        private readonly List<string> m_listOfSrv = new List<string>();
        /// <summary>
        /// This list and the next two are not readonly, so each can be replaced by a new list as
        /// well as edited in place. Code that kept a reference to the old list would not see a
        /// replacement. They start empty rather than null.
        /// </summary>
        private List<ObjectItem<GenericClass>> m_objectsGloballyExcluded = new List<ObjectItem<GenericClass>>();
        private List<ObjectItem<GenericClass>> m_schemasGloballyExcluded = new List<ObjectItem<GenericClass>>();
        private List<DbTypeToFileNameMapItem> m_typesGloballyExcluded = new List<DbTypeToFileNameMapItem>();
        /// <summary>
        /// Reassignable like the exclusion lists. It maps a server name to its CurrentSession with
        /// the same case-sensitive key matching as the other string-keyed dictionaries.
        /// </summary>
        private Dictionary<string, CurrentSession> m_srvCurrentSessions = new Dictionary<string, CurrentSession>();
        /// <summary>
        /// IPAddress compares by address value, so two separately created IPAddress objects for the
        /// same address reach the same entry. An IPv4 address and its IPv4-mapped IPv6 form have
        /// different AddressFamily values and count as distinct keys.
        /// </summary>
        private readonly Dictionary<System.Net.IPAddress, string> m_knownIpAddresses = new Dictionary<System.Net.IPAddress, string>();
        /// <summary>
        /// Stores SourceControlOptionsInternal.DmiEventArgs items in the order they are added. As a
        /// List it neither sorts them nor drops repeats.
        /// </summary>
        private readonly List<SourceControlOptionsInternal.DmiEventArgs> m_listOfDbForReloadMetadata = new List<SourceControlOptionsInternal.DmiEventArgs>();

        // Action Center
        private List<string> m_listOfServerWithTfs = new List<string>();

        /// <summary>
        /// There is no backing field here: every read returns m_instance.Value. The property has no
        /// setter, so callers cannot replace the instance through it.
        /// </summary>
        public static OptionsDialogForm Instance { get { return m_instance.Value; } }

        /// <summary>
        /// A pure pass-through to the shortcuts control; the form stores no copy, so a value set
        /// here is read back from that control. The shortcuts field has no initializer in this
        /// class, so get and set work only after it has been assigned.
        /// </summary>
        public Func<string, string> ScCallback
        {
            get { return shortcuts.ScCallback; }
            set { shortcuts.ScCallback = value; }
        }

        /// <summary>
        /// This property and ShowPatches are auto-properties that start false. Neither constructor
        /// sets them, so they keep that value until a caller assigns one.
        /// </summary>
        public bool CheckForUpdatesAtStartup { get; set; }

        public bool ShowPatches { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsDialogForm" /> class
        /// </summary>
        public OptionsDialogForm()
        {
            // This constructor only builds the controls. m_dialog stays null, and no handler is
            // attached to MouseWheel. A form made this way therefore has no dialog provider and
            // does not route wheel events to ComparisonPageMouseWheel.
            InitializeComponent();
        }

        /// <summary>
        /// Readonly, so only a constructor can set it. Only the IUIDialogProviders overload assigns
        /// it; otherwise it stays null for the form's life.
        /// </summary>
        private readonly IUIDialogProviders m_dialog;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsDialogForm"/> class.
        /// </summary>
        /// <param name="dialog">The dialog.</param>
        public OptionsDialogForm(IUIDialogProviders dialog)
        {
            // Stored before InitializeComponent, so the provider is already in place if anything
            // that runs while the controls are created reads it.
            m_dialog = dialog;
            InitializeComponent();
            // Subscribed once per construction, after the controls exist. Each wheel event the
            // form receives therefore invokes ComparisonPageMouseWheel a single time.
            MouseWheel += ComparisonPageMouseWheel;
        }

        /// <summary>
        /// These fields have no initializers: the reference fields start null and the bool fields
        /// start false until other members of the class set them. m_externalOptions has no access
        /// modifier, which makes it private by C# default.
        /// </summary>
        private SourceControlOptionsPublic m_sourceControlOptionsPublic;
        private string m_dbName;
        private bool m_updateDatabase;
        ApplicationOptions m_externalOptions;
        private bool m_refreshAc;
        private bool m_updateRepoWorkingDatabases;
        private string m_selectedDatabaseName;
        private string m_currentUser;
        /// <summary>
        /// These five flags start false on every new form. As instance fields, each form keeps its
        /// own copy, so a second OptionsDialogForm starts over with all of them false.
        /// </summary>
        private bool m_adminInitialized;
        private bool m_localFilteringInitialized;
        private bool m_globalFilteringInitialized;
        private bool m_ignoreOptionsInitialized;
        private bool m_customScriptsInitialized;

        /// <summary>
        /// The control fields from here down have no initializers, so each is null until something
        /// assigns it. Touching one from a field initializer, or before InitializeComponent has
        /// run, would throw NullReferenceException.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SelsaRen.Common.SourceControl.UI.Controls.ObjectFilter objectFilterOptions;
        private SelsaRen.Common.SourceControl.UI.Controls.GlobalObjectFilter globalObjectFilterOptions;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptionsControl comparisonOptions;
        private DevExpress.XtraLayout.LayoutControl layoutControlMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// One accordion control and ten AccordionControlElement fields. The elements named as
        /// groups share the same type as the other entries, so the declarations alone do not tell a
        /// group from an item.
        /// </summary>
        private DevExpress.XtraBars.Navigation.AccordionControl acMain;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acGroup;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acGeneral;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acObjectFilteringGroup;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acLocalFiltering;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acGlobalFiltering;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acActionCenter;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acScriptOptions;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acAdministration;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acShortcuts;
        private DevExpress.XtraBars.Navigation.AccordionControlElement acImportConnections;
        /// <summary>
        /// One NavigationFrame with eight NavigationPage fields. That is not the same count as the
        /// accordion elements above, so a one-to-one pairing cannot be assumed from the
        /// declarations.
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame;
        private DevExpress.XtraBars.Navigation.NavigationPage npGeneral;
        private DevExpress.XtraBars.Navigation.NavigationPage npFiltering;
        private DevExpress.XtraBars.Navigation.NavigationPage npGlobalFiltering;
        private DevExpress.XtraBars.Navigation.NavigationPage npAction;
        private DevExpress.XtraBars.Navigation.NavigationPage npAdmin;
        private DevExpress.XtraBars.Navigation.NavigationPage npShortcuts;
        private DevExpress.XtraBars.Navigation.NavigationPage npComparison;
        private DevExpress.XtraBars.Navigation.NavigationPage npConnections;
        private DevExpress.XtraEditors.SimpleButton btnLink;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnDefault;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraEditors.SimpleButton btnBrowseForLocation;
        private DevExpress.XtraEditors.SimpleButton btnClearCustomScriptsPath;
        private DevExpress.XtraEditors.SimpleButton btnBrowseExternalOptions;
        /// <summary>
        /// Labels use both the lbl and lb prefixes (lbPolicy, lbSelectDB, lbServerPolicy), so
        /// search for both when locating a LabelControl.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblBehavior;
        private DevExpress.XtraEditors.LabelControl lblObjectCheckUpInterval;
        private DevExpress.XtraEditors.LabelControl lblMerge;
        private DevExpress.XtraEditors.LabelControl lblCommentOptions;
        private DevExpress.XtraEditors.LabelControl lblDefaultTool;
        private DevExpress.XtraEditors.LabelControl lblDifferencesOptions;
        private DevExpress.XtraEditors.LabelControl lblServers;
        private DevExpress.XtraEditors.LabelControl lblConnection;
        private DevExpress.XtraEditors.LabelControl lblDatabases;
        private DevExpress.XtraEditors.LabelControl lblPolicies;
        private DevExpress.XtraEditors.LabelControl lblWarnAboutPendChanges;
        private DevExpress.XtraEditors.LabelControl lblConnectionObjectFiltering;
        private DevExpress.XtraEditors.LabelControl lblPoliciesWarning;
        private DevExpress.XtraEditors.LabelControl lblStaticDataComp;
        private DevExpress.XtraEditors.LabelControl lblMisc;
        private DevExpress.XtraEditors.LabelControl lblRepoWorkingCopy;
        private DevExpress.XtraEditors.LabelControl lblCustomScripts;
        private DevExpress.XtraEditors.LabelControl lblCustomFolderLocation;
        private DevExpress.XtraEditors.LabelControl lblServersCustomScripts;
        private DevExpress.XtraEditors.LabelControl lblDatabaseCustomScripts;
        private DevExpress.XtraEditors.LabelControl lblConnectionIgnore;
        private DevExpress.XtraEditors.LabelControl lblShortcuts;
        private DevExpress.XtraEditors.LabelControl lblDatabaseIgnore;
        private DevExpress.XtraEditors.LabelControl lblConnections;
        private DevExpress.XtraEditors.LabelControl lblSelectDatabases;
        private DevExpress.XtraEditors.LabelControl lblExternalOptionFile;
        private DevExpress.XtraEditors.LabelControl lblPass;
        private DevExpress.XtraEditors.LabelControl lblUser;
        private DevExpress.XtraEditors.LabelControl lblWarningNoLinkedDB;
        private DevExpress.XtraEditors.LabelControl lblCredentials;
        private DevExpress.XtraEditors.LabelControl lblGlobalConnections;
        private DevExpress.XtraEditors.LabelControl lblLabelsNumber;
        private DevExpress.XtraEditors.LabelControl lblHistoryChangesetsNumber;
        private DevExpress.XtraEditors.LabelControl lbPolicy;
        private DevExpress.XtraEditors.LabelControl lbSelectDB;
        private DevExpress.XtraEditors.LabelControl lbServerPolicy;
        private DevExpress.XtraEditors.LabelControl lblServerIgnore;
        private DevExpress.XtraEditors.LabelControl lblRestrictiveCaption;
        private DevExpress.XtraEditors.LabelControl lblPermissiveCaption;
        private DevExpress.XtraEditors.LabelControl lblOptionalCaption;
        /// <summary>
        /// Standard WinForms TableLayoutPanel fields, not DevExpress layout items. Their rows and
        /// columns are whatever is configured when they are built.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tblLayPnlBtns;
        private System.Windows.Forms.TableLayoutPanel tlpDifferencesOptions;
        private System.Windows.Forms.TableLayoutPanel tlpDefaultTool;
        private System.Windows.Forms.TableLayoutPanel tlpCommentBlock;
        private System.Windows.Forms.TableLayoutPanel tlpRequireComment;
        private System.Windows.Forms.TableLayoutPanel tlpRestrictive;
        private System.Windows.Forms.TableLayoutPanel tlpPermissive;
        private System.Windows.Forms.TableLayoutPanel tlpOptional;
        private System.Windows.Forms.TableLayoutPanel tlpLogEnabled;
        private System.Windows.Forms.TableLayoutPanel tlpDifferences;
        private System.Windows.Forms.TableLayoutPanel tlpCommitOtherChanges;
        private System.Windows.Forms.TableLayoutPanel tlpCustomSctiptLocation;
        private System.Windows.Forms.TableLayoutPanel tlpSyncEngine;
        private System.Windows.Forms.TableLayoutPanel tlpWithoutCreds;
        private System.Windows.Forms.TableLayoutPanel tlpWarningNoLinkedDB;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Plain WinForms Panel containers, distinct from the DevExpress controls declared around
        /// them.
        /// </summary>
        private System.Windows.Forms.Panel pnlShortcuts;
        private System.Windows.Forms.Panel pnlCustomScripts;
        private System.Windows.Forms.Panel pnlMisc;
        private System.Windows.Forms.Panel pnlComparison;
        private System.Windows.Forms.Panel pnlObjectFilteringConnection;
        private System.Windows.Forms.Panel pnlConnection;
        private System.Windows.Forms.Panel pnlMerge;
        private System.Windows.Forms.Panel pnlBehavior;
        private System.Windows.Forms.Panel pnlCommentOptions;
        private System.Windows.Forms.Panel pnlPolicies;
        private System.Windows.Forms.Panel pnlConnectionIgnore;
        private System.Windows.Forms.Panel pnlImportConnectionsTitle;
        private System.Windows.Forms.Panel pnlImportConnections;
        private System.Windows.Forms.Panel pnlCredentials;
        private System.Windows.Forms.Panel pnlLinkDatabases;
        private System.Windows.Forms.Panel pnlGlobalConnection;
        private System.Windows.Forms.Panel pnlPolicy;
        /// <summary>
        /// Five DevExpress TextEdit fields. Their entered text is available as a string through
        /// Text or EditValue.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private DevExpress.XtraEditors.TextEdit txtUsername;
        private DevExpress.XtraEditors.TextEdit txtExternalOptions;
        private DevExpress.XtraEditors.TextEdit txtFolderLocation;
        private DevExpress.XtraEditors.TextEdit txtRepoWorkingCopy;
        /// <summary>
        /// Most pb fields use the axInfoTip type from the ComparisonOptions namespace.
        /// pbWarningNoLinkedDB, pbPermissiveIcon, pbRestrictiveIcon and pbOptionalIcon are
        /// PictureEdit instead, so the pb prefix does not fix a field's type.
        /// </summary>
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbLabelsNumber;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbHistoryChangesetsNumber;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbServerIgnore;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbTooltipPolicyChecking;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbExternalConnections;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbServers;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbDefaultTool;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbDifferencesOptions;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbObjectCheckUpInterval;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbCommentBlock;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbRequireComment;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbWarnAboutPendChanges;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbRestrictive;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbPermissive;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbLogEnabled;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbPoliciesWarning;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbOptional;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbDifferences;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbCommitOtherChanges;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbRepoWorkingCopy;
        private DevExpress.XtraEditors.PictureEdit pbWarningNoLinkedDB;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbServersCustomScripts;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbCustomScriptsFolderLocation;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbDatabasesCustomScripts;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbUseAlternativeEngine;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbDatabases;
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip pbDatabaseIgnore;
        private DevExpress.XtraEditors.PictureEdit pbPermissiveIcon;
        private DevExpress.XtraEditors.PictureEdit pbRestrictiveIcon;
        private DevExpress.XtraEditors.PictureEdit pbOptionalIcon;
        /// <summary>
        /// The cb prefix also covers two types. cbDatabasesPolicy, cbDatabasesCustomScripts,
        /// cbPoliciesWarning and cbWarnAboutPendChanges are ComboBoxEdit, while the cb fields
        /// declared further down are CheckEdit. Check the declared type before reading a value from
        /// one.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbDatabasesPolicy;
        private DevExpress.XtraEditors.ComboBoxEdit cmbServerPolicy;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDatabaseScriptOptionsTab;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDifferencesOptions;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDefaultTool;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDatabaseAdminTab;
        private DevExpress.XtraEditors.ComboBoxEdit cbDatabasesCustomScripts;
        private DevExpress.XtraEditors.ComboBoxEdit cmbServersIgnoreTab;
        private DevExpress.XtraEditors.ComboBoxEdit cmbServersCustomScripts;
        private DevExpress.XtraEditors.ComboBoxEdit cbPoliciesWarning;
        private DevExpress.XtraEditors.ComboBoxEdit cmbServersAdminTab;
        private DevExpress.XtraEditors.ComboBoxEdit cbWarnAboutPendChanges;
        /// <summary>
        /// DevExpress SpinEdit exposes Value as a decimal, so storing one of these numbers in an
        /// int needs an explicit conversion.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit numLabelsNumber;
        private DevExpress.XtraEditors.SpinEdit numHistoryChangesetsNumber;
        private DevExpress.XtraEditors.SpinEdit numObjectCheckUpInterval;
        private DevExpress.XtraEditors.CheckEdit cbPolicyChecking;
        private DevExpress.XtraEditors.CheckEdit cbWithoutCreds;
        private DevExpress.XtraEditors.CheckEdit cbRestrictive;
        private DevExpress.XtraEditors.CheckEdit cbPermissive;
        private DevExpress.XtraEditors.CheckEdit cbOptional;
        private DevExpress.XtraEditors.CheckEdit cbDifferences;
        private DevExpress.XtraEditors.CheckEdit cbCommitOtherChanges;
        private DevExpress.XtraEditors.CheckEdit cbLogEnabled;
        private DevExpress.XtraEditors.CheckEdit cbCommentBlock;
        private DevExpress.XtraEditors.CheckEdit cbRequireComment;
        private DevExpress.XtraEditors.CheckEdit cbUseAlternativeEngine;
        /// <summary>
        /// A single grid with one GridView and two columns, one for the database and one for the
        /// server.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridDatabases;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDatabases;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDatabase;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnServer;
        /// <summary>
        /// This type comes from SelsaRen.Common.SourceControl.UI.Controls, not from DevExpress,
        /// even though its name follows the DevExpress repository-item naming.
        /// </summary>
        private SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit imagedComboBox;
        /// <summary>
        /// The secondary layout controls are each declared next to one LayoutControlGroup. Their
        /// items and empty-space items are declared flat, so the declaration order does not show
        /// which layout owns an item.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControl layoutControl3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControl layoutControlCheckInPolicy;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem19;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem23;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraLayout.LayoutControl layoutControl6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem45;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem46;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem47;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem34;
        private DevExpress.XtraLayout.LayoutControl layoutControl7;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem51;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem52;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem37;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem38;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem53;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem54;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem55;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem39;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem40;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem56;
        private DevExpress.XtraLayout.LayoutControl layoutControl8;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem57;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem58;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem41;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem42;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem59;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem60;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem61;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem62;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem43;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem44;
        private DevExpress.XtraLayout.LayoutControl layoutControlCustomScriptDatabase;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem48;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem49;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem50;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem35;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem36;
        /// <summary>
        /// shortcuts is the control behind ScCallback. connectionGlobal and connectionLocal share
        /// the Connection type, so one control class serves both places and each instance keeps its
        /// own state.
        /// </summary>
        private SelsaRen.SourceControlTool.Options.Controls.Shortcuts shortcuts;
        private SelsaRen.SourceControlTool.Options.Controls.Connection connectionGlobal;
        private SelsaRen.SourceControlTool.Options.Controls.Connection connectionLocal;
    }
}
