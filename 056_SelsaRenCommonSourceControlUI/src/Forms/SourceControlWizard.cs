/*
 * Drives a modal, multi-step wizard for choosing a source control connection and its settings.
 * Each page is wrapped by AddTab into a WizardStep tied to one navigation frame tab and one
 * accordion element, so m_steps, the frame's pages and the side menu share one order. The Next and
 * Prev buttons, accordion clicks and accordion validation all move the frame's selected page.
 * Every page change runs OnWizardPageChanged, which syncs the menu, the buttons and the page's
 * options. On the last step Finish saves options and returns DialogResult.OK. When an automation
 * command is supplied, OnShown fills in and walks through every page without user input, then
 * closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Core.Enum;
using SelsaRen.Common.SourceControl.UI.Interfaces;
using SelsaRen.Common.SourceControl.UI.Properties;

using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using WaitingOperation = SelsaRen.Common.UI.WaitingOperation;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    public partial class SourceControlWizard : XtraForm
    {
        /// <summary>
        /// Signature of the callback handed to the model through ScriptFileFunction; it receives
        /// one SQL object and the writer its output goes to.
        /// </summary>
        public delegate void ScriptFileDelegate(ISqlObject sqlObject, StreamWriter streamWriter);

        #region Fields
        
        #region UI

        /// <summary>
        /// Shared state for all pages: connection info, folder map, comparison options and recent
        /// connections all live here, and the public properties below read and write through it.
        /// </summary>
        private readonly Model m_model;
        /// <summary>
        /// Built in the constructor from two image indexes of the driver page's image list and kept
        /// for the form's lifetime.
        /// </summary>
        private readonly TreeNode m_tnAdvanced;        
        private readonly SelectDriverPage m_selectDriverPage;
        /// <summary>
        /// Created only by the constructor that takes SourceControlParams; it is null in the diff
        /// wizard, so members that use it assume that constructor was used.
        /// </summary>
        private readonly DevelopmentModelPage m_developmentModelPage;
        private readonly LoginPage m_loginPage;
        /// <summary>
        /// Like the development model page, this exists only when SourceControlParams were given;
        /// Filter, SupportedTypes and OnLoad rely on it in that mode.
        /// </summary>
        private readonly FilterPage m_filterPage;
        private readonly ComparisonOptionsPage m_comparisonPage;

        private bool m_updateVisualStyle;

        #endregion

        /// <summary>
        /// Kept in the same order as navigationFrame.Pages because AddTab appends to both, so a
        /// step's index here equals its page index in the frame.
        /// </summary>
        private readonly List<WizardStep> m_steps = new List<WizardStep>();
        private bool m_disconnectOnClose = true;

        /// <summary>
        /// True only for the one-argument public constructor, where the wizard has just two pages:
        /// driver selection (index 0) and login (index 1).
        /// </summary>
        private readonly bool m_isDiff;

        /// <summary>
        /// Set at the end of AttachEvents from the model, so connection setters called before
        /// construction ends would see false.
        /// </summary>
        private bool m_isAzure;

        private bool m_isAmazon;

        private readonly IAutomationCommand m_automationCommand;

        /// <summary>
        /// Holds the Result of the last FilterPageSelected handler. The automation path presets it
        /// to true and reads it back in ExecFilterOperation.
        /// </summary>
        private bool m_filterOperationSuccess = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Common setup shared by both public constructors. It always adds the driver page as tab 0
        /// and creates the login page without adding it. AttachEvents appends the login page later
        /// so that it always ends up as the last step.
        /// </summary>
        private SourceControlWizard(WizardParameters wizardParams, bool showDatabaseModels)
        {
            Timeout = wizardParams.Timeout;

            InitializeComponent();

            Logger.Info("SCWizard");

            ProductInfoInternal.ProductName = wizardParams.ProductName;
            
            MouseWheel += SourceControlWizardMouseWheel;

            // The model gets the form itself and the connection source; showDatabaseModels is true
            // only when the full wizard with development model pages is built.
            m_model = new Model(this, wizardParams.Dbi)
            {
                Map = wizardParams.FolderMapping,
                ComparisonOptions = wizardParams.ComparisonOptions,
                ShowLabel = wizardParams.ShowLabel,
                ShowDatabaseModel = showDatabaseModels
            };

            // The second argument is the inverse of showDatabaseModels, so the driver page is told
            // whether database models are hidden.
            m_selectDriverPage = new SelectDriverPage(m_model, !showDatabaseModels)
            {
                UpdateVisualStyle = UpdateVisualStyle
            };


            m_tnAdvanced = new TreeNode(
                "Mappings",
                m_selectDriverPage.ImagesList.Images.IndexOfKey("EDIT_QUERY_MGR"),
                m_selectDriverPage.ImagesList.Images.IndexOfKey("EDIT_QUERY_MGR"));

            // Must come first: the driver page has to be step 0 because MoveNext(4) and
            // MovePrev(4) use absolute indexes.
            AddTab(m_selectDriverPage);

            m_loginPage = new LoginPage(m_model)
            {
                UpdateVisualStyle = UpdateVisualStyle
            };
        }

        /// <summary>
        /// Create new instance of SourceControlWizard dialog
        /// </summary>
        public SourceControlWizard(WizardParameters wizardParams) : this(wizardParams, false)
        {
            // Diff mode: only the connection type and system login menu entries stay visible. The
            // three hidden entries never get a page or a WizardStep Tag.
            m_isDiff = true;

            acObjectFiltering.Visible = false;
            acIgnoreList.Visible = false;
            acDevModel.Visible = false;

            AttachEvents();
        }

        /// <summary>
        /// Create new instance of SourceControlWizard dialog
        /// </summary>
        public SourceControlWizard(WizardParameters wizardParams, SourceControlParams sourceControlParams) : this(wizardParams, true)
        {
            // Full wizard: pages are added in the order development model (1), object filtering
            // (2), script options (3), and AttachEvents then appends login (4). The hard-coded
            // offsets in acWizard_ElementClick depend on this order.
            m_developmentModelPage = new DevelopmentModelPage(m_model, sourceControlParams.DbInDevelopmentModel, sourceControlParams.AllDatabases)
            {
                UpdateVisualStyle = UpdateVisualStyle
            };

            AddTab(m_developmentModelPage);

            m_filterPage = new FilterPage(m_model)
            {
                UpdateVisualStyle = UpdateVisualStyle
            };

            AddTab(m_filterPage);

            // Both the default and the current filter map start from the caller's folder mapping;
            // OnLoad later replaces Map with the model's map.
            m_filterPage.ObjectFilter.DefaultMap = wizardParams.FolderMapping;
            m_filterPage.ObjectFilter.Map = wizardParams.FolderMapping;

            m_comparisonPage = new ComparisonOptionsPage(m_model)
            {
                UpdateVisualStyle = UpdateVisualStyle
            };

            // The options object has to be assigned before Init and LoadOptions(true) so that the
            // page initialises from the caller's comparison settings.
            m_comparisonPage.ComparisonOptions.Options = m_model.ComparisonOptions;

            m_comparisonPage.ComparisonOptions.Init();

            AddTab(m_comparisonPage);

            m_comparisonPage.ComparisonOptions.LoadOptions(true);

            AttachEvents();
        }

        /// <summary>
        /// Create new instance of SourceControlWizard dialog
        /// </summary>
        public SourceControlWizard(IAutomationCommand automationCommand, WizardParameters wizardParams, SourceControlParams sourceControlParams):
            this(wizardParams, sourceControlParams)
        {
            // The automation command is set after the full constructor has run, so all five pages
            // already exist when OnShown runs the automation.
            m_automationCommand = automationCommand;           
        }

        #endregion

        #region Methods

        /// <summary>
        /// Attach events
        /// </summary>
        private void AttachEvents()
        {
            // Appending login here makes it the final step, which UpdateButtons marks with the
            // Finish caption and which MoveNext treats as the point to close with OK.
            AddTab(m_loginPage);

            // The handler is attached before the first page is selected, so selecting index 0 goes
            // through the normal page-change path.
            navigationFrame.SelectedPageChanged += NavigationFrameSelectedPageChanged;
            
            navigationFrame.SelectedPageIndex = 0;

            // The accordion handlers are attached only after all tabs exist, because both read
            // WizardStep Tags that AddTab sets.
            acWizard.Validating += AcWizardValidating;
            acWizard.SelectedElementChanged += AcWizardSelectedElementChanged;

            m_isAzure = m_model.IsAzure();
            m_isAmazon = m_model.IsAmazon();
        }

        /// <summary>
        /// Runs before the user's menu choice takes effect. It cancels if the target element
        /// carries no WizardStep, such as the group element. When moving forward it validates every
        /// page from the current one up to, but not including, the target, and loads options on
        /// each page it passes first. Example: from page 1 to page 4 it validates page 1, then
        /// loads and validates pages 2 and 3. When moving backward the loop never runs, so nothing
        /// is validated.
        /// </summary>
        private void AcWizardValidating(object sender, CancelEventArgs e)
        {
            if (!(acWizard.SelectedElement.Tag is WizardStep selected))
            {
                e.Cancel = true;

                return;
            }

            var index = m_steps.IndexOf(selected);

            var curPageIndex = navigationFrame.SelectedPageIndex;

            using (new WaitingOperation(this))
            {
                // The first page that fails stops the loop: the move is cancelled and the frame
                // shows that page, so the user sees the error there.
                for (var i = curPageIndex; i < m_steps.Count && i < index; i++)
                {
                    if (i > curPageIndex)
                    {
                        m_steps[i].Page.LoadOptions();
                    }

                    if (m_steps[i].Page.ValidateAndSaveUserInput())
                    {
                        continue;
                    }

                    e.Cancel = true;

                    navigationFrame.SelectedPage = m_steps[i].TabPage;

                    break;
                }
            }
        }

        /// <summary>
        /// Applies an accordion selection to the frame; elements without a WizardStep Tag are
        /// ignored.
        /// </summary>
        private void AcWizardSelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            if (!(e.Element.Tag is WizardStep tag))
            {
                return;
            }

            navigationFrame.SelectedPage = tag.TabPage;
        }

        /// <summary>
        /// Every change of the frame's page, whatever caused it, goes through OnWizardPageChanged.
        /// </summary>
        private void NavigationFrameSelectedPageChanged(object sender, SelectedPageChangedEventArgs e)
        {
            OnWizardPageChanged();
        }

        public ScriptFileDelegate ScriptFileFunction
        {
            set => m_model.ScriptFileFunction = value;
        }

        public bool DisconnectOnClose
        {
            get => m_disconnectOnClose;
            set => m_disconnectOnClose = value;
        }

        public bool IsLabel
        {
            get => m_model.ShowLabel;
            set => m_model.ShowLabel = value;
        }

        public Color EncryptedObjectColor
        {
            get => m_model.EncryptedObjectsColor;
            set => m_model.EncryptedObjectsColor = value;
        }

        public bool UpdateVisualStyle
        {
            get => m_updateVisualStyle;
            set => m_updateVisualStyle = value;
        }

        public IEnumerable<SqlObjClass> SupportedTypes
        {
            set => m_filterPage.ObjectFilter.SupportedTypes = value;
        }

        /// <summary>
        /// The getter returns a new array holding the recent connections at the time of the call.
        /// The setter replaces the whole list, skips null entries, and then adds the current
        /// connection again if it has a source control type, so that connection is never dropped
        /// from the list.
        /// </summary>
        public ScConnectionInfo[] RecentConnections
        {
            get
            {
                var array = new ScConnectionInfo[m_model.RecentConnections.Count];

                m_model.RecentConnections.Values.CopyTo(array, 0);

                return array;
            }
            set
            {
                m_model.RecentConnections.Clear();

                if (value == null)
                {
                    return;
                }

                foreach (var conn in value.Where(conn => conn != null))
                {
                    m_model.RecentConnections.AddOrUpdate(conn, m_isAzure, m_isAmazon);
                }

                if (!string.IsNullOrEmpty(m_model.ConnectionInfo.SourceControlType))
                {
                    m_model.RecentConnections.AddOrUpdate(m_model.ConnectionInfo, m_isAzure, m_isAmazon);
                }
            }
        }

        /// <summary>
        /// The getter builds a new ScConnectionInfo on each call, initialised from the model's
        /// current connection. The setter resets on null, records the value as the initial
        /// connection, and adds it to the recent list when it has a source control type.
        /// </summary>
        public ScConnectionInfo SelectedConnection
        {
            get
            {
                var connectionInfo = new ScConnectionInfo();

                connectionInfo.Init(m_model.ConnectionInfo, m_isAzure, m_isAmazon);

                return connectionInfo;
            }
            set
            {
                if (value == null)
                {
                    m_model.ConnectionInfo.Reset();
                }
                else
                {
                    m_model.ConnectionInfo.Init(value, m_isAzure, m_isAmazon);
                }

                m_model.SetInitialConnection(m_model.ConnectionInfo);

                if (!string.IsNullOrEmpty(m_model.ConnectionInfo.SourceControlType))
                {
                    m_model.RecentConnections.AddOrUpdate(m_model.ConnectionInfo, m_isAzure, m_isAmazon);
                }

            }
        }

        /// <summary>
        /// Builds a new map object around the model's map on each call.
        /// </summary>
        public DbTypeToFileNameMap Map => new DbTypeToFileNameMap(m_model.Map);

        public ComparisonOptions ComparisonOptions => m_model.ComparisonOptions;

        public ISqlObject[] RecentlyMappedObjects
        {
            get
            {
                var array = new ISqlObject[m_model.DicLastMappedObjects.Values.Count];

                m_model.DicLastMappedObjects.Values.CopyTo(array, 0);

                return array;
            }
        }

        public bool NeedFullRefresh => m_model.NeedFullRefresh;

        public string DataDirectory
        {
            set => m_model.LocalDataFolder = value;
        }

        public int Timeout { get; private set; }

        internal bool ShowConfirmMappingPage => m_model.DatabaseInfo != null;

        /// <summary>
        /// Returns null when the frame has no selected page; otherwise it reads the page from the
        /// WizardStep that AddTab stored in the tab's Tag.
        /// </summary>
        private SCWizardPage SelectedPage
        {
            get
            {
                SCWizardPage page = null;

                if (navigationFrame.SelectedPage != null)
                {
                    page = ((WizardStep)navigationFrame.SelectedPage.Tag).Page;                    
                }

                return page;
            }
        }

        private void ShowHelpTopic()
        {
            Help.ShowHelp(this, GuiStrings.SC_WIZARD_HELP);
        }
        #endregion

        #region Events

        /// <summary>
        /// Forwards subscriptions to the development model page, so this can be used only on a
        /// wizard built with SourceControlParams.
        /// </summary>
        public event EventHandler<PermissionEventArgs> NotifyPermission
        {
            add => m_developmentModelPage.NotifyPermission += value;
            remove => m_developmentModelPage.NotifyPermission -= value;
        }

        /// <summary>
        /// Runs the first page sync once the form loads. In diff mode it shrinks the form by 90 by
        /// 100 pixels and locks it at that size; for example, a 783 by 606 form becomes 693 by 506.
        /// Otherwise the loaded size becomes the minimum size.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
            {
                return;
            }

            // The designer assigns the layout's style controller to the accordion; it is cleared
            // at runtime.
            acWizard.StyleController = null;

            if (!m_isDiff)
            {
                // Points the filter at the model's map and refreshes the buttons whenever the
                // development model page reports a changed database model.
                m_filterPage.ObjectFilter.Map = m_model.Map;
                m_developmentModelPage.DatabaseModelChanged += SelectDriverPageDatabaseModelChanged;
            }

            UpdateTreeView();

            OnWizardPageChanged();

            if (!m_isDiff)
            {
                MinimumSize = Size;
                return;
            }

            var minimumSize = new Size(Size.Width - 90, Size.Height - 100);
            MinimumSize = minimumSize;
            MaximumSize = minimumSize;

            Size = minimumSize;

        }

        /// <summary>
        /// Syncs the UI to the frame's page. GetElement with selectPage set to true selects the
        /// page's menu entry, and for the filter page it also raises FilterPageSelected. It then
        /// refreshes the buttons, aligns the accordion selection, and finally loads the page's
        /// options.
        /// </summary>
        private void OnWizardPageChanged()
        {
            m_loginPage.Visible = false;

            var curPage = SelectedPage;           

            var selectedElement = GetElement(curPage, true);
            // Every tab carries a WizardStep Tag set by AddTab, so this cast holds.
            var selectedTab = (WizardStep)navigationFrame.SelectedPage.Tag;                        

            UpdateButtons();

            // The accordion handlers are detached while the selection is set in code. Otherwise
            // AcWizardValidating would validate again and AcWizardSelectedElementChanged would
            // move the frame again. The finally block reattaches them even if the assignment
            // throws.
            if (!ReferenceEquals(selectedTab.Element, acWizard.SelectedElement))
            {
                try
                {
                    acWizard.Validating -= AcWizardValidating;
                    acWizard.SelectedElementChanged -= AcWizardSelectedElementChanged;

                    acWizard.SelectedElement = selectedTab.Element;
                }
                finally
                {
                    acWizard.Validating += AcWizardValidating;
                    acWizard.SelectedElementChanged += AcWizardSelectedElementChanged;
                }
            }

            curPage.LoadOptions();
        }

        /// <summary>
        /// Maps a page type to its menu entry; any unlisted type, which here is the login page,
        /// falls to System login. AddTab calls it without selectPage, and at that point no
        /// FilterPageSelected subscriber can exist yet.
        /// </summary>
        private AccordionControlElement GetElement(SCWizardPage page, bool selectPage = false)
        {
            AccordionControlElement selectedElement;

            switch (page)
            {
                case SelectDriverPage _:
                    selectedElement = acSysSelection;
                    break;

                case DevelopmentModelPage _:
                    selectedElement = acDevModel;
                    break;

                case FilterPage _:
                    selectedElement = acObjectFiltering;

                    // Runs each time the filter page becomes current. The subscriber decides
                    // through FilterEventArgs.Result whether the filter operation succeeded, and
                    // that result is kept for ExecFilterOperation.
                    if (FilterPageSelected != null)
                    {
                        var filterEventArgs = new FilterEventArgs();

                        FilterPageSelected(this, filterEventArgs);

                        m_filterOperationSuccess = filterEventArgs.Result;
                    }

                    break;

                case ComparisonOptionsPage _:
                    selectedElement = acIgnoreList;
                    break;

                default:
                    selectedElement = acSystemLogin;
                    break;
            }

            if (selectPage)
            {
                acWizard.SelectedElement = selectedElement;
            }

            return selectedElement;
        }

        /// <summary>
        /// Back is enabled past page 0 and hidden on the driver page. Collapsing its layout item as
        /// well lets the layout close the gap. The defaults button appears only on the comparison
        /// page. Next reads Finish only on the last step, which is the login page in both modes.
        /// </summary>
        private void UpdateButtons()
        {
            btnBack.Enabled = navigationFrame.SelectedPageIndex > 0;

            var selectedStep = (WizardStep)navigationFrame.SelectedPage.Tag;

            if (selectedStep.Page is SelectDriverPage)
            {
                layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                btnBack.Visible = false;
            }
            else
            {
                layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                btnBack.Visible = true;
            }

            if (selectedStep.Page is ComparisonOptionsPage)
            {
                layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                btnDefault.Visible = true;
            }
            else
            {
                layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                btnDefault.Visible = false;
            }

            if (ReferenceEquals(m_steps[m_steps.Count - 1], selectedStep))
            {
                btnNext.Text = GuiStrings.Finish;                
            }
            else
            {
                btnNext.Text = GuiStrings.Next;               
            }

        }

        private void BtnNextClick(object sender, EventArgs e)
        {
            MoveNext();
        }

        private void BtnBackClick(object sender, EventArgs e)
        {
            MovePrev();
        }

        /// <summary>
        /// Resets the comparison page's options; the button is shown only while that page is
        /// current.
        /// </summary>
        private void BtnDefaultClick(object sender, EventArgs e)
        {
            m_comparisonPage.ComparisonOptions.SetDefault();
        }

        /// <summary>
        /// Validates only the current page, even when jumping several steps; the skipped pages are
        /// not validated here. If it fails, the method returns false and stays on the page. A move
        /// of 4 sets index 4 directly, while 2 and 3 are relative. If the current page is already
        /// the last one, it saves comparison options (outside diff mode) and sets DialogResult.OK,
        /// and it still returns true.
        /// </summary>
        private bool MoveNext(int move = 1)
        {
            using (new WaitingOperation(this))
            {
                var curPage = SelectedPage;

                if (!curPage.ValidateAndSaveUserInput())
                {
                    return false;
                }

                if (curPage == m_loginPage)
                {
                    m_loginPage.Visible = false;
                }
                
                // The move is applied only when a later page exists; on the last page the else
                // branch finishes the wizard instead of moving.
                if (navigationFrame.SelectedPageIndex < navigationFrame.Pages.Count - 1)
                {
                    if (move == 4)
                    {
                        navigationFrame.SelectedPageIndex = 4;
                    }
                    else if (move == 3)
                    {
                        navigationFrame.SelectedPageIndex += 3;
                    }
                    else if (move == 2)
                    {
                        navigationFrame.SelectedPageIndex += 2;
                    }
                    else
                    {
                        navigationFrame.SelectedPageIndex++;
                    }
                }
                else
                {
                    if (!m_isDiff)
                    {
                        m_comparisonPage.ComparisonOptions.SaveOptions();
                    }

                    DialogResult = DialogResult.OK;
                }
            }

            return true;
        }

        /// <summary>
        /// Moving back validates only when leaving the development model page. A move of 4 sets
        /// index 0 directly; other values step back by that many pages. On page 0 nothing changes,
        /// but the method still returns true.
        /// </summary>
        private bool MovePrev(int move = 1)
        {
            using (new WaitingOperation(this))
            {
                if (SelectedPage == m_developmentModelPage && !m_developmentModelPage.ValidateAndSaveUserInput())
                {
                    return false;
                }

                if (navigationFrame.SelectedPageIndex > 0)
                {
                    if (move == 4)
                    {
                        navigationFrame.SelectedPageIndex = 0;
                    }
                    else if (move == 3)
                    {
                        navigationFrame.SelectedPageIndex -= 3;
                    }
                    else if (move == 2)
                    {
                        navigationFrame.SelectedPageIndex -= 2;
                    }
                    else
                    {
                        navigationFrame.SelectedPageIndex--;
                    }
                }
            }

            return true;
        }

        private void SelectDriverPageDatabaseModelChanged(object sender, EventArgs e)
        {
            UpdateTreeView();
        }

        /// <summary>
        /// Creates one frame tab hosting the page, finds its menu entry, and links page, tab and
        /// entry through a shared WizardStep stored on both Tags. Appending to m_steps and to the
        /// frame together keeps their indexes equal. A null page throws InvalidOperationException.
        /// </summary>
        private void AddTab(SCWizardPage page)
        {
            if (page == null)
            {
                throw new InvalidOperationException();
            }

            var tab = new NavigationPage();
            tab.Controls.Add(page);

            page.Dock = DockStyle.Fill;

            var element = GetElement(page);

            var step = new WizardStep(page, tab, element);

            tab.Tag = step;
            element.Tag = step;

            m_steps.Add(step);            
            
            navigationFrame.Pages.Add(tab);
        }

        private void UpdateTreeView()
        {
            UpdateButtons();
        }

        /// <summary>
        /// Converts a menu click into a move of the right size, based on the full wizard's page
        /// order 0 to 4 and matched on the element captions set in the designer. In diff mode login
        /// is index 1, so those branches move by one. If the click targets the current page, no
        /// branch matches; in that case, or when validation fails, the click is marked handled so
        /// the selection stays where it was.
        /// </summary>
        private void acWizard_ElementClick(object sender, ElementClickEventArgs e)
        {
            if (navigationFrame == null)
            {
                return;
            }

            var selected = e.Element;

            if (selected == null)
            {
                return;
            }

            var moved = false;

            switch (selected.Text)
            {
                case "Connection type":
                    if (SelectedPage == m_developmentModelPage)
                    {
                        moved = MovePrev();
                    }
                    else if (SelectedPage == m_filterPage)
                    {
                        moved = MovePrev(2);
                    }
                    else if (SelectedPage == m_comparisonPage)
                    {
                        moved = MovePrev(3);
                    }
                    else if (SelectedPage == m_loginPage)
                    {
                        moved = m_isDiff ? MovePrev() : MovePrev(4);
                    }
                    break;

                case "Development model":
                    if (SelectedPage == m_selectDriverPage)
                    {
                        moved = MoveNext();
                    }
                    else if (SelectedPage == m_filterPage)
                    {
                        moved = MovePrev();
                    }
                    else if (SelectedPage == m_comparisonPage)
                    {
                        moved = MovePrev(2);
                    }
                    else if (SelectedPage == m_loginPage)
                    {
                        moved = MovePrev(3);
                    }

                    break;

                case "Object filtering":
                    if (SelectedPage == m_selectDriverPage)
                    {
                        moved = MoveNext(2);
                    }
                    else if (SelectedPage == m_developmentModelPage)
                    {
                        moved = MoveNext();
                    }
                    else if (SelectedPage == m_comparisonPage)
                    {
                        moved = MovePrev();
                    }
                    else if (SelectedPage == m_loginPage)
                    {
                        moved = MovePrev(2);
                    }

                    break;

                case "Script options":
                    if (SelectedPage == m_selectDriverPage)
                    {
                        moved = MoveNext(3);
                    }
                    else if (SelectedPage == m_developmentModelPage)
                    {
                        moved = MoveNext(2);
                    }
                    else if (SelectedPage == m_filterPage)
                    {
                        moved = MoveNext();
                    }
                    else if (SelectedPage == m_loginPage)
                    {
                        moved = MovePrev();
                    }

                    break;

                case "System login":
                    if (SelectedPage == m_filterPage)
                    {
                        moved = MoveNext(2);
                    }
                    else if (SelectedPage == m_comparisonPage)
                    {
                        moved = MoveNext();
                    }
                    else if (SelectedPage == m_developmentModelPage)
                    {
                        moved = MoveNext(3);
                    }
                    else if (SelectedPage == m_selectDriverPage)
                    {
                        moved = m_isDiff ? MoveNext(1) : MoveNext(4);
                    }

                    break;
            }

            if (!moved)
            {
                e.Handled = true;
                return;
            }

            acWizard.SelectedElement = selected;
        }

        /// <summary>
        /// Forwards wheel events to the comparison options control only while the comparison page
        /// is current; in diff mode that page does not exist.
        /// </summary>
        private void SourceControlWizardMouseWheel(object sender, MouseEventArgs e)
        {
            if (m_comparisonPage != null && SelectedPage == m_comparisonPage)
            {
                m_comparisonPage.ComparisonOptions.OnMouseWheel(sender, e);
            }
        }

        private void SourceControlWizardHelpButtonClicked(object sender, CancelEventArgs e)
        {
            ShowHelpTopic();
        }

        public ObjectFilter Filter => m_filterPage.ObjectFilter;

        public event EventHandler<FilterEventArgs> FilterPageSelected;

        /// <summary>
        /// Automation run: it picks the driver, moves to the development model, selects the model,
        /// enters the filter page, runs the import or export, and advances through script options
        /// to login. It then fills in the login data and clicks Finish. Any exception shows a
        /// warning, and the finally block closes the form on every path, including the early
        /// returns.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (m_automationCommand == null)
            {
                return;
            }

            try
            {
                SelectDriver();

                MoveNext();

                SelectModel();

                // Preset to true before entering the filter page. A FilterPageSelected handler,
                // raised during that page change, can overwrite it with its own result.
                m_filterOperationSuccess = true;

                MoveNext();

                if (!ExecFilterOperation())
                {
                    return;
                }

                // Two steps lead from the filter page through script options to login; if either
                // page fails validation the run stops.
                for (var i = 0; i < 2; i++)
                {
                    if (!MoveNext())
                    {
                        return;
                    }
                }

                FillScData();

                acWizard.SelectElement(accordionControlElement1);

                UpdateButtons();

                // The current page is now the last one, so this click goes through MoveNext's
                // finish branch and sets DialogResult.OK.
                btnNext.PerformClick();
            }
            catch
            {
                MetroMessageSC.Warning(this, Resources.FAILED_AUTOMATION_COMMAND, MessageBoxButtons.OK);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// The audit trail type uses the working folder mode. Every other type switches to native
        /// mode and selects the first combo item whose driver descriptor has the same type; if none
        /// matches, the combo's selection is left as it was.
        /// </summary>
        private void SelectDriver()
        {
            var sourceControlType = m_automationCommand.SourceControlType;

            if (sourceControlType == SCNativeType.ApexAuditTrailSystem)
            {
                m_selectDriverPage.SelectWorkingFolder();

                return;
            }

            m_selectDriverPage.SelectNative();

            for (var i = 0; i < m_selectDriverPage.cmbNative.Properties.Items.Count; i++)
            {
                var descriptor = ((SourceControlDriver)((ComboBoxItem)m_selectDriverPage.cmbNative.Properties.Items[i]).Value).Descriptor;

                if (descriptor.SourceControlType != sourceControlType)
                {
                    continue;
                }

                m_selectDriverPage.cmbNative.SelectedIndex = i;
                break;
            }
        }

        /// <summary>
        /// Without a development model page, the driver page's native accordion button is selected
        /// instead. Otherwise the dedicated model is chosen, or the shared model together with the
        /// command's shared database.
        /// </summary>
        private void SelectModel()
        {
            if (m_automationCommand.IsDevelopmentModel)
            {
                if (m_developmentModelPage == null)
                {
                    m_selectDriverPage.accordionControlNative.SelectElement(m_selectDriverPage.accBtnNative);

                    return;
                }

                m_developmentModelPage.ClickDedicated();
                return;
            }

            if (m_developmentModelPage == null)
            {
                m_selectDriverPage.accordionControlNative.SelectElement(m_selectDriverPage.accBtnNative);
                return;
            }

            m_developmentModelPage.ClickShared();
            m_developmentModelPage.SetSharedDatabase(m_automationCommand.SharedDatabase);
        }

        /// <summary>
        /// Passes the command's credentials and repository data to the login page method that
        /// matches its source control type; any other type leaves the login page unchanged.
        /// </summary>
        private void FillScData()
        {
            switch (m_automationCommand.SourceControlType)
            {
                case SCNativeType.GIT:
                    m_loginPage.FillGit(m_automationCommand.ScUserName, m_automationCommand.ScPassword,
                        m_automationCommand.RepositoryPath, m_automationCommand.RepositoryFolder, m_automationCommand.SaveScPassword);
                    break;
                case SCNativeType.Mercurial:
                    m_loginPage.FillMercurial(m_automationCommand.ScUserName, m_automationCommand.ScPassword,
                        m_automationCommand.RepositoryPath, m_automationCommand.RepositoryFolder, m_automationCommand.SaveScPassword);
                    break;
                case SCNativeType.Perforce:
                    m_loginPage.FillPerforce(m_automationCommand.ScUserName, m_automationCommand.ScPassword,
                        m_automationCommand.RepositoryPath, m_automationCommand.Depot, m_automationCommand.RepositoryFolder, m_automationCommand.SaveScPassword);
                    break;
                case SCNativeType.SVN:
                    m_loginPage.FillSubversion(m_automationCommand.ScUserName, m_automationCommand.ScPassword,
                        m_automationCommand.RepositoryPath, m_automationCommand.RepositoryFolder, m_automationCommand.SaveScPassword);
                    break;
                case SCNativeType.TFS:
                    m_loginPage.FillTfs(m_automationCommand.ScWinAuth, m_automationCommand.ScUserName, m_automationCommand.ScPassword,
                        m_automationCommand.RepositoryPath, m_automationCommand.RepositoryFolder, m_automationCommand.SaveScPassword);
                    break;
                case SCNativeType.ApexAuditTrailSystem:
                    m_loginPage.FillWorkingFolder(m_automationCommand.RepositoryPath);
                    break;
            }
        }

        /// <summary>
        /// Imports or exports the filter file at the command's path; other operations do nothing.
        /// The return value is the success flag, not the outcome of the file call.
        /// </summary>
        private bool ExecFilterOperation()
        {
            switch (m_automationCommand.Operation)
            {
                case Operation.Export:
                    m_filterPage.ObjectFilter.ExportFile(m_automationCommand.FilePath);
                    break;
                case Operation.Import:
                    m_filterPage.ObjectFilter.ImportFile(m_automationCommand.FilePath);
                    break;
            }

            return m_filterOperationSuccess;
        }
        #endregion
    }
}
