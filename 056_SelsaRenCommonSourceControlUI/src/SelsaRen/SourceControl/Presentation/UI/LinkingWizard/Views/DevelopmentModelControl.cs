/*
 * Builds the wizard step where the user picks the dedicated or the shared development model and,
 * for shared, the framework database that goes with it. The constructor reads SetupParameters,
 * selects an initial model, fills the database combo and wires events. Later choices are written
 * back into SetupParameters.DatabaseSetupInfo. Validate checks the chosen database name, the model
 * permissions in PermissionInfo and, on non-cloud servers, asks before using a database name the
 * server does not list. Cloud detection opens a server connection once and caches the result in
 * IsAzureOrAmazon. Two single-item accordions are kept in step so they behave like a pair of radio
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using DatabaseModel = SelsaRen.Common.SC.Enums.DatabaseModel;
using SelsaRen.Common.SourceControl.UI.NewImplementation;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using SelsaRen.Common.SourceControl.UI;

namespace SelsaRen.SourceControl.Presentation.UI.LinkingWizard.Views
{
    /// <summary>
    /// Presents the view for selecting Development Model
    /// </summary>
    public class DevelopmentModelControl : XtraUserControl, IValidatable
    {
        /// <summary>
        /// Always offered in the combo through the Union in GetDatabases, and preselected when
        /// present there.
        /// </summary>
        private const string DEFAULT_DATABASE_NAME = "SelsaRen";
        /// <summary>
        /// Holds the FrameworkDatabase value seen at construction. OnFrameworkDatabaseChanged
        /// writes to DatabaseSetupInfo, not here, so this value does not follow later combo
        /// changes.
        /// </summary>
        private string SelectedFrameworkDatabaseName { get; set; }
        /// <summary>
        /// When true, InitDatabaseCombo locks the combo to SelectedFrameworkDatabaseName. The
        /// shared permission texts also split into separate database and server parts.
        /// </summary>
        private bool IsFrameworkDatabaseSet { get; set; }
        /// <summary>
        /// Filled by GetDatabases from the server list. Each InitDatabaseCombo call appends that
        /// list again; Union removes repeats for display, and the Contains test in Validate gives
        /// the same answer either way.
        /// </summary>
        private List<string> AvailableDatabases { get; set; } = new List<string>();

        /// <summary>
        /// Raised when model is changed
        /// </summary>
        public EventHandler<DatabaseModel> ModelChanged;

        /// <summary>
        /// Development model control ctor
        /// </summary>
        public DevelopmentModelControl(SetupParameters parameters)
        {
            // Creates every control referenced in the rest of the constructor, so it has to run
            // first.
            InitializeComponent();
            // SetupParameters is a get-only auto property, so the constructor is the only place it
            // can be assigned.
            SetupParameters = parameters;

            SelectedFrameworkDatabaseName = SetupParameters.DatabaseSetupInfo.FrameworkDatabase;
            // Treats both null and "" as "no framework database chosen yet".
            IsFrameworkDatabaseSet = !string.IsNullOrEmpty(SelectedFrameworkDatabaseName);
            // Subscribing before InitControls means the SelectedIndex assignments in
            // InitDatabaseCombo already write the first chosen name back to
            // DatabaseSetupInfo.FrameworkDatabase.
            cmbFrameworkDatabase.SelectedIndexChanged += OnFrameworkDatabaseChanged;

            // Selects the model first, then fills the combo. The combo step may call IsCloud,
            // which opens a connection the first time.
            InitControls();
            InitTooltips();
            InitEvents();
        }

        /// <summary>
        /// Gets whether a shared model is selected or not
        /// </summary>
        public bool IsSharedModelSelected { get { return accordionOptionShared.SelectedElement == accShared; } }

        /// <summary>
        /// Validate wheter there are permissions for selected model
        /// </summary>
        public bool Validate(bool silent = true)
        {
            // Validate checks three things in order, and the first failure returns false. The
            // silent flag only suppresses the create-database question; the empty-name and
            // permission messages are shown either way.
            var isSharedModel = IsSharedModelSelected;
            if (isSharedModel && string.IsNullOrEmpty(cmbFrameworkDatabase.Text))
            {
                MetroMessage.Info(this, GuiStrings.FO_DB_IS_NOT_SPECIFIED);
                return false;
            }
            // Shows at most one message, for whichever model is currently selected.
            if (!HasNeededPermissions())
            {
                return false;
            }
            if (!silent && isSharedModel)
            {
                // After the first call, IsCloud returns the cached bool, so the comparison below
                // is never against null.
                var cloud = IsCloud();
                // The question is asked only when the server list is non-empty and does not
                // contain the typed name. For example, with list {Dev, Prod} and text "SelsaRen",
                // the user is asked; Cancel makes validation fail. The default name comes from
                // Union and not from AvailableDatabases, so picking it when the server lacks it
                // also triggers the question.
                if (cloud == false && AvailableDatabases.Any() && !AvailableDatabases.Contains(cmbFrameworkDatabase.Text)
                                   && DialogResult.OK != MetroMessage.Question(this,
                                       string.Format(SelsaRen.SourceControl.Presentation.Properties.GUIStrings.FO_DATABASE_WILL_BE_CREATED_QUESTION, cmbFrameworkDatabase.Text), MessageBoxButtons.OKCancel))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Exactly one of the two checks can apply, because both depend on IsSharedModelSelected
        /// with opposite signs.
        /// </summary>
        private bool HasNeededPermissions()
        {
            if (MissingSharedPermissions())
            {
                ShowNoPermissionsMessage(DatabaseModel.Shared);
                return false;
            }
            if (MissingDedicatedPermissions())
            {
                ShowNoPermissionsMessage(DatabaseModel.Dedicated);
                return false;
            }

            return true;
        }

        private bool MissingSharedPermissions()
        {
            return IsSharedModelSelected && !SetupParameters.PermissionInfo.HasPermissionsSharedModel;
        }
        private bool MissingDedicatedPermissions()
        {
            return !IsSharedModelSelected && !SetupParameters.PermissionInfo.HasPermissionsDedicatedModel;
        }

        /// <summary>
        /// The user counts as the first shared user when PermissionInfo returns no framework
        /// database name for the current session.
        /// </summary>
        private bool IsFirstSharedUser()
        {
            return string.IsNullOrEmpty(SetupParameters.PermissionInfo.GetFrameworkDatabaseName(SetupParameters.DatabaseSetupInfo.CurrentSession));
        }

        private void ShowNoPermissionsMessage(DatabaseModel databaseModel)
        {
            // Chooses the message text from the model passed in, not from the current selection.
            string noPermissionMessage = databaseModel == DatabaseModel.Shared
                ? FormatNoPermissionMessageShared()
                : FormatNoPermissionMessageDedicated();
            MetroMessage.Info(this, noPermissionMessage);
        }

        private string FormatNoPermissionMessageDedicated()
        {
            // Lists the whole dedicated-model permission text as one block under a heading naming
            // the database and login.
            var permissionsDedicated = SetupParameters.PermissionInfo.MissingPermissionsMessageDedicatedModel;
            var databaseName = SetupParameters.DatabaseSetupInfo.CurrentSession.DatabaseName;
            var login = SetupParameters.DatabaseSetupInfo.CurrentSession.Login;
            string formatted = $"To link '{databaseName}' database with '{login}' user, in the dedicated development model, the following permissions are required:"
                + $"{Environment.NewLine}{Environment.NewLine}\t {permissionsDedicated}";

            return formatted;
        }

        /// <summary>
        /// Builds the shared-model heading, then adds a permission body in one of three cases. On
        /// cloud servers, or for a first shared user with no framework database set, the full text
        /// is added. When a framework database is set, the non-empty database and server parts are
        /// added under their own headings. In any other case only the heading is returned.
        /// </summary>
        private string FormatNoPermissionMessageShared()
        {
            var permissionsShared = PermissionInfo.MissingPermissionsMessageSharedModel;
            // Splits the combined shared-model text into the part for the database and the part
            // for the server instance; either part may come back empty.
            PermissionsHelper.GetServerAndDbMissingPermissionsFormatted(permissionsShared, out var permissionsDatabase, out var permissionsServer);

            var login = DatabaseInfo.CurrentSession.Login;
            var database = DatabaseInfo.CurrentSession.DatabaseName;
            var formatted = $"To link '{database}' database with '{login}' user, in the shared development model, the following permissions are required:";

            // The first IsCloud call opens a connection to the current session's server.
            if (IsCloud() == true)
            {
                formatted += $"{Environment.NewLine}{Environment.NewLine}\t {permissionsShared}";
            }
            else if (IsFirstSharedUser() && !IsFrameworkDatabaseSet)
            {
                formatted += $"{Environment.NewLine}{Environment.NewLine}\t {permissionsShared}";
            }
            else if (IsFrameworkDatabaseSet)
            {
                // Each part is appended only if non-empty. If both are empty, the message stays
                // just the heading.
                if (!string.IsNullOrEmpty(permissionsDatabase))
                {
                    formatted += $"{Environment.NewLine}{Environment.NewLine}\tSelsaRen database:{Environment.NewLine}{Environment.NewLine}\t\t {permissionsDatabase}";
                }
                if (!string.IsNullOrEmpty(permissionsServer))
                {
                    formatted += $"{Environment.NewLine}{Environment.NewLine}\tSQL Server instance:{Environment.NewLine}{Environment.NewLine}\t\t {permissionsServer}";
                }
            }

            return formatted;
        }

        private void InitTooltips()
        {
            // The cloud branch of InitDatabaseCombo later replaces this tooltip with the
            // cloud-specific text.
            infoTipFrameworkDatabase.SetTooltip(GuiStrings.FO_TOOLTIP_DB, null);
        }

        private void OnFrameworkDatabaseChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including the ones made in code by InitDatabaseCombo
            // and SetFrameworkDbExclusive.
            SetupParameters.DatabaseSetupInfo.FrameworkDatabase = cmbFrameworkDatabase.EditValue.ToString();
        }

        private DatabaseSetupInfo DatabaseInfo => SetupParameters.DatabaseSetupInfo;
        private SetupParameters SetupParameters { get; }
        /// <summary>
        /// Public, unlike the neighbouring shortcuts, and read by
        /// SetDatabaseListAndPermissionsVisibility for its null check.
        /// </summary>
        public PermissionInfo PermissionInfo => SetupParameters.PermissionInfo;

        /// <summary>
        /// Opens a new connection on each call and never returns null. Any exception is logged and
        /// mapped to SQLServerVersion.Unsupported. The checks run in order: Azure, then the exact 2008
        /// version name, then an ".amazonaws." host. Any other server falls through to a cast of
        /// the numeric ServerVersion.
        /// </summary>
        private static SQLServerVersion GetSQLServerVersion(MsSQLConnectionInfo currentSession)
        {
            try
            {
                MsSQLConnection connection = new MsSQLConnection(currentSession);
                connection.Connect();
                if (connection.IsSQLAzure)
                {
                    return SQLServerVersion.SQLAzure;
                }
                if (connection.ServerVersionName == "Microsoft SQL Server 2008")
                {
                    return SQLServerVersion.SQL2008;
                }
                if (connection.DatabaseInfo.ServerName.Contains(".amazonaws."))
                {
                    return SQLServerVersion.SQLAmazon;
                }

                return (SQLServerVersion)connection.ServerVersion;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return SQLServerVersion.Unsupported;
            }
        }

        /// <summary>
        /// Cache for IsCloud; null means the server has not been queried yet.
        /// </summary>
        private bool? IsAzureOrAmazon { get; set; }
        /// <summary>
        /// Only the first call connects. The result is cached as true for Amazon or Azure and false
        /// otherwise, including when connecting failed and the version came back Unsupported.
        /// </summary>
        private bool? IsCloud()
        {
            if (IsAzureOrAmazon != null)
            {
                return IsAzureOrAmazon;
            }

            var sqlServerVersion = GetSQLServerVersion(DatabaseInfo.CurrentSession);
            IsAzureOrAmazon = sqlServerVersion == SQLServerVersion.SQLAmazon || sqlServerVersion == SQLServerVersion.SQLAzure;
            return IsAzureOrAmazon;
        }

        private IEnumerable<object> GetDatabases()
        {
            // Without a session there is nothing to query, so the combo gets no entries.
            if (DatabaseInfo?.CurrentSession == null)
            {
                return new object[0];
            }

            AvailableDatabases.AddRange(DatabaseLayer.GetDatabaseList(DatabaseInfo.CurrentSession.ConnectionString));
            // Appends the server list, adds the default name once through Union, and drops the
            // database being linked with a case-sensitive Equals. For example, with current
            // database Dev and server list {Dev, Prod}, the result is {Prod, SelsaRen}.
            return AvailableDatabases.Union(new List<string>() { DEFAULT_DATABASE_NAME })
                .Where(i => !i.Equals(DatabaseInfo.CurrentSession.DatabaseName));
        }

        private void InitControls()
        {
            // A single-image collection, so every combo item can use image index 0.
            ImageCollection imageOptionsGroup = new ImageCollection();
            imageOptionsGroup.Images.Add(Icons.Database.Small());

            cmbFrameworkDatabase.Properties.SmallImages = imageOptionsGroup;
            // InitDatabaseCombo, called at the end of this method, clears Items, so this entry is
            // only there until then.
            cmbFrameworkDatabase.Properties.Items.Add(DEFAULT_DATABASE_NAME.AsImageList());

            // Must run before InitDatabaseCombo and before the texts are set, since it decides
            // which accordion starts selected and whether the database row is visible.
            InitAccordionMenu();

            accDedicated.Image = Icons.Security.Large();
            accShared.Image = Icons.Database.Large();

            // The resource format string takes a line break and the description as its two
            // arguments.
            accDedicated.Text = string.Format(SelsaRen.SourceControl.Presentation.Properties.GUIStrings.DedicatedAccordionBold, Environment.NewLine, GuiStrings.DEDICATED_DESCRIPTION);
            accShared.Text = string.Format(SelsaRen.SourceControl.Presentation.Properties.GUIStrings.SharedAccordionBold, Environment.NewLine, GuiStrings.SHARED_DESCRIPTION);

            // Element Click raises ModelChanged with a null sender. This runs separately from
            // OnAccordionElementClick, which InitEvents wires to the accordions' ElementClick.
            accDedicated.Click += (object sender, EventArgs args) => ModelChanged?.Invoke(null, DatabaseModel.Dedicated);
            accShared.Click += (object sender, EventArgs args) => ModelChanged?.Invoke(null, DatabaseModel.Shared);

            InitDatabaseCombo();
        }

        private void InitAccordionMenu()
        {
            // A database already linked as shared starts with shared selected and its
            // DatabaseModel set to Shared. Otherwise dedicated is selected and DatabaseModel is
            // left as it was.
            var isAlreadyLinkedAsShared = DatabaseInfo.IsAlreadyLinkedAsShared;
            if (isAlreadyLinkedAsShared)
            {
                accordionOptionShared.SelectedElement = accShared;
                SetupParameters.DatabaseSetupInfo.DatabaseModel = DatabaseModel.Shared;
            }
            else
            {
                accordionOptionDedicated.SelectedElement = accDedicated;
            }
            SetDatabaseListAndPermissionsVisibility(isAlreadyLinkedAsShared);
        }

        private void InitDatabaseCombo()
        {
            // Rebuilds the combo from scratch each time it runs, at construction and after every
            // accordion click.
            ImageComboBoxItemCollection items = cmbFrameworkDatabase.Properties.Items;
            items.Clear();
            // GetDatabases runs before the branches, so AvailableDatabases is filled even when the
            // combo ends up locked to one name.
            List<object> dataSource = GetDatabases().ToList();
            if (IsFrameworkDatabaseSet)
            {
                SetFrameworkDbExclusive(SelectedFrameworkDatabaseName);
                return;
            }
            // On cloud servers the framework database is the database being linked, so the combo
            // is locked to the current database.
            if (IsCloud() == true)
            {
                SetFrameworkDbExclusive(DatabaseInfo.CurrentSession.DatabaseName);
                infoTipFrameworkDatabase.SetTooltip(SelsaRen.SourceControl.Presentation.Properties.GUIStrings.FRAMEWORK_DATABASE_CLOUD_TOOLTIP, null);
                return;
            }
            items.AddRange(dataSource.AsImageList());
            // Preselects the default name if it is in the list, otherwise the first entry. For
            // example, {Prod, SelsaRen} gives index 1, and {Prod, Test} gives index 0.
            int indexOfAlreadyExisting = dataSource.FindIndex(d => d.ToString().Equals(DEFAULT_DATABASE_NAME));
            cmbFrameworkDatabase.SelectedIndex = indexOfAlreadyExisting > -1 ? indexOfAlreadyExisting : 0;
            SetComboBoxEditable();
        }

        /// <summary>
        /// Sets the private fTextEditStyle field of the combo properties to Standard through
        /// reflection. If the field is not found, the null-conditional call leaves the style
        /// unchanged without raising an error.
        /// </summary>
        private void SetComboBoxEditable()
        {
            //Because DevExpress default text style is to not make combo editable
            cmbFrameworkDatabase.Properties.GetType().GetField("fTextEditStyle", System.Reflection.BindingFlags.NonPublic |
                                                                                 System.Reflection.BindingFlags.Instance |
                                                                                 System.Reflection.BindingFlags.FlattenHierarchy)
                                                     ?.SetValue(cmbFrameworkDatabase.Properties, TextEditStyles.Standard);
        }

        /// <summary>
        /// Replaces the list with a single entry, selects it and disables the combo. On Amazon
        /// servers the current session's database is used instead of the argument.
        /// GetSQLServerVersion is called directly here and opens a new connection each time.
        /// </summary>
        private void SetFrameworkDbExclusive(string database)
        {
            cmbFrameworkDatabase.Properties.Items.Clear();
            if (GetSQLServerVersion(DatabaseInfo.CurrentSession) == SQLServerVersion.SQLAmazon)
            {
                cmbFrameworkDatabase.Properties.Items.AddRange(new List<string>() { SetupParameters.DatabaseSetupInfo.CurrentSession.DatabaseName }.AsImageList());
            }
            else
            {
                cmbFrameworkDatabase.Properties.Items.AddRange(new List<string>() { database }.AsImageList());
            }
            cmbFrameworkDatabase.SelectedIndex = 0;
            cmbFrameworkDatabase.Enabled = false;
        }

        private void InitEvents()
        {
            // Both accordions share one handler, which keeps their selections mutually exclusive.
            accordionOptionDedicated.ElementClick += OnAccordionElementClick;
            accordionOptionShared.ElementClick += OnAccordionElementClick;
        }

        private void OnAccordionElementClick(object sender, ElementClickEventArgs e)
        {
            // Ignores any sender that is not an AccordionControl.
            AccordionControl accordion = sender as AccordionControl;
            if (accordion == null)
            {
                return;
            }

            // Clicking the element that is already selected changes nothing and skips the rebuild
            // below.
            if (e.Element.Equals(accordion.SelectedElement))
            {
                return;
            }

            // A database already linked as shared cannot switch to dedicated. The message is shown
            // and the click is marked handled, so the toggle below does not run.
            if (e.Element == accDedicated && DatabaseInfo.IsAlreadyLinkedAsShared)
            {
                MetroMessage.Info(ParentForm, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.ALREADY_LINKED_SHARED);
                e.Handled = true;
            }

            if (!e.Handled)
            {
                // If the clicked accordion had no selection, it takes the clicked element and the
                // other accordion is cleared. If it had a different selection, it is cleared and
                // the other accordion selects its first top-level element.
                accordion.SelectedElement = accordion.SelectedElement == null ? e.Element : null;
                var otherAccordion = accordion == accordionOptionDedicated ? accordionOptionShared : accordionOptionDedicated;
                otherAccordion.SelectedElement = accordion.SelectedElement == null ? otherAccordion.Elements.First() : null;
            }

            // Runs even for a blocked click, rebuilding the combo. Visibility then depends only on
            // whether the shared accordion has any selection.
            InitDatabaseCombo();
            SetDatabaseListAndPermissionsVisibility(accordionOptionShared.SelectedElement != null);
        }

        /// <summary>
        /// With false, hides the combo, tooltip and every permission row. With true, shows the
        /// combo, then lays out the permission rows unless PermissionInfo is null, in which case
        /// the rows keep their previous visibility.
        /// </summary>
        private void SetDatabaseListAndPermissionsVisibility(bool visible)
        {
            ShowFrameworkDatabaseCombo(visible);

            if (!visible)
            {
                ShowMainMissingPermissionLabel(false);
                lcServerPermissionsLabel.Visibility = LayoutVisibility.Never;
                lcServerMissingPermissionsList.Visibility = LayoutVisibility.Never;
                lcDatabasePermissionsLabel.Visibility = LayoutVisibility.Never;
                lcDatabaseMissingPermissionsList.Visibility = LayoutVisibility.Never;
            }
            else
            {
                if (PermissionInfo == null)
                {
                    return;
                }

                lblServerPermissionText.AllowHtmlString = true;
                SetPermissionsVisibility();
            }
        }

        /// <summary>
        /// Layout with the heading and one permission list, used by the cloud and first-user cases.
        /// The database and server sub-labels, the server list and their spacers are hidden.
        /// </summary>
        private void SetLayoutControlsVisibility()
        {
            layoutControlItem9.Visibility = LayoutVisibility.Always;
            
            lcDatabasePermissionsLabel.Visibility = LayoutVisibility.Never;
            emptySpaceItem8.Visibility = LayoutVisibility.Never;
            lcDatabaseMissingPermissionsList.Visibility = LayoutVisibility.Always;

            lcServerPermissionsLabel.Visibility = LayoutVisibility.Never;
            emptySpaceItem10.Visibility = LayoutVisibility.Never;
            lcServerMissingPermissionsList.Visibility = LayoutVisibility.Never;
            emptySpaceItem11.Visibility = LayoutVisibility.Never;
        }

        private void ShowFrameworkDatabaseCombo(bool visible)
        {
            lcDatabaseComboBox.Visibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;
            // The info tip icon always follows the combo's visibility.
            lciTooltip.Visibility = lcDatabaseComboBox.Visibility;
        }

        private void ShowMainMissingPermissionLabel(bool visible)
        {
            layoutControlItem9.Visibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        /// <summary>
        /// The cloud branch shows a fixed permission list in bold. On Azure the list depends on
        /// whether the user is the first shared user; on Amazon it depends on whether the database
        /// is already linked as shared. On-premises servers show either "Control server" for a
        /// first user with no framework database, or the split database and server rows when one is
        /// set. In any other case the rows are left as they were.
        /// </summary>
        private void SetPermissionsVisibility()
        {
            if (IsCloud() == true)
            {
                // Calls GetSQLServerVersion again, opening another connection, because the cached
                // IsCloud result does not tell Azure from Amazon.
                var versionOfSqlServer = GetSQLServerVersion(DatabaseInfo.CurrentSession);
                // Vertical autosize keeps the width fixed and lets the height grow, so the long
                // bold list wraps onto more lines.
                lblPermissionsText.AutoSizeMode = LabelAutoSizeMode.Vertical;
                lblPermissionsText.Width = 87;

                lblPermissions.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.CLOUD_LINK_PERMISSIONS;
                if (versionOfSqlServer == SQLServerVersion.SQLAzure)
                {
                    if (IsFirstSharedUser())
                    {
                        lblPermissionsText.Text = "<b>Alter, Select, Insert, Update, Execute, Delete, Create table, Create procedure, Create function, Create schema, View database state</b>";
                        SetLayoutControlsVisibility();
                    }
                    else
                    {
                        lblPermissionsText.Text = "<b>Select, Insert, Update, Execute, Delete, View database state</b>";
                        SetLayoutControlsVisibility();
                    }
                }
                else
                {
                    if (!SetupParameters.DatabaseSetupInfo.IsAlreadyLinkedAsShared)
                    {
                        lblPermissionsText.Text = "<b>Alter, Select, Insert, Update, Execute, Delete, Create table, Create procedure, Create function, Create schema, View definition</b>";
                        SetLayoutControlsVisibility();
                    }
                    else
                    {
                        lblPermissionsText.Text = "<b>Select, Insert, Update, Execute, Delete, View definition</b>";
                        SetLayoutControlsVisibility();
                    }
                }
            }
            else
            {
                if (IsFirstSharedUser() && !IsFrameworkDatabaseSet)
                {
                    lblPermissions.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.SQL_LINK_PERMISSIONS;
                    lblPermissionsText.Text = "<b>Control server</b>";
                    lblPermissionsText.Appearance.TextOptions.VAlignment = VertAlignment.Top;

                    SetLayoutControlsVisibility();
                }
                else if (IsFrameworkDatabaseSet)
                {
                    // The split layout uses the database and server rows, along with their
                    // spacers, and keeps their existing label texts.
                    ShowMainMissingPermissionLabel(true);
                    lblServerPermissionText.AllowHtmlString = true;
                    lcDatabasePermissionsLabel.Visibility = LayoutVisibility.Always;
                    lcDatabaseMissingPermissionsList.Visibility = LayoutVisibility.Always;
                    lcServerPermissionsLabel.Visibility = LayoutVisibility.Always;
                    emptySpaceItem10.Visibility = LayoutVisibility.Always;
                    lcServerMissingPermissionsList.Visibility = LayoutVisibility.Always;
                    emptySpaceItem11.Visibility = LayoutVisibility.Always;
                }
            }
        }

        #region Designer
        /// <summary>
        /// Standard designer disposal: releases the components container if one was created, then
        /// the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainLayout = new DevExpress.XtraLayout.LayoutControl();
            this.infoTipFrameworkDatabase = new SelsaRen.Common.UI.Controls.InfoTipControl();
            this.accordionOptionShared = new SelsaRen.Common.SourceControl.UI.AccordionControlCustom();
            this.RootShared = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accShared = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accordionOptionDedicated = new SelsaRen.Common.SourceControl.UI.AccordionControlCustom();
            this.RootDedicated = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accDedicated = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.lblPermissions = new DevExpress.XtraEditors.LabelControl();
            this.lblFODatabase = new DevExpress.XtraEditors.LabelControl();
            this.lblPermissionsText = new DevExpress.XtraEditors.LabelControl();
            this.lblServerPermission = new DevExpress.XtraEditors.LabelControl();
            this.lblServerPermissionText = new DevExpress.XtraEditors.LabelControl();
            this.cmbFrameworkDatabase = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcDatabaseComboBox = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcDatabasePermissionsLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcDatabaseMissingPermissionsList = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcServerPermissionsLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcServerMissingPermissionsList = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciTooltip = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).BeginInit();
            this.mainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accordionOptionShared)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accordionOptionDedicated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFrameworkDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabaseComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabasePermissionsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabaseMissingPermissionsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerPermissionsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerMissingPermissionsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTooltip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayout
            // 
            this.mainLayout.AllowCustomization = false;
            this.mainLayout.Controls.Add(this.infoTipFrameworkDatabase);
            this.mainLayout.Controls.Add(this.accordionOptionShared);
            this.mainLayout.Controls.Add(this.accordionOptionDedicated);
            this.mainLayout.Controls.Add(this.lblPermissions);
            this.mainLayout.Controls.Add(this.lblFODatabase);
            this.mainLayout.Controls.Add(this.lblPermissionsText);
            this.mainLayout.Controls.Add(this.lblServerPermission);
            this.mainLayout.Controls.Add(this.lblServerPermissionText);
            this.mainLayout.Controls.Add(this.cmbFrameworkDatabase);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 75, 650, 400);
            this.mainLayout.Root = this.Root;
            this.mainLayout.Size = new System.Drawing.Size(567, 367);
            this.mainLayout.TabIndex = 0;
            // 
            // infoTipFrameworkDatabase
            // 
            this.infoTipFrameworkDatabase.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.infoTipFrameworkDatabase.Appearance.Options.UseBackColor = true;
            this.infoTipFrameworkDatabase.Location = new System.Drawing.Point(475, 146);
            this.infoTipFrameworkDatabase.Name = "infoTipFrameworkDatabase";
            this.infoTipFrameworkDatabase.Size = new System.Drawing.Size(16, 20);
            this.infoTipFrameworkDatabase.TabIndex = 45;
            // 
            // accordionOptionShared
            // 
            this.accordionOptionShared.AllowItemSelection = true;
            this.accordionOptionShared.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.RootShared});
            this.accordionOptionShared.Location = new System.Drawing.Point(0, 71);
            this.accordionOptionShared.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.accordionOptionShared.Name = "accordionOptionShared";
            this.accordionOptionShared.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
            this.accordionOptionShared.Size = new System.Drawing.Size(567, 63);
            this.accordionOptionShared.StyleController = this.mainLayout;
            this.accordionOptionShared.TabIndex = 5;
            this.accordionOptionShared.Text = "accordionControlCustom2";
            // 
            // RootShared
            // 
            this.RootShared.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accShared});
            this.RootShared.Expanded = true;
            this.RootShared.HeaderVisible = false;
            this.RootShared.Name = "RootShared";
            this.RootShared.Text = "Element1";
            // 
            // accShared
            // 
            this.accShared.Height = 60;
            this.accShared.Name = "accShared";
            this.accShared.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accShared.Text = "Shared";
            // 
            // accordionOptionDedicated
            // 
            this.accordionOptionDedicated.AllowItemSelection = true;
            this.accordionOptionDedicated.AnimationType = DevExpress.XtraBars.Navigation.AnimationType.NoAnimation;
            this.accordionOptionDedicated.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.RootDedicated});
            this.accordionOptionDedicated.Location = new System.Drawing.Point(0, 0);
            this.accordionOptionDedicated.Name = "accordionOptionDedicated";
            this.accordionOptionDedicated.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
            this.accordionOptionDedicated.ShowGroupExpandButtons = false;
            this.accordionOptionDedicated.Size = new System.Drawing.Size(567, 61);
            this.accordionOptionDedicated.StyleController = this.mainLayout;
            this.accordionOptionDedicated.TabIndex = 4;
            this.accordionOptionDedicated.Text = "accordionControlCustom1";
            // 
            // RootDedicated
            // 
            this.RootDedicated.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accDedicated});
            this.RootDedicated.Expanded = true;
            this.RootDedicated.HeaderVisible = false;
            this.RootDedicated.Name = "RootDedicated";
            this.RootDedicated.Text = "Element1";
            // 
            // accDedicated
            // 
            this.accDedicated.Height = 60;
            this.accDedicated.Name = "accDedicated";
            this.accDedicated.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accDedicated.Text = "Dedicated";
            // 
            // lblPermissions
            // 
            this.lblPermissions.Location = new System.Drawing.Point(12, 190);
            this.lblPermissions.Name = "lblPermissions";
            this.lblPermissions.Size = new System.Drawing.Size(553, 32);
            this.lblPermissions.StyleController = this.mainLayout;
            this.lblPermissions.TabIndex = 40;
            this.lblPermissions.Text = "To link and version control a database in the shared model, the user must have th" +
                "e following permissions \r\ngranted on:";
            // 
            // lblFODatabase
            // 
            this.lblFODatabase.Location = new System.Drawing.Point(26, 226);
            this.lblFODatabase.Name = "lblFODatabase";
            this.lblFODatabase.Size = new System.Drawing.Size(539, 18);
            this.lblFODatabase.StyleController = this.mainLayout;
            this.lblFODatabase.TabIndex = 41;
            this.lblFODatabase.Text = "SelsaRen database:";
            // 
            // lblPermissionsText
            // 
            this.lblPermissionsText.AllowHtmlString = true;
            this.lblPermissionsText.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblPermissionsText.Appearance.Options.UseFont = true;
            this.lblPermissionsText.Location = new System.Drawing.Point(36, 248);
            this.lblPermissionsText.Name = "lblPermissionsText";
            this.lblPermissionsText.Size = new System.Drawing.Size(529, 41);
            this.lblPermissionsText.StyleController = this.mainLayout;
            this.lblPermissionsText.TabIndex = 42;
            this.lblPermissionsText.Text = "Connect, Delete, Execute, Insert, Select, Update";
            // 
            // lblServerPermission
            // 
            this.lblServerPermission.Location = new System.Drawing.Point(26, 293);
            this.lblServerPermission.Name = "lblServerPermission";
            this.lblServerPermission.Size = new System.Drawing.Size(539, 18);
            this.lblServerPermission.StyleController = this.mainLayout;
            this.lblServerPermission.TabIndex = 43;
            this.lblServerPermission.Text = "SQL Server instance:";
            // 
            // lblServerPermissionText
            // 
            this.lblServerPermissionText.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblServerPermissionText.Appearance.Options.UseFont = true;
            this.lblServerPermissionText.Location = new System.Drawing.Point(36, 315);
            this.lblServerPermissionText.Name = "lblServerPermissionText";
            this.lblServerPermissionText.Size = new System.Drawing.Size(529, 25);
            this.lblServerPermissionText.StyleController = this.mainLayout;
            this.lblServerPermissionText.TabIndex = 44;
            this.lblServerPermissionText.Text = "View any definition";
            // 
            // cmbFrameworkDatabase
            // 
            this.cmbFrameworkDatabase.Location = new System.Drawing.Point(69, 146);
            this.cmbFrameworkDatabase.Name = "cmbFrameworkDatabase";
            this.cmbFrameworkDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbFrameworkDatabase.Size = new System.Drawing.Size(402, 20);
            this.cmbFrameworkDatabase.StyleController = this.mainLayout;
            this.cmbFrameworkDatabase.TabIndex = 6;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.lcDatabaseComboBox,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem4,
            this.layoutControlItem9,
            this.lcDatabasePermissionsLabel,
            this.lcDatabaseMissingPermissionsList,
            this.lcServerPermissionsLabel,
            this.lcServerMissingPermissionsList,
            this.emptySpaceItem1,
            this.emptySpaceItem5,
            this.emptySpaceItem6,
            this.lciTooltip,
            this.emptySpaceItem7,
            this.emptySpaceItem8,
            this.emptySpaceItem9,
            this.emptySpaceItem10,
            this.emptySpaceItem11});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(567, 367);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.accordionOptionDedicated;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(567, 61);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.accordionOptionShared;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 71);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem2.Size = new System.Drawing.Size(567, 63);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // lcDatabaseComboBox
            // 
            this.lcDatabaseComboBox.Control = this.cmbFrameworkDatabase;
            this.lcDatabaseComboBox.Location = new System.Drawing.Point(14, 144);
            this.lcDatabaseComboBox.Name = "lcDatabaseComboBox";
            this.lcDatabaseComboBox.Size = new System.Drawing.Size(459, 24);
            this.lcDatabaseComboBox.Text = "Database:";
            this.lcDatabaseComboBox.TextSize = new System.Drawing.Size(50, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 134);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(567, 10);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 144);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(14, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(493, 144);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(74, 24);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.lblPermissions;
            this.layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem9.CustomizationFormText = "layoutControlItem9";
            this.layoutControlItem9.Location = new System.Drawing.Point(10, 188);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(0, 36);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(540, 36);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(557, 36);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            this.layoutControlItem9.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lcDatabasePermissionsLabel
            // 
            this.lcDatabasePermissionsLabel.Control = this.lblFODatabase;
            this.lcDatabasePermissionsLabel.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lcDatabasePermissionsLabel.CustomizationFormText = "layoutControlItem8";
            this.lcDatabasePermissionsLabel.Location = new System.Drawing.Point(10, 224);
            this.lcDatabasePermissionsLabel.MaxSize = new System.Drawing.Size(0, 22);
            this.lcDatabasePermissionsLabel.MinSize = new System.Drawing.Size(540, 22);
            this.lcDatabasePermissionsLabel.Name = "lcDatabasePermissionsLabel";
            this.lcDatabasePermissionsLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(16, 2, 2, 2);
            this.lcDatabasePermissionsLabel.Size = new System.Drawing.Size(557, 22);
            this.lcDatabasePermissionsLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcDatabasePermissionsLabel.TextSize = new System.Drawing.Size(0, 0);
            this.lcDatabasePermissionsLabel.TextVisible = false;
            this.lcDatabasePermissionsLabel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lcDatabaseMissingPermissionsList
            // 
            this.lcDatabaseMissingPermissionsList.Control = this.lblPermissionsText;
            this.lcDatabaseMissingPermissionsList.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lcDatabaseMissingPermissionsList.CustomizationFormText = "layoutControlItem10";
            this.lcDatabaseMissingPermissionsList.Location = new System.Drawing.Point(10, 246);
            this.lcDatabaseMissingPermissionsList.MaxSize = new System.Drawing.Size(0, 45);
            this.lcDatabaseMissingPermissionsList.MinSize = new System.Drawing.Size(540, 45);
            this.lcDatabaseMissingPermissionsList.Name = "lcDatabaseMissingPermissionsList";
            this.lcDatabaseMissingPermissionsList.Padding = new DevExpress.XtraLayout.Utils.Padding(26, 2, 2, 2);
            this.lcDatabaseMissingPermissionsList.Size = new System.Drawing.Size(557, 45);
            this.lcDatabaseMissingPermissionsList.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcDatabaseMissingPermissionsList.TextSize = new System.Drawing.Size(0, 0);
            this.lcDatabaseMissingPermissionsList.TextVisible = false;
            this.lcDatabaseMissingPermissionsList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lcServerPermissionsLabel
            // 
            this.lcServerPermissionsLabel.Control = this.lblServerPermission;
            this.lcServerPermissionsLabel.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lcServerPermissionsLabel.CustomizationFormText = "layoutControlItem11";
            this.lcServerPermissionsLabel.Location = new System.Drawing.Point(10, 291);
            this.lcServerPermissionsLabel.MaxSize = new System.Drawing.Size(0, 22);
            this.lcServerPermissionsLabel.MinSize = new System.Drawing.Size(540, 22);
            this.lcServerPermissionsLabel.Name = "lcServerPermissionsLabel";
            this.lcServerPermissionsLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(16, 2, 2, 2);
            this.lcServerPermissionsLabel.Size = new System.Drawing.Size(557, 22);
            this.lcServerPermissionsLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcServerPermissionsLabel.TextSize = new System.Drawing.Size(0, 0);
            this.lcServerPermissionsLabel.TextVisible = false;
            this.lcServerPermissionsLabel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lcServerMissingPermissionsList
            // 
            this.lcServerMissingPermissionsList.Control = this.lblServerPermissionText;
            this.lcServerMissingPermissionsList.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lcServerMissingPermissionsList.CustomizationFormText = "layoutControlItem12";
            this.lcServerMissingPermissionsList.Location = new System.Drawing.Point(10, 313);
            this.lcServerMissingPermissionsList.MaxSize = new System.Drawing.Size(0, 29);
            this.lcServerMissingPermissionsList.MinSize = new System.Drawing.Size(540, 29);
            this.lcServerMissingPermissionsList.Name = "lcServerMissingPermissionsList";
            this.lcServerMissingPermissionsList.Padding = new DevExpress.XtraLayout.Utils.Padding(26, 2, 2, 2);
            this.lcServerMissingPermissionsList.Size = new System.Drawing.Size(557, 29);
            this.lcServerMissingPermissionsList.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcServerMissingPermissionsList.TextSize = new System.Drawing.Size(0, 0);
            this.lcServerMissingPermissionsList.TextVisible = false;
            this.lcServerMissingPermissionsList.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 342);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(567, 25);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 61);
            this.emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(567, 10);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 168);
            this.emptySpaceItem6.MaxSize = new System.Drawing.Size(0, 20);
            this.emptySpaceItem6.MinSize = new System.Drawing.Size(540, 20);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(567, 20);
            this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciTooltip
            // 
            this.lciTooltip.Control = this.infoTipFrameworkDatabase;
            this.lciTooltip.Location = new System.Drawing.Point(473, 144);
            this.lciTooltip.MaxSize = new System.Drawing.Size(20, 0);
            this.lciTooltip.MinSize = new System.Drawing.Size(20, 5);
            this.lciTooltip.Name = "lciTooltip";
            this.lciTooltip.Size = new System.Drawing.Size(20, 24);
            this.lciTooltip.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTooltip.TextSize = new System.Drawing.Size(0, 0);
            this.lciTooltip.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 188);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(10, 36);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(0, 224);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(10, 22);
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(0, 246);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(10, 45);
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(0, 291);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(10, 22);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(0, 313);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(10, 29);
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DevelopmentModelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainLayout);
            this.Name = "DevelopmentModelControl";
            this.Size = new System.Drawing.Size(567, 367);
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).EndInit();
            this.mainLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accordionOptionShared)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accordionOptionDedicated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFrameworkDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabaseComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabasePermissionsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabaseMissingPermissionsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerPermissionsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerMissingPermissionsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTooltip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Stays null unless the designer adds components that need a container, which is why
        /// Dispose checks it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LayoutControl mainLayout;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem lcDatabaseComboBox;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;
        private EmptySpaceItem emptySpaceItem4;
        /// <summary>
        /// IsSharedModelSelected reads this accordion's SelectedElement.
        /// </summary>
        private AccordionControlCustom accordionOptionShared;
        private AccordionControlElement accShared;
        /// <summary>
        /// Starts selected unless the database is already linked as shared.
        /// </summary>
        private AccordionControlCustom accordionOptionDedicated;
        private AccordionControlElement accDedicated;
        private LabelControl lblPermissions;
        private LabelControl lblFODatabase;
        private LabelControl lblPermissionsText;
        private LabelControl lblServerPermission;
        private LabelControl lblServerPermissionText;
        /// <summary>
        /// Hosts lblPermissions, the heading above the permission lists. The designer hides it at
        /// start.
        /// </summary>
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem lcDatabasePermissionsLabel;
        /// <summary>
        /// Hosts lblPermissionsText, the row whose text the cloud and first-user cases overwrite.
        /// </summary>
        private LayoutControlItem lcDatabaseMissingPermissionsList;
        private LayoutControlItem lcServerPermissionsLabel;
        private LayoutControlItem lcServerMissingPermissionsList;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem6;
        private AccordionControlElement RootShared;
        private AccordionControlElement RootDedicated;
        /// <summary>
        /// Framework database picker, locked by SetFrameworkDbExclusive or made editable by
        /// SetComboBoxEditable.
        /// </summary>
        private ImageComboBoxEdit cmbFrameworkDatabase;
        private InfoTipControl infoTipFrameworkDatabase;
        private LayoutControlItem lciTooltip;
        private EmptySpaceItem emptySpaceItem7;
        private EmptySpaceItem emptySpaceItem8;
        private EmptySpaceItem emptySpaceItem9;
        private EmptySpaceItem emptySpaceItem10;
        private EmptySpaceItem emptySpaceItem11;
        #endregion
    }
}
