/*
 * Shows a refactoring preview in a tab pane with pages for the signature, the generated script,
 * warnings, the action sequence and dependencies. The Init overloads chain from three arguments
 * down to one: they store the signature and refactoring type, then the add-in overload caches the
 * add-in's summaries, warnings and modified objects and binds them to the visible pages. The
 * generated script and RefactorResult both come from PrepareScriptWithSummary, which can prepend a
 * summary built from those cached collections. Page visibility must be set before Init, because
 * Init fills only pages that are visible at that moment.
 */
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Refactor.Forms.Refactor.SafeRenameFormDX;
using SelsaRen.Refactor.Object_model;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace SelsaRen.Refactor.Controls.Refactor
{
    [ToolboxItem(true)]
    public partial class RefactorPreviewWarningsSequencesDependenciesControlDX : XtraUserControl
    {
        #region Fields
        /// <summary>
        /// Passed to Helper.GetSummary; it stays SmartObjectRename unless an overload taking a
        /// RefactoringType is called.
        /// </summary>
        private RefactoringType m_refactorType = RefactoringType.SmartObjectRename;
        /// <summary>
        /// Cached only when the sequence page is visible during Init, so with that page hidden the
        /// summary receives null or an earlier add-in's value.
        /// </summary>
        private ReadOnlyCollection<Summary> m_actionsInSequence = null;
        /// <summary>
        /// Summaries in sequence
        /// </summary>
        private List<SummaryWrapper> m_actionsInSequenceMy = null;
        /// <summary>
        /// members of the add-in
        /// </summary>
        private AddinWrapper m_addin = null;
        /// <summary>
        /// modified objects which are use in refactoring
        /// </summary>
        private ReadOnlyCollection<ISqlObject> m_listOfModifiedObjects = null;
        /// <summary>
        /// gets or sets the list with the refactoring warnings
        /// </summary>
        private ReadOnlyCollection<Warning> m_listOfWarnings = null;
        /// <summary>
        /// Shown on the signature page; only the three-argument Init overload assigns it, so the
        /// other overloads keep whatever was set before.
        /// </summary>
        private string m_signature = null;
        /// <summary>
        /// requested visibility of checkbox include summary, independent of the parent's visibility
        /// </summary>
        private bool m_showCheckBoxIncludeSummary = true;
        #endregion
        /// <summary>
        /// default constructor
        /// </summary>
        public RefactorPreviewWarningsSequencesDependenciesControlDX()
        {
            // Must run first, since every following line uses controls that the designer code
            // creates.
            InitializeComponent();

            // The signature page gets no text here and keeps its designer caption.
            tabWarnings.Text = GuiStrings.GUI_SMART_RENAME_TAB_WARNINGS;
            tabSequence.Text = GuiStrings.GUI_SMART_RENAME_TAB_SEQUENCE;
            tabDependencies.Text = GuiStrings.GUI_SMART_RENAME_TAB_DEPENDENCIES;
            tabScript.Text = GuiStrings.GUI_SMART_RENAME_TAB_GENERATED_SCRIPT;
            chkIncludeSummary.Text = GuiStrings.GUI_SMART_RENAME_CHK_INCLUDE_SUMMARY;

            // Called here so the placeholder labels match the active skin from the start.
            SetLabelBackColor();

            // Only focus changes on the signature page turn refSignature's shortcut handling on
            // and off.
            tabSignature.GotFocus += UITab1GotFocus;
            tabSignature.LostFocus += UITab1LostFocus;
        }
        /// <summary>
        /// gets or sets the checkbox include summary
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
        /// Rebuilt on every read, so it matches the script page for the current checkbox state and
        /// the add-in's current RefactorResult.
        /// </summary>
        public string RefactorResult
        {
            get
            {
                return PrepareScriptWithSummary();
            }
        }

        /// <summary>
        /// gets or sets the visibility of checkbox include summary
        /// </summary>
        public bool ShowCheckBoxIncludeSummary
        {
            get
            {
                return m_showCheckBoxIncludeSummary;
            }
            set
            {
                // When false, this also makes PrepareScriptWithSummary return the script without a
                // summary, whatever the checkbox's Checked value is.
                m_showCheckBoxIncludeSummary = value;
                chkIncludeSummary.Visible = value;
                if (!value)
                {
                    // Each assignment of false adds another 23 pixels; assigning true does not
                    // take them back.
                    tabSignature.Height += 23;
                }
            }
        }
        public bool TabDependenciesVisible
        {
            get
            {
                return tabDependencies.PageVisible;
            }
            set
            {
                tabDependencies.PageVisible = value;
            }
        }
        public bool TabScriptVisible
        {
            get
            {
                return tabScript.PageVisible;
            }
            set
            {
                tabScript.PageVisible = value;
            }
        }
        public bool TabSequenceVisible
        {
            get
            {
                return tabSequence.PageVisible;
            }
            set
            {
                tabSequence.PageVisible = value;
            }
        }
        public bool TabSignatureVisible
        {
            get
            {
                return tabSignature.PageVisible;
            }
            set
            {
                // Hides the embedded script control along with the page.
                tabSignature.PageVisible = value;
                refSignature.Visible = value;
            }
        }
        public bool TabWarningVisible
        {
            get
            {
                return tabWarnings.PageVisible;
            }
            set
            {
                tabWarnings.PageVisible = value;
            }
        }

        /// <summary>
        /// Stores the signature, then passes on to the two-argument overload, which passes on to
        /// the add-in overload.
        /// </summary>
        public void InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType callingRefactorType, AddinWrapper addin, string signature)
        {
            m_signature = signature;
            InitRefactorPreviewWarningsSequencesDependenciesControl(callingRefactorType, addin);
        }
        /// <summary>
        /// call from refactoring classes to initialize PreviewDialog
        /// </summary>
        /// <param name="callingRefactorType">refactoring type</param>
        /// <param name="addin">add-in</param>
        public void InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType callingRefactorType, AddinWrapper addin)
        {
            // Stored before the add-in overload runs, because that overload builds the script
            // summary from it.
            m_refactorType = callingRefactorType;
            InitRefactorPreviewWarningsSequencesDependenciesControl(addin);
        }
        /// <summary>
        /// support routine for InitializePreviewDialog
        /// </summary>
        /// <param name="addin">add-in</param>
        public void InitRefactorPreviewWarningsSequencesDependenciesControl(AddinWrapper addin)
        {
            m_addin = addin;
            // With no add-in, every child control is cleared and every placeholder label is shown;
            // the cached collections are not reset, but PrepareScriptWithSummary returns an empty
            // string because m_addin is null.
            if (addin == null)
            {
                SetLabelBackColor();

                refSequences.InitSequencesControl(null);
                refWarnings.InitWarningsControl(null);
                refObjects.InitObjectsControl(null);
                refGeneratedScript.InitGeneratedScriptControl(string.Empty);
                refSignature.InitGeneratedScriptControl(string.Empty);

                lblSequence.Visible = true;
                lblDependencies.Visible = true;
                lblGeneratedScript.Visible = true;
                lblNoWarningsDetected.Visible = true;

                tabWarnings.Image = null;

                return;
            }

            // Each block below runs only for a visible page; a hidden page keeps its placeholder
            // label and its cached field is not refreshed.
            if (tabSequence.PageVisible)
            {
                lblSequence.Visible = false;

                m_actionsInSequence = addin.RefactorSummaries;

                // convert from Summary to SummaryWrapper
                m_actionsInSequenceMy = Helper.ConvertSummaryToSummaryWrapper(m_actionsInSequence);

                bsSummaries.DataSource = m_actionsInSequenceMy;

                refSequences.InitSequencesControl(bsSummaries);
            }

            if (tabWarnings.PageVisible)
            {
                lblNoWarningsDetected.Visible = false;

                m_listOfWarnings = addin.RefactorMessages;

                bsRefactorMessages.DataSource = m_listOfWarnings;

                refWarnings.InitWarningsControl(bsRefactorMessages);

                tabWarnings.Image = null;
            }

            if (tabDependencies.PageVisible)
            {
                lblDependencies.Visible = false;

                m_listOfModifiedObjects = addin.RefactorModifiedObjects;

                bsReferencedObjects.DataSource = m_listOfModifiedObjects;

                refObjects.InitObjectsControl(bsReferencedObjects);
            }

            // Must follow the three blocks above, since the summary reads the collections they
            // have just cached from this add-in.
            if (tabScript.PageVisible)
            {
                lblGeneratedScript.Visible = false;

                refGeneratedScript.InitGeneratedScriptControl(PrepareScriptWithSummary());
            }

            if (tabSignature.PageVisible)
            {
                // May be null when only the one- or two-argument overload has been called.
                refSignature.InitGeneratedScriptControl(m_signature);
            }
        }

        /// <summary>
        /// Resets the warnings control and clears the warnings page image.
        /// </summary>
        public void SetDefaultState()
        {
            refWarnings.SetDefaultState();
            tabWarnings.Image = null;
        }

        public void SetLabelBackColor()
        {
            // Uses the look-and-feel skin and falls back to the application theme when the skin
            // name is null or empty.
            var skinName = string.IsNullOrEmpty(LookAndFeel.ActiveSkinName) ? ApplicationOptions.Instance.Theme : LookAndFeel.ActiveSkinName;

            // Labels default to white; only the dark skin named below gets the dark RGB(37, 37,
            // 38) background instead.
            lblDependencies.BackColor = Color.White;
            lblGeneratedScript.BackColor = Color.White;
            lblNoWarningsDetected.BackColor = Color.White;
            lblSequence.BackColor = Color.White;

            if (skinName == "Visual Studio 2013 Dark")
            {
                lblSequence.BackColor = Color.FromArgb(37, 37, 38);
                lblNoWarningsDetected.BackColor = Color.FromArgb(37, 37, 38);
                lblGeneratedScript.BackColor = Color.FromArgb(37, 37, 38);
                lblDependencies.BackColor = Color.FromArgb(37, 37, 38);
            }
        }

        /// <summary>
        /// Indexes follow the designer's page order: 0 signature, 1 generated script, 2 warnings, 3
        /// sequence, 4 dependencies.
        /// </summary>
        public void SetSelectedPage(int index)
        {
            uiTab1.SelectedPageIndex = index;
        }

        /// <summary>
        /// handles the Checked Changed event of the chkIncludeSummary control
        /// </summary>
        /// <param name="sender">sender that raise ChkIncludeSummaryCheckedChanged event</param>
        /// <param name="e">ChkIncludeSummaryCheckedChanged event arguments</param>
        private void ChkIncludeSummaryCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the default cursor even when script generation
                // throws.
                Cursor.Current = Cursors.WaitCursor;
                // Only the script page is refreshed here; RefactorResult picks up the new state
                // the next time it is read.
                refGeneratedScript.InitGeneratedScriptControl(PrepareScriptWithSummary());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// add summary to script
        /// </summary>
        /// <returns>script with summary</returns>
        private string PrepareScriptWithSummary()
        {
            string generatedScript = string.Empty;
            // No add-in, or an empty RefactorResult, gives an empty string.
            if (m_addin == null)
            {
                return generatedScript;
            }
            if (string.IsNullOrEmpty(m_addin.RefactorResult))
            {
                return generatedScript;
            }
            generatedScript = m_addin.RefactorResult;
            if (!ShowCheckBoxIncludeSummary)
            {
                return generatedScript;
            }

            // The summary is prepended only when the checkbox is both shown and checked.
            if (chkIncludeSummary.Checked)
            {
                // need to prepend summary
                var sb = new StringBuilder();
                // Summary text, a line break, then the script: a summary "S" and a script "R" give
                // "S", a new line, and "R".
                sb.Append(Helper.GetSummary(m_refactorType, m_actionsInSequence, m_listOfWarnings, m_listOfModifiedObjects));
                sb.AppendLine();
                sb.Append(m_addin.RefactorResult);
                generatedScript = sb.ToString();
            }
            return generatedScript;
        }

        private void UITab1GotFocus(object sender, EventArgs e)
        {
            // Enables refSignature's shortcuts while the signature page has focus, and the
            // matching handler below disables them when focus leaves.
            refSignature.SetShortcutState(true);
        }

        private void UITab1LostFocus(object sender, EventArgs e)
        {
            refSignature.SetShortcutState(false);
        }
    }
}
