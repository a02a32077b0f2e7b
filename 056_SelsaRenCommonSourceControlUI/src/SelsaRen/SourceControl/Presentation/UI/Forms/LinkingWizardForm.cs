/*
 * Runs a modal wizard that links a database to source control: ShowSetup either links directly in
 * silent mode, or builds this form, fills it from the setup parameters and shows it. The left
 * accordion lists the pages (connection type, development model, system login, plus optional tabs
 * in an advanced group), and each element's Tag holds the user control that SwitchViewPanel puts
 * into mainPanel when the menu navigator changes page. Each source-control type has one lazily
 * created login control working on its own clone of the connection info, and the chosen control's
 * model is copied into the view model before finishing. Finish maps the repository under a
 * progress dialog, checks the folder layout, then saves attached tabs and recent connections.
 * Setup must run in order: login controls, accordion tags, bindings, then extra tabs.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.Properties;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.SourceControl.UI.NewImplementation;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Views;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.SourceControl.Presentation.UI.LinkingWizard;
using SelsaRen.SourceControl.Presentation.UI.LinkingWizard.Views;
using SelsaRen.SourceControl.Presentation.UI.Options.Enums;
using DevExpress.Utils.MVVM;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CheckEdit = DevExpress.XtraEditors.CheckEdit;
using ComboBoxEdit = DevExpress.XtraEditors.ComboBoxEdit;
using GuiStrings = SelsaRen.Common.SourceControl.UI.Properties.GuiStrings;
using Resources = SelsaRen.Common.SourceControl.Properties.Resources;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.UI.Forms
{
    public class LinkingWizardForm : XtraForm
    {
        private MVVMContextFluentAPI<LinkingWizardViewModel> m_fluentApi;
        /// <summary>
        /// Each login control is built on first use of Value, so types the user never picks are
        /// never created; SetBinding forces the TFS one and InitAccordions the Git one.
        /// </summary>
        private Lazy<GitLoginControl> m_gitLoginControl;
        private bool m_initialized;
        private MenuNavigator m_menuNavigator;
        private Lazy<MercurialLoginControl> m_mercurialLoginControl;
        private Lazy<PerforceLoginControl> m_perforceLoginControl;
        private SetupParameters m_setupParameters;
        private Lazy<SubversionLoginControl> m_subversionLoginControl;
        private Lazy<TeamFSLoginControl> m_tfsLoginControl;
        private LinkingWizardViewModel m_viewModel;
        private Lazy<WorkingFolderLoginControl> m_workingFolderLoginControl;
        /// <summary>
        /// Static, so it is shared by every wizard instance and holds the object filter passed to
        /// the latest UI setup.
        /// </summary>
        private static ILinkingWizard m_objectFilter;
        /// <summary>
        /// Extra pages added through AttachNewTab; each one's Save is called at the end of
        /// OnFinish.
        /// </summary>
        private readonly List<ILinkingWizard> m_attachedTabs = new List<ILinkingWizard>();

        private IContainer components;
        private AccordionControl accordionControl1;
        private AccordionControlElement mainElement;
        private PanelControl buttonsPanel;
        private LayoutControl layoutControl;
        private SimpleButton btnCancel;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem1;
        private EmptySpaceItem emptySpaceItem2;
        private SimpleButton btnFinish;
        private LayoutControlItem layoutControlItem2;
        private SimpleButton btnPrev;
        private LayoutControlItem layoutControlItem3;
        private AccordionControlElement accConnectionType;
        private AccordionControlElement accDevelopmentModel;
        private AccordionControlElement accSystemLogin;
        private PanelControl mainPanel;
        private LayoutControlItem layoutControlItem5;
        private EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Only wires the designer layout, navigator and buttons; the page controls and bindings
        /// come later from Initialize, which needs setup parameters.
        /// </summary>
        public LinkingWizardForm()
        {
            if (m_initialized)
            {
                return;
            }

            InitializeComponent();
            InitMenuNavigator();
            InitEvents();
            SwitchViewPanel(accConnectionType);

            m_initialized = true;
            // The static methods (Link, IsFolderStructureCorrect, CheckIfProjectIsCorrect) use
            // this last constructed form as the owner of their message boxes.
            s_linkingWizardForm = this;
            // Lets the form see keystrokes before the focused control does, which a form-level
            // handler such as LinkingWizardForm_KeyDown relies on for Ctrl+V.
            KeyPreview = true;
        }

        /// <summary>
        /// Reads through m_viewModel, so it throws until Initialize has created the view model.
        /// </summary>
        public MsSQLConnectionInfo Session => m_viewModel.Model.DatabaseSetupInfo.CurrentSession;
        public static string RefreshToken { get; set; }
        private static LinkingWizardForm s_linkingWizardForm { get; set; }
        /// <summary>
        /// Builds the expanded group on first access and appends it as the last child of the first
        /// top-level accordion element (mainElement), so later tabs appear after System login.
        /// </summary>
        private AccordionControlElement AdvancedTab
        {
            get
            {
                if (m_advancedTab != null)
                {
                    return m_advancedTab;
                }

                m_advancedTab = new AccordionControlElement(ElementStyle.Group)
                {
                    Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.ADVANCED_OPTIONS,
                    Expanded = true,
                    Name = "AdvancedOptions"
                };
                var elements = accordionControl1.Elements.First().Elements;
                elements.Insert(elements.Count, m_advancedTab);
                return m_advancedTab;
            }
        }

        /// <summary>
        /// Requires Initialize to have run, because accDevelopmentModel.Tag must already hold the
        /// DevelopmentModelControl whose ModelChanged event the new tab subscribes to. The control
        /// is stored as the element's Tag so SwitchViewPanel can show it, and each tab is appended
        /// after the ones already attached.
        /// </summary>
        public void AttachNewTab(ILinkingWizard control, int index, string title)
        {
            var tabControl = new AccordionControlElement(ElementStyle.Item) {Text = title, Tag = control};
            ((DevelopmentModelControl) accDevelopmentModel.Tag).ModelChanged += control.DatabaseModelChanged;
            AdvancedTab.Elements.Insert(AdvancedTab.Elements.Count, tabControl);
            m_attachedTabs.Add(control);
        }

        /// <summary>
        /// Stores the resolved local root back into the parameters before either path runs. Any
        /// exception is logged and turned into null, so callers cannot tell a failure from a
        /// cancelled dialog; a null SourceControlConnectionInfo also ends up here, because the
        /// assignment throws.
        /// </summary>
        public static SetupParameters ShowSetup(SetupParameters setupParameters, bool silent = false, ILinkingWizard objectFilter = null, ILinkingWizard scriptOptions = null, Telemetry telemetry = null)
        {
            try
            {
                setupParameters.SourceControlConnectionInfo.LocalRootPath = GetLocalPath(setupParameters);
                return silent ? SilentSetup(setupParameters) : UISetup(setupParameters, objectFilter, scriptOptions, telemetry);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        private static void AddObjectFilter(ILinkingWizard objectFilter, LinkingWizardForm linkingWizardForm)
        {
            if (objectFilter == null)
            {
                return;
            }

            m_objectFilter = objectFilter;
            linkingWizardForm.AttachNewTab(objectFilter, 2, "Object filter");
        }

        private static void AddScriptOptions(ILinkingWizard scriptOptions, LinkingWizardForm linkingWizardForm)
        {
            if (scriptOptions == null)
            {
                return;
            }

            linkingWizardForm.AttachNewTab(scriptOptions, 3, "Script options");
        }
        
        /// <summary>
        /// With no argument the type comes from the connection-type page. Reading Value creates the
        /// matching login control if needed, and its model replaces the view model's connection
        /// info. A type outside the six cases leaves the current binding unchanged.
        /// </summary>
        private void BindSelectedLoginControl(SCNativeType? scType = default)
        {
            switch (scType ?? GetCurrentScType())
            {
                case SCNativeType.GIT:
                    m_viewModel.Model.SourceControlConnectionInfo = m_gitLoginControl.Value.ViewModel.Model;
                    break;
                case SCNativeType.Mercurial:
                    m_viewModel.Model.SourceControlConnectionInfo = m_mercurialLoginControl.Value.ViewModel.Model;
                    break;
                case SCNativeType.SVN:
                    m_viewModel.Model.SourceControlConnectionInfo = m_subversionLoginControl.Value.ViewModel.Model;
                    break;
                case SCNativeType.Perforce:
                    m_viewModel.Model.SourceControlConnectionInfo = m_perforceLoginControl.Value.ViewModel.Model;
                    break;
                case SCNativeType.TFS:
                    m_viewModel.Model.SourceControlConnectionInfo = m_tfsLoginControl.Value.ViewModel.Model;
                    break;
                case SCNativeType.WorkingFolder:
                    m_viewModel.Model.SourceControlConnectionInfo = m_workingFolderLoginControl.Value.ViewModel.Model;
                    break;
            }
        }

        /// <summary>
        /// Used to show the Prev button only when the navigator is not on its first page: IsFirst
        /// true becomes ContentVisible false.
        /// </summary>
        private static void ConvertBool(object sender, ConvertEventArgs e) => e.Value = !(bool) e.Value;

        /// <summary>
        /// Maps the navigator's IsLast flag to the main button caption: true gives "Finish", false
        /// gives "Next &gt;".
        /// </summary>
        private static void ConvertToCaption(object sender, ConvertEventArgs e) => e.Value = (bool) e.Value ? "Finish" : "Next >";

        /// <summary>
        /// The new() constraint does not cover the one-argument constructor this call needs; a type
        /// without a constructor taking the model throws MissingMethodException at run time.
        /// </summary>
        private static T CreateView<T>(SourceControlConnectionInfo model) where T : new() => (T) Activator.CreateInstance(typeof(T), model);

        /// <summary>
        /// The working-folder option wins over the combo box; otherwise the combo's displayed text
        /// is a description mapped back to the enum. First throws if the page has no control named
        /// cmbSCSystemType.
        /// </summary>
        private SCNativeType GetCurrentScType()
        {
            var control = (ConnectionTypeControl) accConnectionType.Tag;
            if (control.IsWorkingFolder())
            {
                return SCNativeType.WorkingFolder;
            }

            var comboBox = control.Controls.Find("cmbSCSystemType", true).First() as ComboBoxEdit;
            return (comboBox?.EditValue.ToString()).GetEnumFromDescription<SCNativeType>();
        }
        
        /// <summary>
        /// Each call appends one more level, so a root of C:\Data becomes C:\Data\SourceControl,
        /// and with no root the application's app-data folder is used instead.
        /// </summary>
        private static string GetLocalPath(SetupParameters setupParameters)
        {
            if (setupParameters.SourceControlConnectionInfo?.LocalRootPath != null)
            {
                return Path.Combine(setupParameters.SourceControlConnectionInfo.LocalRootPath, "SourceControl");
            }
            
            return Path.Combine(setupParameters.ProductInfo.ApplicationAppDataFolder, "SourceControl");
        }

        /// <summary>
        /// The Git login page is placed in mainPanel as the default system-login page; Initialize
        /// then moves the navigator to the connection-type page.
        /// </summary>
        private void InitAccordions()
        {
            accSystemLogin.Tag = m_gitLoginControl.Value;
            mainPanel.Controls.Add((Control) accSystemLogin.Tag);

            accConnectionType.Tag = new ConnectionTypeControl();
            accDevelopmentModel.Tag = new DevelopmentModelControl(m_setupParameters);

            accordionControl1.AllowItemSelection = true;
            accordionControl1.SelectedElement = accSystemLogin;
        }

        private void InitEvents()
        {
            // Showing the form here makes it visible as soon as it loads.
            Load += (sender, e) => Visible = true;

            btnCancel.Click += OnCancel;
            // One button serves as both Next and Finish: it moves forward until the last page, and
            // there it runs OnFinish only when the navigator's validation passes.
            btnFinish.Click += (s, e) =>
            {
                if (m_menuNavigator.IsLast)
                {
                    if (!m_menuNavigator.Validate())
	                {
		                return;
	                }

                    OnFinish();
                    return;
                }

                m_menuNavigator.Next();
            };
            btnPrev.Click += (s, e) => m_menuNavigator.Prev();
        }

        /// <summary>
        /// The order matters: login controls must exist before InitAccordions reads the Git one,
        /// and the accordion Tags must be set before SetBinding casts them.
        /// </summary>
        private void Initialize(SetupParameters model)
        {
            m_setupParameters = model;
            InitScLoginControls(model.SourceControlConnectionInfo);
            InitAccordions();
            SetBinding(m_setupParameters);
            m_menuNavigator.Clicked(accConnectionType, false);
        }

        private void InitMenuNavigator()
        {
            m_menuNavigator = new MenuNavigator(accordionControl1);
            m_menuNavigator.MenuChanged += (s, e) => SwitchViewPanel(e);
        }

        /// <summary>
        /// Each login control gets its own Clone of the incoming model, so edits made on one type's
        /// page do not leak into another's until BindSelectedLoginControl copies the chosen one.
        /// </summary>
        private void InitScLoginControls(SourceControlConnectionInfo model)
        {
            m_gitLoginControl = new Lazy<GitLoginControl>(() => CreateView<GitLoginControl>(model.Clone()));
            m_mercurialLoginControl = new Lazy<MercurialLoginControl>(() => CreateView<MercurialLoginControl>(model.Clone()));
            m_subversionLoginControl = new Lazy<SubversionLoginControl>(() => CreateView<SubversionLoginControl>(model.Clone()));
            m_tfsLoginControl = new Lazy<TeamFSLoginControl>(() => CreateView<TeamFSLoginControl>(model.Clone()));
            m_perforceLoginControl = new Lazy<PerforceLoginControl>(() => CreateView<PerforceLoginControl>(model.Clone()));
            m_workingFolderLoginControl = new Lazy<WorkingFolderLoginControl>(() => CreateView<WorkingFolderLoginControl>(model.Clone()));
        }

        /// <summary>
        /// With skipMapping set it only logs and reports success. Otherwise it deletes the local
        /// root folder and then asks the driver to map the repository into it; any exception is
        /// shown as a message and reported as false.
        /// </summary>
        private static bool Link(SourceControlConnectionInfo sourceControlConnectionInfo, IProgressUpdate progress = null, bool skipMapping = false)
        {
            Logger.Info(SelsaRen.SourceControl.Presentation.Properties.GUIStrings.LOGIN_INFO, sourceControlConnectionInfo.Username, sourceControlConnectionInfo.RepositoryPath, sourceControlConnectionInfo.LocalProjectPath);
            if (skipMapping)
            {
                return true;
            }
            
            try
            {
                progress?.StartStep(0);
                IOHelper.DeleteDirectory(sourceControlConnectionInfo.LocalRootPath);
                
                progress?.StartStep(0);
                SourceControlDriver.Driver(sourceControlConnectionInfo).MapRepository();
                
                return true;
            }
            catch (Exception e)
            {
                MetroMessage.Info(s_linkingWizardForm, e.Message);
                
                return false;
            }
        }

        /// <summary>
        /// A failed check warns the user and, for drivers that support a project type, removes the
        /// mapping just made.
        /// </summary>
        private static bool IsFolderStructureCorrect(string path, SourceControlConnectionInfo sourceControlConnectionInfo)
        {
            var result = ConnectionSettings.TestFolderStructure(path);
            if (!result)
            {
                MetroMessage.Info(s_linkingWizardForm, GuiStrings.WARNING_REPOSITORY_NOT_EMPTY);
                if (SourceControlDriver.Driver(sourceControlConnectionInfo).SupportsProjectType)
                {
                    SourceControlDriver.Driver(sourceControlConnectionInfo).RemoveMapping();
                }
            }

            return result;
        }

        private bool SkipMapping(SourceControlConnectionInfo connectionInfo)
        {
            var sourceControlType = connectionInfo.SourceControlType;
            if (sourceControlType != SCNativeType.GIT && sourceControlType != SCNativeType.GIT)
            {
                return false;
            }

            return IsRepositoryMapped();
        }

        /// <summary>
        /// Telemetry is optional, so the feature click is recorded only when a Telemetry object was
        /// supplied.
        /// </summary>
        private void LinkingWizardForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Reactive?.FeatureClick("Forms.SetupWizardForm", nameof(HelpButtonClicked), null);
            Help.ShowHelp(this, GuiStrings.SC_WIZARD_HELP);
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles clicks in both option accordions of the connection-type page; an element whose
        /// name contains "WorkingFolder" selects the working-folder type, any other uses the page's
        /// selected type.
        /// </summary>
        private void OnClickedChanged(object sender, ElementClickEventArgs e)
        {
            var connectionType = accConnectionType.Tag as ConnectionTypeControl;
            if (connectionType == null)
            {
                return;
            }

            var item = sender as AccordionControlCustom;
            if (item == null)
            {
                return;
            }

            var type = item.Name.Contains("WorkingFolder") ? SCNativeType.WorkingFolder : connectionType.SourceControlType();
            SwitchLoginPageControl(type);
            BindSelectedLoginControl(type);
        }

        /// <summary>
        /// Server-model connections have their folder structure checked on the repository path
        /// before linking; other models are linked first, then checked for project existence
        /// (skipped for Perforce) and local project folder structure. Each failed check returns
        /// with DialogResult unset, so the dialog stays open.
        /// </summary>
        private void OnFinish()
        {
            BindSelectedLoginControl();

            try
            {
                var sourceControlConnectionInfo = m_viewModel.Model.SourceControlConnectionInfo;

                // File-protocol connections record the local machine and Windows user as the user
                // name.
                if (sourceControlConnectionInfo.Protocol == SourceControlConnectionProtocol.File)
                {
                    sourceControlConnectionInfo.Username = Environment.MachineName + "\\" + Environment.UserName;
                }

                if (sourceControlConnectionInfo.Protocol == SourceControlConnectionProtocol.UNC || sourceControlConnectionInfo.SourceControlType == SCNativeType.WorkingFolder)
                {
                    sourceControlConnectionInfo.NetworkRepositoryPath = IOHelper.GetNetworkPath(sourceControlConnectionInfo.RepositoryPath);
                }

                // Any exception from here on is caught below, logged and shown, and the dialog
                // stays open.
                Validator.ChecksIfFODatabaseAlreadyCreatedByAnotherUser(m_viewModel.Model);

                var linkSucceeded = false;
                if (sourceControlConnectionInfo.SourceControlModel == SourceControlModel.Server)
                {
                    linkSucceeded = true;
                    if (!IsFolderStructureCorrect(sourceControlConnectionInfo.RepositoryPath, sourceControlConnectionInfo))
                    {
                        return;
                    }
                }

                // Mapping is skipped when the Git or Mercurial login control reports the
                // repository as already mapped; on failure the partly created local root is
                // deleted.
                if (!ProgressHelper.ShowProgress<bool>(this, new List<string> {SelsaRen.SourceControl.Presentation.Properties.GUIStrings.LINKING_DB_TO_SC}, progress => Link(sourceControlConnectionInfo, progress, IsRepositoryMapped())))
                {
                    if (Directory.Exists(sourceControlConnectionInfo.LocalRootPath))
                    {
                        IOHelper.DeleteDirectory(sourceControlConnectionInfo.LocalRootPath, true);
                    }
                    return;
                }

                if (linkSucceeded)
                {
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    var isProjectCorrect = true;
                    if (sourceControlConnectionInfo.SourceControlType != SCNativeType.Perforce)
                    {
                        isProjectCorrect = CheckIfProjectIsCorrect(sourceControlConnectionInfo);
                    }
                    if (!isProjectCorrect)
                    {
                        return;
                    }

                    if (!IsFolderStructureCorrect(sourceControlConnectionInfo.LocalProjectPath, sourceControlConnectionInfo))
                    {
                        return;
                    }

                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
                MetroMessage.Info(this, e.Message);
            }

            // Reached after success or after a caught exception; the early returns above skip it.
            m_attachedTabs.ForEach(x => x.Save());
            SaveRecentConnections();
        }

        /// <summary>
        /// A missing local project folder counts as an incorrect project; the user is told the
        /// relative path, and the mapping is removed for drivers that support a project type.
        /// </summary>
        private static bool CheckIfProjectIsCorrect(SourceControlConnectionInfo sourceControlConnectionInfo)
        {
            if (Directory.Exists(sourceControlConnectionInfo.LocalProjectPath))
            {
                return true;
            }

            MetroMessage.Info(s_linkingWizardForm, string.Format(SelsaRen.SourceControl.Presentation.Properties.GUIStrings.PROJECT_DOESNT_EXIST, sourceControlConnectionInfo.RelativeProjectPath));

            if (SourceControlDriver.Driver(sourceControlConnectionInfo).SupportsProjectType)
            {
                SourceControlDriver.Driver(sourceControlConnectionInfo).RemoveMapping();
            }

            return false;
        }

        /// <summary>
        /// Deleted as a whole when the form closes.
        /// </summary>
        public string TmpRepositoriesRootFolder => Path.Combine(ProductInfo.Instance.ApplicationAppDataFolder, "login");

        private void OnMenuItemClicked(object menuItem, EventArgs e)
        {
            m_menuNavigator.Clicked(menuItem as AccordionControlElement, true);
        }

        /// <summary>
        /// The page is switched to the type chosen in the combo box, while the model is bound from
        /// GetCurrentScType, which prefers the working-folder option if that is active.
        /// </summary>
        private void OnSelectedScTypeChanged(object sender, EventArgs e)
        {
            var type = ((sender as ComboBoxEdit)?.EditValue.ToString()).GetEnumFromDescription<SCNativeType>();
            SwitchLoginPageControl(type);
            BindSelectedLoginControl();
        }

        /// <summary>
        /// Stores m_setupParameters' connection info, and only after the dialog result was set to
        /// OK.
        /// </summary>
        private void SaveRecentConnections()
        {
            if (DialogResult != DialogResult.OK)
            {
                return;
            }

            RecentConnections.Instance.Update(m_setupParameters.SourceControlConnectionInfo);
            RecentConnections.Instance.Save();
        }

        /// <summary>
        /// Creates the view model and links the page controls to it. Controls are found by name on
        /// the page user controls: First throws if a name is missing, and the as casts yield null
        /// if the type differs, which the later null checks cover. Event handlers are attached
        /// last, after the bindings have set initial values.
        /// </summary>
        private void SetBinding(SetupParameters model)
        {
            m_viewModel = new LinkingWizardViewModel(model);
            m_fluentApi = m_viewModel.FluentApi(components);
            var connectionType = (ConnectionTypeControl) accConnectionType.Tag;
            var developmentModel = (DevelopmentModelControl) accDevelopmentModel.Tag;

            BindSelectedLoginControl();
            var cmbSCSystemType = connectionType.Controls.Find("cmbSCSystemType", true).First() as ComboBoxEdit;
            m_fluentApi.SetBinding(cmbSCSystemType, c => c.Text, vm => vm.Model.SourceControlConnectionInfo.SourceControlType, type => type.GetDescription(),  o => o.ToString().GetEnumFromDescription<SCNativeType>());
            
            var accordionWorkingFolder = connectionType.Controls.Find("accordionOptionWorkingFolder", true).First() as AccordionControl;
            var accordionNative = connectionType.Controls.Find("accordionOptionNative", true).First() as AccordionControl;

            var tfsFluentApi = m_tfsLoginControl.Value.ViewModel.FluentApi<SourceControlInfoViewModel>(m_tfsLoginControl.Value.Container);
            var checkEditCheckInPolicy = connectionType.Controls.Find("checkEditCheckInPolicy", true).First() as CheckEdit;
            tfsFluentApi.SetBinding(checkEditCheckInPolicy, c => c.Checked, vm => vm.Model.CheckInPolicy);

            var accordionDedicated = developmentModel.Controls.Find("accordionOptionDedicated", true).First() as AccordionControl;
            // Dedicated maps to the accordion's first element and any other model to no selection;
            // in reverse, any selected element means Dedicated and none means Shared.
            m_fluentApi.SetBinding(accordionDedicated, c => c.SelectedElement, vm => vm.Model.DatabaseSetupInfo.DatabaseModel,
                mod => mod == SelsaRen.Common.SC.Enums.DatabaseModel.Dedicated ? accordionDedicated?.Elements[0] : null,
                el => el != null ? SelsaRen.Common.SC.Enums.DatabaseModel.Dedicated : SelsaRen.Common.SC.Enums.DatabaseModel.Shared);
            var cmbFrameworkDatabase = developmentModel.Controls.Find("cmbFrameworkDatabase", true).First() as ComboBoxEdit;
            m_fluentApi.SetBinding(cmbFrameworkDatabase, c => c.EditValue, vm => vm.Model.DatabaseSetupInfo.FrameworkDatabase, null, null);
            if (cmbFrameworkDatabase != null)
            {
                cmbFrameworkDatabase.SelectedText = "SelsaRen";
            }

            // Prev is shown only when the navigator is not on the first page, and the main button
            // caption follows IsLast.
            Binding visibleBinding = new Binding("ContentVisible", m_menuNavigator, "IsFirst");
            visibleBinding.Format += ConvertBool;

            layoutControlItem3.DataBindings.Add(visibleBinding);

            Binding buttonFinishBinding = new Binding("Text", m_menuNavigator, "IsLast");
            buttonFinishBinding.Format += ConvertToCaption;

            btnFinish.DataBindings.Add(buttonFinishBinding);

            if (cmbSCSystemType != null)
            {
                cmbSCSystemType.EditValueChanged += OnSelectedScTypeChanged;                
            }

            if (accordionWorkingFolder != null)
            {
                accordionWorkingFolder.ElementClick += OnClickedChanged;
            }
            if (accordionNative != null)
            {
                accordionNative.ElementClick += OnClickedChanged;
            }
        }

        private static SetupParameters SilentSetup(SetupParameters setupParameters)
        {
            var linked = Link(setupParameters.SourceControlConnectionInfo);
            // Silent setup returns the parameters only when Link succeeds, and null otherwise. Without
            // an open form, the message owner is whatever form was stored last.
            return linked ? setupParameters : null;
        }

        /// <summary>
        /// Only Git and Mercurial can report an existing mapping; every other type returns false,
        /// so OnFinish then maps the repository.
        /// </summary>
        private bool IsRepositoryMapped()
        {
            var scType = m_viewModel.Model.SourceControlConnectionInfo.SourceControlType;
            if (scType != SCNativeType.GIT && scType != SCNativeType.Mercurial)
            {
                return false;
            }

            var user = scType == SCNativeType.GIT ? m_gitLoginControl.Value.ActiveLoginControl : m_mercurialLoginControl.Value.ActiveLoginControl;
            return user.IsRepositoryMapped;
        }

        /// <summary>
        /// Only changes the Tag of the system-login element; the panel shows the new control when
        /// the navigator next switches to that page. Types outside the six cases keep the previous
        /// control.
        /// </summary>
        private void SwitchLoginPageControl(SCNativeType type)
        {
            switch (type)
            {
                case SCNativeType.GIT:
                    accSystemLogin.Tag = m_gitLoginControl.Value;
                    break;
                case SCNativeType.Mercurial:
                    accSystemLogin.Tag = m_mercurialLoginControl.Value;
                    break;
                case SCNativeType.SVN:
                    accSystemLogin.Tag = m_subversionLoginControl.Value;
                    break;
                case SCNativeType.Perforce:
                    accSystemLogin.Tag = m_perforceLoginControl.Value;
                    break;
                case SCNativeType.TFS:
                    accSystemLogin.Tag = m_tfsLoginControl.Value;
                    break;
                case SCNativeType.WorkingFolder:
                    accSystemLogin.Tag = m_workingFolderLoginControl.Value;
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Replaces whatever is in mainPanel with the element's user control; elements with no user
        /// control in their Tag leave the panel as it is.
        /// </summary>
        private void SwitchViewPanel(object sender)
        {
            if ((sender as AccordionControlElement)?.Tag is XtraUserControl control)
            {
                mainPanel.Controls.Clear();
                mainPanel.Controls.Add(control);
            }
        }

        /// <summary>
        /// The form is disposed when this returns, and the same parameters object is returned only
        /// when the dialog ends with OK. Extra tabs are added after Initialize because AttachNewTab
        /// needs the development-model control.
        /// </summary>
        private static SetupParameters UISetup(SetupParameters setupParameters, ILinkingWizard objectFilter = null, ILinkingWizard scriptOptions = null, Telemetry telemetry = null)
        {
            using (var form = new LinkingWizardForm())
            {
                form.Initialize(setupParameters);
                AddObjectFilter(objectFilter, form);
                AddScriptOptions(scriptOptions, form);
                form.Reactive = telemetry;

                return form.ShowDialog() == DialogResult.OK ? setupParameters : null;
            }
        }

        public static string FormName = nameof(LinkingWizardForm);
        private AccordionControlElement m_advancedTab;
        private Telemetry Reactive { get; set; }
        
        /// <summary>
        /// Removes the temporary login repositories however the dialog was closed.
        /// </summary>
        private void LinkingWizardForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            IOHelper.DeleteDirectory(TmpRepositoriesRootFolder);
        }

        /// <summary>
        /// Ctrl+V with a JSON object of control names to string values fills matching controls on
        /// the current login page: text editors get the value, check boxes get bool.Parse of it.
        /// Invalid JSON or a value that is not "true" or "false" throws; the catch stops any
        /// remaining controls from being filled and leaves the key unhandled.
        /// </summary>
        private void LinkingWizardForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V && Clipboard.ContainsText(TextDataFormat.Text))
            {
                try
                {
                    var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(Clipboard.GetText(TextDataFormat.Text));
                    var userControl = accSystemLogin.Tag as XtraUserControl;
                    var keys = dict.Keys.ToList();
                    var controls = GetAllControls(userControl, keys);
                    foreach (var control in controls)
                    {
                        var value = dict[control.Name];
                        if (control is TextEdit)
                        {
                            ((control as TextEdit)).Text = value;
                        }
                        else if (control is CheckEdit)
                        {
                            ((control as CheckEdit)).Checked = bool.Parse(value);
                        }
                    }
                    e.Handled = true;
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Recursively collects every descendant whose Name is in the list, deeper controls first
        /// and then the direct children; the name match is exact and case-sensitive.
        /// </summary>
        private IEnumerable<Control> GetAllControls(Control control, List<string> names)
        {
            var controls = control.Controls.Cast<Control>();
            return controls.SelectMany(ctrl => GetAllControls(ctrl, names))
                .Concat(controls)
                .Where(c => names.Contains(c.Name));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the accordion is docked left at 130 pixels, and the remaining area
        /// holds the page panel above a row of Prev, Finish and Cancel. CancelButton and the Cancel
        /// button's DialogResult both make Escape close the dialog with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            accordionControl1 = new AccordionControl();
            mainElement = new AccordionControlElement();
            accConnectionType = new AccordionControlElement();
            accDevelopmentModel = new AccordionControlElement();
            accSystemLogin = new AccordionControlElement();
            layoutControl = new LayoutControl();
            mainPanel = new PanelControl();
            btnPrev = new SimpleButton();
            btnFinish = new SimpleButton();
            btnCancel = new SimpleButton();
            Root = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem5 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            buttonsPanel = new PanelControl();
            ((ISupportInitialize) accordionControl1).BeginInit();
            ((ISupportInitialize) layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((ISupportInitialize) mainPanel).BeginInit();
            ((ISupportInitialize) Root).BeginInit();
            ((ISupportInitialize) layoutControlItem1).BeginInit();
            ((ISupportInitialize) emptySpaceItem2).BeginInit();
            ((ISupportInitialize) layoutControlItem2).BeginInit();
            ((ISupportInitialize) layoutControlItem3).BeginInit();
            ((ISupportInitialize) layoutControlItem5).BeginInit();
            ((ISupportInitialize) emptySpaceItem1).BeginInit();
            ((ISupportInitialize) buttonsPanel).BeginInit();
            buttonsPanel.SuspendLayout();
            SuspendLayout();

            accordionControl1.Dock = DockStyle.Left;
            accordionControl1.Elements.AddRange(new[] {mainElement});
            accordionControl1.Location = new Point(10, 10);
            accordionControl1.Name = "accordionControl1";
            accordionControl1.ScrollBarMode = ScrollBarMode.Hidden;
            accordionControl1.Size = new Size(130, 542);
            accordionControl1.StyleController = layoutControl;
            accordionControl1.TabIndex = 0;
            accordionControl1.Text = "accordionControl1";

            mainElement.Elements.AddRange(new[] {accConnectionType, accDevelopmentModel, accSystemLogin});
            mainElement.Expanded = true;
            mainElement.HeaderVisible = false;
            mainElement.Name = "mainElement";
            mainElement.Text = "Connection type";
            mainElement.Click += OnMenuItemClicked;

            accConnectionType.Name = "accConnectionType";
            accConnectionType.Style = ElementStyle.Item;
            accConnectionType.Text = "Connection type";

            accDevelopmentModel.Name = "accDevelopmentModel";
            accDevelopmentModel.Style = ElementStyle.Item;
            accDevelopmentModel.Text = "Development model";

            accSystemLogin.Name = "accSystemLogin";
            accSystemLogin.Style = ElementStyle.Item;
            accSystemLogin.Text = "System login";

            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(mainPanel);
            layoutControl.Controls.Add(btnPrev);
            layoutControl.Controls.Add(btnFinish);
            layoutControl.Controls.Add(btnCancel);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(793, 244, 650, 400);
            layoutControl.Root = Root;
            layoutControl.Size = new Size(577, 542);
            layoutControl.TabIndex = 0;
            layoutControl.Text = "layoutControl1";

            mainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new Point(10, 0);
            mainPanel.Name = "mainPanel";
            mainPanel.Size = new Size(567, 512);
            mainPanel.TabIndex = 1;

            btnPrev.AllowFocus = false;
            btnPrev.Location = new Point(332, 520);
            btnPrev.Name = "btnPrev";
            btnPrev.Size = new Size(75, 22);
            btnPrev.StyleController = layoutControl;
            btnPrev.TabIndex = 4;
            btnPrev.Text = "< Prev";

            btnFinish.AllowFocus = false;
            btnFinish.Location = new Point(417, 520);
            btnFinish.Name = "btnFinish";
            btnFinish.Size = new Size(75, 22);
            btnFinish.StyleController = layoutControl;
            btnFinish.TabIndex = 5;
            btnFinish.Text = "Finish";

            btnCancel.AllowFocus = false;
            btnCancel.AutoWidthInLayoutControl = true;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(502, 520);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 22);
            btnCancel.StyleController = layoutControl;
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Cancel";

            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new BaseLayoutItem[] {layoutControlItem1, emptySpaceItem2, layoutControlItem2, layoutControlItem3, layoutControlItem5, emptySpaceItem1});
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            Root.Size = new Size(577, 542);
            Root.TextVisible = false;

            layoutControlItem1.Control = btnCancel;
            layoutControlItem1.Location = new Point(495, 516);
            layoutControlItem1.MaxSize = new Size(82, 26);
            layoutControlItem1.MinSize = new Size(82, 26);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 4, 0);
            layoutControlItem1.Size = new Size(82, 26);
            layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 0, 0);
            layoutControlItem1.TextAlignMode = TextAlignModeItem.CustomSize;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextToControlDistance = 0;
            layoutControlItem1.TextVisible = false;

            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(10, 516);
            emptySpaceItem2.MinSize = new Size(104, 24);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(321, 26);
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new Size(0, 0);

            layoutControlItem2.Control = btnFinish;
            layoutControlItem2.Location = new Point(410, 516);
            layoutControlItem2.MaxSize = new Size(85, 26);
            layoutControlItem2.MinSize = new Size(85, 26);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 4, 0);
            layoutControlItem2.Size = new Size(85, 26);
            layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 3, 0, 0);
            layoutControlItem2.TextAlignMode = TextAlignModeItem.CustomSize;
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextToControlDistance = 0;
            layoutControlItem2.TextVisible = false;

            layoutControlItem3.Control = btnPrev;
            layoutControlItem3.Location = new Point(331, 516);
            layoutControlItem3.MaxSize = new Size(79, 26);
            layoutControlItem3.MinSize = new Size(79, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 3, 4, 0);
            layoutControlItem3.Size = new Size(79, 26);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;

            layoutControlItem5.Control = mainPanel;
            layoutControlItem5.Location = new Point(10, 0);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 4);
            layoutControlItem5.Size = new Size(567, 516);
            layoutControlItem5.TextSize = new Size(0, 0);
            layoutControlItem5.TextVisible = false;

            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 0);
            emptySpaceItem1.MinSize = new Size(6, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(10, 542);
            emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new Size(0, 0);

            buttonsPanel.AlwaysScrollActiveControlIntoView = false;
            buttonsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            buttonsPanel.Controls.Add(layoutControl);
            buttonsPanel.Dock = DockStyle.Fill;
            buttonsPanel.Location = new Point(140, 10);
            buttonsPanel.Name = "buttonsPanel";
            buttonsPanel.Size = new Size(577, 542);
            buttonsPanel.TabIndex = 2;

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = btnCancel;
            ClientSize = new Size(727, 562);
            Controls.Add(buttonsPanel);
            Controls.Add(accordionControl1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            HelpButton = true;
            IconOptions.ShowIcon = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LinkingWizardForm";
            Padding = new System.Windows.Forms.Padding(10);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Source control setup";
            HelpButtonClicked += LinkingWizardForm_HelpButtonClicked;
            FormClosed += LinkingWizardForm_FormClosed;

            ((ISupportInitialize) accordionControl1).EndInit();
            ((ISupportInitialize) layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((ISupportInitialize) mainPanel).EndInit();
            ((ISupportInitialize) Root).EndInit();
            ((ISupportInitialize) layoutControlItem1).EndInit();
            ((ISupportInitialize) emptySpaceItem2).EndInit();
            ((ISupportInitialize) layoutControlItem2).EndInit();
            ((ISupportInitialize) layoutControlItem3).EndInit();
            ((ISupportInitialize) layoutControlItem5).EndInit();
            ((ISupportInitialize) emptySpaceItem1).EndInit();
            ((ISupportInitialize) buttonsPanel).EndInit();
            buttonsPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
