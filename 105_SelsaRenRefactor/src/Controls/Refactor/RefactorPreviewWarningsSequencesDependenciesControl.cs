/*
 * Hosts the preview for a refactoring in five tabs: signature, generated script, warnings, action
 * sequence and dependencies, each shown by its own child control. The owner sets tab visibility,
 * then calls one of the InitRefactor... overloads with an AddinWrapper. The last overload reads
 * summaries, messages, modified objects and the result script from it, and binds only the tabs
 * that are visible at that moment. The script tab's text comes from PrepareScriptWithSummary,
 * which can prefix a summary built from the stored lists and is rebuilt whenever the
 * include-summary box is toggled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using SelsaRen.Common.Refactoring.Types;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SecuredClasses;
using SelsaRen.Refactor;
using SelsaRen.Refactor.Properties;
using SelsaRen.Refactor.Controls.Refactor;
using SelsaRen.Refactor.Testing;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Refactoring.RefactorParams.TriggerReplace;
using SelsaRen.Common.Scripting.Options;
using SelsaRen.Common.Refactoring.RefactorParams.SchemaTransfer;
using SelsaRen.Common.Refactoring.Settings.ObjectModification;
using SelsaRen.Common.Refactoring.RefactorParams.SwitchIdentities;
using SelsaRen.Common.Refactoring.RefactorParams.String;
using SelsaRen.Refactor.Forms.Refactor;
using SelsaRen.Refactor.Activation;
using SelsaRen.Common.Operation;
using SelsaRen.Refactor.Constants;


namespace SelsaRen.Refactor.Controls.Refactor
{
    public partial class RefactorPreviewWarningsSequencesDependenciesControl : System.Windows.Forms.UserControl
    {
        #region Private 

        /// <summary>
        /// Kept after init so that PrepareScriptWithSummary can read RefactorResult later; while it
        /// is null, the script is empty.
        /// </summary>
        private AddinWrapper m_addin;
        /// <summary>
        /// Passed to Helper.GetSummary; stays SmartObjectRename unless the two- or three-argument
        /// init overload sets it.
        /// </summary>
        private RefactoringType m_refactorType = RefactoringType.SmartObjectRename;
        /// <summary>
        /// Set only by the three-argument init overload and kept across later calls that omit it;
        /// shown in the signature tab.
        /// </summary>
        private string m_signature;      
        private bool m_showCheckBoxIncludeSummary = true;

        #region BindingSources
        /// <summary>
        /// These lists are filled only when their tab is visible during init, otherwise they keep
        /// their earlier values; all of them feed the summary text.
        /// </summary>
        private ReadOnlyCollection<Warning> m_listOfWarnings;        
        private ReadOnlyCollection<Summary> m_actionsInSequence;
        /// <summary>
        /// Wrapped copy of the summaries, which is what the sequence grid binds to.
        /// </summary>
        private List<SummaryWrapper> m_actionsInSequenceMy;
        private ReadOnlyCollection<ISqlObject> m_listOfModifiedObjects;
        #endregion

        #endregion

        #region Constructor
        public RefactorPreviewWarningsSequencesDependenciesControl()
        {
            InitializeComponent();            

            //set captions and text
            tabWarnings.Text = GuiStrings.GUI_SMART_RENAME_TAB_WARNINGS;
            // The signature tab keeps its designer text; only these four tabs and the checkbox
            // take localized strings.
            tabSequence.Text = GuiStrings.GUI_SMART_RENAME_TAB_SEQUENCE;
            tabDependencies.Text = GuiStrings.GUI_SMART_RENAME_TAB_DEPENDENCIES;
            tabScript.Text = GuiStrings.GUI_SMART_RENAME_TAB_GENERATED_SCRIPT;
            chkIncludeSummary.Text = GuiStrings.GUI_SMART_RENAME_CHK_INCLUDE_SUMMARY;
            // Focus on the tab control switches shortcut handling in the generated script view on
            // and off.
            uiTab1.GotFocus += new EventHandler(UITab1GotFocus);
            uiTab1.LostFocus += new EventHandler(UITab1LostFocus);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Indicates if chkSmartRenameIncludeSummary control visible
        /// </summary>
        public bool ShowCheckBoxIncludeSummary
        {
            get
            {
                return m_showCheckBoxIncludeSummary;
            }
            set
            {
                m_showCheckBoxIncludeSummary = value;
                chkIncludeSummary.Visible = value;

                // This part is used only in SmartRenameWindow - show/hide chkIncludeSummary
                // When is not visible that is because this UC is used in SmartFind
                // and we need to resize this UC
                if (value == false)
                {
                    // Each false assignment grows the tab control by 23 pixels into the space the
                    // checkbox used. Setting true does not shrink it back, so repeated false
                    // assignments keep growing it.
                    uiTab1.Height += 23;
                }
            }
        }

        /// <summary>
        /// Indicates whether summary should be included in preview tab
        /// </summary>
        public bool IncludeSummary
        {
            get
            {
                return chkIncludeSummary.Checked;
            }
            set
            {
                chkIncludeSummary.Checked = value;
            }
        }

        /// <summary>
        /// Just signature visible
        /// </summary>
        public bool TabSignatureVisible
        {
            get
            {
                // TabVisible on these pages also decides which tabs the init overloads bind, so it
                // has to be set before init.
                return tabSignature.TabVisible;
            }
            set
            {
                tabSignature.TabVisible = value;
            }
        }

        /// <summary>
        /// Defines which tabe is selected
        /// </summary>
        public int TabSelectedIndex
        {
            get
            {
                return uiTab1.SelectedIndex;
            }
            set
            {
                // Out-of-range indexes are ignored and the selection stays unchanged.
                if (value >= 0 && value < uiTab1.TabPages.Count)
                    uiTab1.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Only preview tab visible
        /// </summary>
        public bool TabScriptVisible
        {
            get
            {
                return tabScript.TabVisible;
            }
            set
            {
                tabScript.TabVisible = value;
            }
        }

        /// <summary>
        /// Only Warnings tab visible
        /// </summary>
        public bool TabWarningVisible
        {
            get
            {
                return tabWarnings.TabVisible;
            }
            set
            {
                tabWarnings.TabVisible = value;
            }
        }

        /// <summary>
        /// Only Sequence tab visible
        /// </summary>
        public bool TabSequenceVisible
        {
            get
            {
                return tabSequence.TabVisible;
            }
            set
            {
                tabSequence.TabVisible = value;
            }
        }

        /// <summary>
        /// Only Dependencies tab visible
        /// </summary>
        public bool TabDependenciesVisible
        {
            get
            {
                return tabDependencies.TabVisible;
            }
            set
            {
                tabDependencies.TabVisible = value;
            }
        }

        ///<summary>
        /// Indicates if tabs visible in refactor panel
        ///</summary>
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public bool ShowTabs
        {
            get
            {
                return uiTab1.ShowTabs;
            }
            set
            {
                uiTab1.ShowTabs = value;
            }
        }

        /// <summary>
        /// Preview script that will be generated
        /// </summary>
        public string RefactorResult
        {
            // Recomputed on every read, so it follows the current checkbox state and the addin's
            // current result.
            get
            {
                // get refactor result with summary if need
                return this.PrepareScriptWithSummary();
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Clears warning tab
        /// </summary>
        public void SetDefaultState()
        {
            // Also drops the warning icon that init may have put on the tab.
            refWarnings.SetDefaultState();
            tabWarnings.Image = null;
        }

        /// <summary>
        /// Initial methods for all Refactors
        /// </summary>
        /// <param name="callingRefactorType">RefactorType</param>
        /// <param name="addin">addinWrapper</param>
        /// <param name="signature">signature</param>
        public void InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType callingRefactorType, AddinWrapper addin, string signature)
        {
            m_signature = signature;
            // The signature must be stored before delegating, because the final overload shows
            // m_signature in the signature tab.
            InitRefactorPreviewWarningsSequencesDependenciesControl(callingRefactorType, addin);            
        }

        /// <summary>
        /// Initial methods for all Refactors
        /// </summary>
        /// <param name="callingRefactorType">RefactorType</param>
        /// <param name="addin">addinWrapper</param>        
        public void InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType callingRefactorType, AddinWrapper addin)
        {
            m_refactorType = callingRefactorType;            
            // Delegates to the addin-only overload, which does all the binding.
            InitRefactorPreviewWarningsSequencesDependenciesControl(addin);
        }
        
        /// <summary>
        /// Initial methods for all Refactors
        /// </summary>
        /// <param name="addin">addinWrapper</param>
        public void InitRefactorPreviewWarningsSequencesDependenciesControl(AddinWrapper addin)
        {
            m_addin = addin;
            // A null addin clears every child control and the warning icon and skips all binding;
            // because m_addin is now null, the script later reads as empty.
            if (addin == null)
            {
                refSequences.InitSequencesControl(null);

                refWarnings.InitWarningsControl(null);

                refObjects.InitObjectsControl(null);

                refGeneratedScript.InitGeneratedScriptControl(string.Empty);
                refSignature.InitGeneratedScriptControl(string.Empty);                
                tabWarnings.Image = null;
                return;
            }

            // Visibility is checked at this moment, so tabs shown after init stay unbound until
            // init runs again.
            if (tabSequence.TabVisible)
            {
                // make list for binding
                m_actionsInSequence = addin.RefactorSummaries;
                // The grid binds to the SummaryWrapper objects, while the raw summaries are kept
                // for the summary text.
                m_actionsInSequenceMy = Helper.ConvertSummaryToSummaryWrapper(m_actionsInSequence);

                bsSummaries.DataSource = m_actionsInSequenceMy;
                refSequences.InitSequencesControl(bsSummaries);
            }

            if (tabWarnings.TabVisible)
            {
                m_listOfWarnings = addin.RefactorMessages;
                bsRefactorMessages.DataSource = m_listOfWarnings;
                refWarnings.InitWarningsControl(bsRefactorMessages);

                tabWarnings.Image = null;
                // The icon appears only when there is at least one warning; it is cleared first so
                // that an icon from an earlier init does not remain.
                if (m_listOfWarnings != null && m_listOfWarnings.Count > 0)
                {
                    tabWarnings.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Warning_yellow_16;
                }
            }

            if (tabDependencies.TabVisible)
            {
                m_listOfModifiedObjects = addin.RefactorModifiedObjects;
                bsReferencedObjects.DataSource = m_listOfModifiedObjects;
                refObjects.InitObjectsControl(bsReferencedObjects);
            }

            if (tabScript.TabVisible)
            {
                // Must run after the lists above are set, because the summary prefix is built from
                // them.
                refGeneratedScript.InitGeneratedScriptControl(this.PrepareScriptWithSummary());
            }

            if (tabSignature.TabVisible)
            {
                refSignature.InitGeneratedScriptControl(m_signature);
            }
        }        
        public void SetSelectedPage(int index)
        {
            // Unlike TabSelectedIndex, this sets SelectedPageIndex with no range check.
            uiTab1.SelectedPageIndex = index;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Includes summary if need
        /// </summary>
        /// <returns>Refactoring result script with summary if need</returns>
        private string PrepareScriptWithSummary()
        {
            // Returns empty when there is no addin or no result script. If the checkbox is hidden,
            // the raw script is returned even when the box is checked; otherwise a checked box
            // gives the Helper.GetSummary text, a line break, then the script.
            string tmpScript = string.Empty;
            if(m_addin == null)
                return tmpScript;

            if (string.IsNullOrEmpty(m_addin.RefactorResult))
                return tmpScript;

            tmpScript = m_addin.RefactorResult;

            // if not include summary checkbox - use code and return
            if (ShowCheckBoxIncludeSummary == false)
                return tmpScript;

            if (chkIncludeSummary.Checked)
            {
                StringBuilder tmpCodeScript = new StringBuilder();
                tmpCodeScript.Append(Helper.GetSummary(m_refactorType, m_actionsInSequence, m_listOfWarnings, m_listOfModifiedObjects));
                tmpCodeScript.AppendLine();
                tmpCodeScript.Append(m_addin.RefactorResult);
                tmpScript = tmpCodeScript.ToString();
            }

            return tmpScript;
        }

        /// <summary>
		/// Apply shortcut state for tab
		/// </summary>
		private void UITab1GotFocus(object sender, EventArgs e)
		{                      
            // Shortcuts in the script view are turned on while the tab control has focus and
            // turned off when it loses focus.
            refGeneratedScript.SetShortcutState(true);
		}

		/// <summary>
		/// Remove  shortcut state for tab
		/// </summary>
		private void UITab1LostFocus(object sender, EventArgs e)
		{
            refGeneratedScript.SetShortcutState(false);
		}

        #endregion

        #region Eventhandlers
        void ChkIncludeSummaryCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the default cursor even if rebuilding the script
                // throws.
                Cursor.Current = Cursors.WaitCursor;
                // Only the script tab is refreshed, since it is the only tab whose text depends on
                // the checkbox.
                refGeneratedScript.InitGeneratedScriptControl(this.PrepareScriptWithSummary());

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion 
    }
}
